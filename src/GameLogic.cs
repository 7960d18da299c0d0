/*
 * Coordinates one game by holding the mode logic and the current play logic and forwarding input,
 * updates, item events and context calls between them. `StartGame` begins the start logic. When a
 * play logic ends, its `nextLogic` begins, or the game is over if there is none. On each page
 * flip, `OnPageFlipped` tests the pass and asks the current logic for the result. Success prepares
 * the next page: it creates items, then calls `OnNextPage`, then refreshes the view. Failure
 * either ends the logic or reports to the context and waits for `selectContinueGame`.
 */
using UnityEngine;


public class GameLogic : IGameLogic {
    GameLogicContext context;
    PlayLogic    startLogic;
    PlayLogic    currentLogic;
    GameModeLogic   modeLogic;

    CharacterInfo charInfo;
    bool     paused;
    int      currentPageNum;
    int      continueCount;

    public GameLogic(GameLogicContext context, PlayLogic startLogic, GameModeLogic modeLogic) {
        this.context    = context;
        this.startLogic = startLogic;
        this.modeLogic  = modeLogic;
        // The mode logic calls back into this logic for coins, score and effects.
        modeLogic.gameLogic = this;
    }

    public Vector3 PlayerPosition { get { return context.PlayerPosition; } }

    public void ShowMagnet(bool v)  { context.ShowMagnet(v); }
    public void ShowShield(bool v)  { context.ShowShield(v); }

    public void AddCoin(int count) {
        context.AddCoin(count);
    }

    public void CreateTextFx(Vector3 pos, string txt, Color color) {
        context.CreateTextFx(pos, txt, color);
    }

    public void AddScore(int v) {
        context.AddScore(v);
    }

    public void CreateItems(int nextPageNum) {
        modeLogic.CreateItems(nextPageNum);
    }
    public ItemType BeforeCreateItem(ItemType itemType) {
        if (currentLogic != null) {
            return currentLogic.BeforeCreateItem(itemType);
        }
        return itemType;
    }

    public void SetGameMode(GameMode gameMode) {
        modeLogic.SetGameMode(gameMode);
    }

    /// <summary>
    /// Each new game resets the continue count and the pause flag before the mode and the start
    /// logic begin.
    /// </summary>
    public void StartGame(CharacterInfo charInfo) {
        continueCount = 0;
        paused        = false;
        this.charInfo = charInfo;
        modeLogic.BeginPlay(charInfo);
        BeginLogic(startLogic);
    }

    //--------------------------------------------------------------

    void BeginLogic(PlayLogic pl) {
        currentLogic = pl;
        currentLogic.gameLogic = this;
        currentLogic.BeginLogic(charInfo);
        
        context.UpdateView();
    }

    /// <summary>
    /// `currentLogic` is cleared before `pl.EndLogic` runs, so anything called during teardown sees
    /// no active logic. After that, the next logic starts, or the game is over.
    /// </summary>
    void EndLogic() {
        if (currentLogic != null) {
            var pl   = currentLogic;
            var next = pl.nextLogic;
            currentLogic = null;

            pl.EndLogic();

            if (next != null) {
                BeginLogic(next);
            }
            else {
                OnGameOver();
            }
        }
    }

    /// <summary>
    /// Stops play without starting a next logic or reporting game over.
    /// </summary>
    public void EndPlay() {
        if (currentLogic != null) {
            currentLogic.EndLogic();
            currentLogic = null;
        }
        modeLogic.EndPlay();
    }

    public void OnHalfFlipped(PageControl pc) {
        if (currentLogic != null) {
            currentLogic.OnHalfFlipped(pc);
        }
    }

    // pc : 지나가는 페이지, passed : 티켓을 통과하는지
    public bool OnPageFlipped(PageControl pc) {
        if (currentLogic == null) {
            return false;
        }

        // This is the number of the page after the flipped one. Flipping page 4 prepares page 5.
        currentPageNum  = pc.PageNum+1;
        bool passed = pc.TestPass(PlayerPosition);
        var success = currentLogic.OnPageFlipped(pc, passed);
        if ( !success || currentLogic.IsEnded() ) {
            OnFailed();
        } else {
            PreparePage(currentPageNum);
        }
        
        // Returns the raw pass test, not the result after the play logic applied a shield.
        return passed;
    }

    /// <summary>
    /// With no next logic and no continue used yet, the context is told and the game waits for
    /// `selectContinueGame`. After one continue, a second failure with no next logic ends the logic
    /// and goes to game over. `PreparePage` then only refreshes the view, since no logic remains.
    /// </summary>
    private void OnFailed() {
        if ( currentLogic.nextLogic != null || continueCount > 0 ) {
            EndLogic();
            PreparePage(currentPageNum);
        }
        else {
            context.OnFailed();
        }
    }

    /// <summary>
    /// Item creation and `OnNextPage` are skipped when no logic is running, but the view is still
    /// refreshed.
    /// </summary>
    private void PreparePage(int pageNum) {
        if (currentLogic != null) {
            modeLogic.CreateItems(pageNum);
            currentLogic.OnNextPage();
        }

        context.UpdateView();        
    }

    private void OnGameOver() {
        context.OnGameOver();
    }

    //--------------------------------------------------------------

    public void Update(float deltaTime) {
        if (currentLogic != null) {
            // The mode logic receives `Time.deltaTime` rather than the `deltaTime` argument.
            modeLogic.UpdatePlay(Time.deltaTime);
            currentLogic.UpdateLogic();
            if ( currentLogic.IsEnded() ) {
                EndLogic();
            }
        }
    }

    public void OnInput(Vector3 pos, int state) {
        if ( !IsPaused() && currentLogic != null ) {
            currentLogic.OnInput(pos, state);
        }
    }

    public bool IsPaused() {
        // Pausing takes effect only when requested, when a logic is running, and when that logic
        // allows pausing.
        return paused && currentLogic != null && currentLogic.CanPause();
    }

    public void SetPaused(bool v) {
        if ( currentLogic == null || !currentLogic.CanPause() )
            return;

        paused = v;
    }

    public bool IsPlaying() {
        return currentLogic != null && currentLogic.IsPlayLogic();
    }

    public void OnEatItem(ItemControl ic) {
        currentLogic.OnEatItem(ic);
    }


	public float GetObjectScale() {
		return modeLogic.GetObjectScale ();
	}

	public PageSetup GetPageSetup(int pageNum) {
		return modeLogic.GetPageSetup (pageNum);
	}

    /// <summary>
    /// A continue grants a 5-second shield with a huge count, so failed flips during that window
    /// are absorbed. The shield's expiry is only checked on page flips. The page is then prepared
    /// again. Declining ends the logic, which starts the next logic or ends the game.
    /// </summary>
    public void selectContinueGame(bool v){
        if (v) {
            continueCount++;
            currentLogic.StartShieldWithTimeAndCount (5, 99999999);
            PreparePage (currentPageNum);
        } else {
            EndLogic ();
        }
    }
}
