/*
 * Arcade play logic tracks four power-up states, awards coins and score for eaten items and passed
 * pages, and lets an active shield turn a failed page into a pass. `BeginLogic` resets the states
 * and applies the character's starting effect. `UpdateLogic` ticks timers every frame and runs the
 * magnet pull. `OnPageFlipped` scores the flip, spends a shield charge on a failure, and then
 * checks which effects have run out. Timers only count down per frame, and expiry is checked on
 * page flips, so a timed effect stays active past zero until the next flip.
 */
using UnityEngine;


/// <summary>
/// Arcade mode play logic
/// </summary>
public class ArcadePlayLogic : PlayLogic {
    //--------------------------------------------------------------
    // 내부 변수
    //

    GameScoreLogic  scoreLogic = new GameScoreLogic();

    //--------------------------------------------------------------
    // 로직 인터페이스
    //

    public override bool IsPlayLogic() { return true; }

    /// <summary>
    /// Assigning fresh structs puts all four states back to inactive with zero time and count.
    /// </summary>
    public override void BeginLogic(CharacterInfo charInfo) {
        base.BeginLogic(charInfo);

        starItemState   = new ItemState();
        shieldItemState = new ItemState();
        magnetItemState = new ItemState();
        silverToGoldItemState = new ItemState();
        magnetPullTime  = 0f;

        if (charInfo.itemEffectOnStart == ItemType.ShieldItem) {
            // A starting shield gets practically unlimited time but a count of 1, so it lasts
            // until it absorbs one failed page.
            StartShieldWithTimeAndCount(100000000f, 1);
        }
        else {
            StartItemEffect(charInfo.itemEffectOnStart);
        }

        scoreLogic.BeginLogic(charInfo);
    }

    //--------------------------------------------------------------

    override public void OnInput(Vector3 pos, int state) {
        // Input is dropped while the page manager is paused.
        if (PageManager.Instance.Paused) {
            return;
        }
        pos = PlayGround.Instance.transform.InverseTransformPoint(pos);

        PlayGround.Instance.MovePlayerTo(pos, false);
        // The highlight is refreshed after each move, because whether it shows depends on how far
        // the player is from the pass position.
        HighlightPosition();
    }

    
    /// <summary>
    /// Timers only decrease here and never turn a state off. A magnet whose time has reached zero
    /// keeps pulling items until `UpdateItemEffects` runs on the next page flip.
    /// </summary>
    override public void UpdateLogic() {
        base.UpdateLogic();
        // This time grows every frame. It is reset on each page flip and when a magnet starts
        // while none is active, and it sets the pull speed in `PullItems`.
        magnetPullTime += Time.deltaTime;
        starItemState.Update(Time.deltaTime);
        shieldItemState.Update(Time.deltaTime);
        magnetItemState.Update(Time.deltaTime);
        silverToGoldItemState.Update(Time.deltaTime);
        if( magnetItemState.IsActive ) {
            PullItems(Time.deltaTime);
        }
    }

    /// <summary>
    /// Runs once per page flip. It restarts the pull time so the magnet accelerates again on each
    /// page, and it ends any effect whose time or count has run out. The magnet and shield icons
    /// are only updated if those effects were active, so each icon hides on the flip where its
    /// effect expires.
    /// </summary>
    void UpdateItemEffects() {
        magnetPullTime = 0f;
        starItemState.CheckActive();
        silverToGoldItemState.CheckActive();

        bool active;
        if (magnetItemState.IsActive) {
            active = magnetItemState.CheckActive();
            gameLogic.ShowMagnet(active);
        }

        if (shieldItemState.IsActive) {
            active = shieldItemState.CheckActive();
            gameLogic.ShowShield(active);
        }
    }

    /// <summary>
    /// Gives bonus coins only when the character's bonus item type is Page, and 0 otherwise.
    /// </summary>
    int CoinPerPage { get {
        int itemCoin = 0;
        if (charInfo.bonusPerItem.itemType == ItemType.Page) {
            itemCoin += charInfo.bonusPerItem.coin;
        }
        return itemCoin;
    } }

