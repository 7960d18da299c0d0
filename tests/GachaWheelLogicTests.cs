/*
 * Spins a weighted wheel 2000 times with a fixed seed, checking that each pick follows the weights
 * and that the wheel turns forward and stops on the picked slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GachaWheelLogicTests
{
	[Fact]
	public void ThePickFollowsTheWeightsAndTheWheelStopsOnIt()
	{
		// A fixed seed makes every run draw the same spins, so the ratio bound below cannot fail
		// by chance.
		Random.InitState(7);
		var wheel = new GachaWheelLogic();
		var counts = new int[4];
		for (int i = 0; i < 2000; i++) {
			int pick = wheel.StartSpin(new List<float> { 1, 3, 0, 0 });
			counts[pick]++;
			// The wheel turns and comes to rest on the picked slot.
			float last = float.MinValue;
			int frames = 0;
			while (wheel.Update(1f / 30f)) {
				Assert.True(wheel.CurRot >= last - 0.001f);
				last = wheel.CurRot;
				frames++;
			}
			Assert.False(wheel.IsSpinning);
			Assert.InRange(frames, 60, 300);
			// Each slot spans 90 degrees, rounded to the nearest slot: at 370 degrees, floor(4.11
			// + 0.5) = 4, and 4 mod 4 gives slot 0.
			Assert.Equal(pick, Mathf.FloorToInt(wheel.CurRot / 90 + 0.5f) % 4);
		}
		Assert.Equal(0, counts[2] + counts[3]);
		Assert.InRange(counts[1] / 2000f, 0.71f, 0.79f);

		// One weight only: always that slot.
		for (int i = 0; i < 50; i++)
			Assert.Equal(2, wheel.StartSpin(new List<float> { 0, 0, 0.25f, 0 }));
	}
}
