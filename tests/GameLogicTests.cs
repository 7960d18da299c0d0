using UnityEngine;
using Xunit;

public class GameLogicTests : GameTest
{
	readonly PlayField field;

	public GameLogicTests()
	{
		field = PlayField.Create();
		EngineHost.Frame(FrameTime);
	}

	void WaitFlip(int pageNum)
	{
		FramesUntil(() => field.events.Contains("flip " + pageNum));
	}

	[Fact]
	public void AMissOffersAContinueWhoseShieldSavesMissesUntilItRunsOutThenTheRunEnds()
	{
		var f = field;
		f.StartGame(new CharacterInfo());
		Assert.True(f.logic.IsPlaying());
		f.TapHole();
		WaitFlip(1);
		Assert.Equal(0, f.failed);
		Assert.False(f.pages.Paused);

		// Pages 2 to 5 have their hole in an edge column: the middle column misses.
		f.Tap(1, 1);
		WaitFlip(2);
		Assert.Equal((1, 0), (f.failed, f.gameOver));
		Assert.True(f.pages.Paused);

		f.logic.selectContinueGame(true);
		f.pages.Paused = false;
		Assert.True(f.shield);
		f.Tap(1, 1);
		WaitFlip(3);
		WaitFlip(4);
		Assert.Equal((1, 0), (f.failed, f.gameOver));
		Assert.True(f.shield);
		Assert.True(f.logic.IsPlaying());

		// The 5 s shield is gone at the first flip after its time.
		f.TapHole();
		WaitFlip(5);
		Assert.False(f.shield);
		f.TapMiss();
		WaitFlip(6);
		// A continue is offered once: the next miss ends the run.
		Assert.Equal((1, 1), (f.failed, f.gameOver));
		Assert.False(f.logic.IsPlaying());
		Assert.True(f.pages.Paused);
		AssertNoExceptions();
	}

	[Fact]
	public void AStartShieldSavesTheFirstMissAndDecliningTheContinueEndsTheRun()
	{
		var f = field;
		var first = GameResources.Instance.GetCharacterInfo(0);
		Assert.Equal(ItemType.ShieldItem, first.itemEffectOnStart);
		f.StartGame(first);
		Assert.True(f.shield);
		f.Tap(0, 0);
		WaitFlip(1);
		Assert.Equal(0, f.failed);
		Assert.False(f.shield);

		f.Tap(1, 1);
		WaitFlip(2);
		Assert.Equal(1, f.failed);
		f.logic.selectContinueGame(false);
		Assert.Equal(1, f.gameOver);
		Assert.False(f.logic.IsPlaying());
	}

	[Fact]
	public void APausedGameTakesNoInput()
	{
		var f = field;
		// Nothing to pause before a run starts.
		f.logic.SetPaused(true);
		Assert.False(f.logic.IsPaused());

		f.StartGame(new CharacterInfo());
		f.Tap(0, 0);
		var start = f.PlayerPosition;
		f.logic.SetPaused(true);
		Assert.True(f.logic.IsPaused());
		f.Tap(2, 2);
		Assert.Equal(start, f.PlayerPosition);

		f.logic.SetPaused(false);
		f.Tap(2, 2);
		Assert.Equal(PlayGround.CellPosAt(2, 2), f.PlayerPosition);
		// Stopped pages take no input either.
		f.pages.Paused = true;
		f.Tap(0, 1);
		Assert.Equal(PlayGround.CellPosAt(2, 2), f.PlayerPosition);
	}
}