    /// <summary>
    /// Score is added from the raw pass result before the shield can change it. So a page saved by
    /// the shield returns true but earns neither page score nor page coins.
    /// </summary>
    override public bool OnPageFlipped(PageControl pc, bool passed) {
        HighlightPosition();
        PlayGround.Instance.DestroyItems();

        scoreLogic.OnPageFlipped(gameLogic, pc, passed);
        if ( passed ) {
            gameLogic.AddCoin(CoinPerPage);
        }
        else if ( shieldItemState.IsActive ) {
            // A shield with count 1 drops to 0 here, `CheckActive` ends it, and `ShowShield`
            // receives false.
            shieldItemState.DecCount();
            gameLogic.ShowShield( shieldItemState.IsActive );
            passed = true;
        }

        UpdateItemEffects();
        return passed;
    }

    /// <summary>
    /// Adds the item's own `CoinCount` and the character bonus when the item type matches. For
    /// example, 3 coins plus a bonus of 2 gives 5.
    /// </summary>
    int CoinForItem(ItemControl ic) {
        int totalCoin = ic.CoinCount;
        
        if (charInfo.bonusPerItem.itemType == ic.itemType) {
            totalCoin += charInfo.bonusPerItem.coin;
        }
        
        return totalCoin;
    }

    /// <summary>
    /// A time of zero or less returns 0 with no bonus. Otherwise the character's bonus for that
    /// item type is added on.
    /// </summary>
    float ApplyItemTimeBonusFor(ItemType itemType, float time) {
        if (time <= 0f) {
            return 0f;
        }
        time += charInfo.BonusItemTimeFor(itemType, time);
        return time;
    }

    /// <summary>
    /// Every power-up except `SilverToGoldItem` goes through `ApplyItemTimeBonusFor`.
    /// `SilverToGoldItem` is counted in pages instead: `GameLogic.PreparePage` creates the next
    /// page's items and only then calls `OnNextPage`, so a count of 2 stays active while two pages'
    /// items are created.
    /// </summary>
    override public void StartItemEffect(ItemType itemType) {
        switch (itemType) {
        case ItemType.SilverToGoldItem:
            silverToGoldItemState.StartWithCount(2);
            break;

        case ItemType.MagnetItem:
            // Picking up a magnet while one is already active keeps the current pull speed instead
            // of restarting it slowly.
            if (!magnetItemState.IsActive) {
                magnetPullTime  = 0f;
            }
            // `StartWithTime` sets a huge count, so only the 10 seconds plus bonus can end the
            // magnet.
            magnetItemState.StartWithTime(ApplyItemTimeBonusFor(itemType, 10f));
            gameLogic.ShowMagnet(true);
            break;

        case ItemType.StarItem:
            starItemState.StartWithTime(ApplyItemTimeBonusFor(itemType, 10f));
            break;

        case ItemType.ShieldItem:
            // A picked-up shield lasts 7 seconds plus bonus, or one absorbed failed page,
            // whichever comes first.
            shieldItemState.StartWithTimeAndCount( 
                ApplyItemTimeBonusFor(itemType, 7f), 1);
            gameLogic.ShowShield(true);
            break;

        }
    }

    /// <summary>
    /// Used for the starting shield and by `GameLogic.selectContinueGame`. It starts the state
    /// directly with the given values, with no item time bonus.
    /// </summary>
    override public void StartShieldWithTimeAndCount(float time, int count) {
        shieldItemState.StartWithTimeAndCount(time, count);
        gameLogic.ShowShield(true);
    }

    override public void OnNextPage() {
        silverToGoldItemState.DecCount();
    }

    //--------------------------------------------------------------

    override public ItemType BeforeCreateItem(ItemType itemType) {
        // While silver-to-gold is active, every silver coin request turns into a gold coin. Other
        // types pass through unchanged.
        if ( itemType == ItemType.SilverCoin &&
             silverToGoldItemState.IsActive
        ) {
            return ItemType.GoldCoin;
        }
        return itemType;
    }

    /// <summary>
    /// The effect starts and the score is added before the coins are counted. `StartItemEffect`
    /// ignores item types it has no case for, such as coins.
    /// </summary>
    override public void OnEatItem(ItemControl ic) {
        StartItemEffect(ic.itemType);
        scoreLogic.OnEatItem(gameLogic, ic);

        var totalCoin = CoinForItem(ic);
        if (totalCoin > 0) {
            gameLogic.AddCoin(totalCoin);

            // A total of 4 shows as yellow "+4". A total of 5 or more shows in red.
            var color = totalCoin < 5 ? Color.yellow : Color.red;
            gameLogic.CreateTextFx(
                ic.transform.position, 
                "+" + totalCoin.ToString() , 
                color
            );
        }
    }

    //--------------------------------------------------------------
    // 별 아이템 먹은 상태
    //

    bool canShowHighlightPosition() {
        // While the star is active the highlight always shows. Otherwise it shows only when the
        // player is within 0.3 units of the first page's pass position, and not at all when there
        // is no first page.
        if ( starItemState.IsActive ) {
            return true;
        }

        var pageControl = PageManager.Instance.FirstPage;
        if ( pageControl != null ) {
            var delta = (pageControl.GetPassPosition() - gameLogic.PlayerPosition);
            if (delta.magnitude < 0.3f) {
                return true;
            }
        }
        return false;
    }

    void HighlightPosition() {
        if (canShowHighlightPosition()) {
            PlayGround.Instance.HighlightPosition(Color.white);
        }
        else {
            PlayGround.Instance.HideHighlightPosition();
        }
    }

    /// <summary>
    /// Seconds since the magnet pull last restarted, driving the speed in `PullItems`.
    /// </summary>
    float magnetPullTime;

    /// <summary>
    /// Items that have not yet appeared, or that are within 0.001 of the player, are not moved.
    /// </summary>
    void PullItems(float deltaTime) {
        var playerPos = gameLogic.PlayerPosition;
        PlayGround.Instance.ForEachItems(ic => {
            var pos = ic.transform.localPosition;
            var d = (playerPos - pos);
            var distance = d.magnitude;
            if (distance > 0.001f && ic.IsAppeared) {
				// Speed is the square of the pull time times 100, capped at 500. It is 100 after 1
				// second and reaches the cap after about 2.24 seconds.
				float speed = Mathf.Clamp(magnetPullTime * magnetPullTime * 100f, 0f, 500f);
                // The fraction of the remaining gap covered this frame is clamped to 1, so an item
                // never overshoots. For example, speed 100 at distance 2 with a 0.016 frame moves
                // it 80% of the way.
                var lenToMove = Mathf.Clamp01(speed / distance * deltaTime);
                ic.transform.localPosition += d * lenToMove;
            }
        });
        // Items are eaten after being moved, so pulled items within reach are collected in the
        // same frame.
        PlayGround.Instance.EatItemsNearToPlayer();
    }

    //--------------------------------------------------------------

    struct ItemState {
        /// <summary>
        /// A power-up ends when either its time or its count runs out. Timed effects use a huge
        /// count, and counted ones use a huge time. Because this is a struct held in fields, the
        /// methods called on those fields change them in place.
        /// </summary>
        bool  active;
        float timeLeft;
        int   count;

        public bool IsActive { get { return active; } }

        /// <summary>
        /// `timeLeft` can go negative here. Turning the state off is left to `CheckActive`.
        /// </summary>
        public void Update(float deltaTime) {
            if (IsActive && timeLeft > 0) {
                timeLeft -= deltaTime;
            }
        }

        public void StartWithTime(float timeLeft) {
            StartWithTimeAndCount(timeLeft, 99999999);
        }

        public void StartWithCount(int count) {
            StartWithTimeAndCount(100000000f, count);
        }

        /// <summary>
        /// An active state only takes new values when both the new time and the new count are at
        /// least the current ones. For example, a continue shield with count 99999999 ignores a
        /// 7-second, count-1 shield pickup entirely, time included.
        /// </summary>
        public void StartWithTimeAndCount(float timeLeft, int count) {
            if (active) {
                if (timeLeft >= this.timeLeft && count >= this.count) {
                    this.timeLeft = Mathf.Max(this.timeLeft, timeLeft);
                    this.count    = Mathf.Max(this.count, count);
                }
            }
            else {
                active        = true;
                this.timeLeft = timeLeft;
                this.count    = count;
            }
        }

        public void End() {
            if (active) {
                active   = false;
                this.timeLeft = 0f;
                this.count    = 0;
            }
        }

        /// <summary>
        /// When the count reaches 0, `CheckActive` ends the state immediately.
        /// </summary>
        public void DecCount() {
            if (IsActive && count > 0) {
                --count;
                CheckActive();
            }
        }

        /// <summary>
        /// Returns false for an inactive state. For an active one with time or count at zero or
        /// below, it ends the state and returns false.
        /// </summary>
        public bool CheckActive() {
            if (active) {
                if ( timeLeft > 0f && count > 0 ) {
                    return true;
                }
                End();
            }
            return false;
        }
    }

    ItemState starItemState;
    ItemState shieldItemState;
    ItemState magnetItemState;
    ItemState silverToGoldItemState;
}
