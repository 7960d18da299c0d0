/*
 * Base play logic: its hooks do nothing or return neutral values. `GameLogic` sets `gameLogic`,
 * calls `BeginLogic` and `EndLogic`, and moves to `nextLogic` when `IsEnded` is true or a failure
 * ends this logic. The base `IsEnded` always returns false, so a logic ends only through an
 * override or a failure.
 */
using UnityEngine;

/// <summary>
/// 게임플레이 로직
/// </summary>
public class PlayLogic : MonoBehaviour {
    public PlayLogic nextLogic;

    public IGameLogic gameLogic { get; set; }

    //--------------------------------------------------------------
    // 내부 변수
    //

    bool isPlaying = false;
    public bool IsPlaying {
        get { return isPlaying; }
    }

    protected CharacterInfo charInfo = CharacterInfo.None;

    //--------------------------------------------------------------
    // 로직 인터페이스
    //

    public virtual bool IsPlayLogic() { return false; }
    public virtual bool CanPause()    { return true; }
    public virtual bool IsEnded()     { return false; }

    public virtual void BeginLogic(CharacterInfo charInfo) {
        this.charInfo = charInfo;
        isPlaying  = true;
    }

    public virtual void EndLogic() {
        isPlaying  = false;
    }

    public virtual void UpdateLogic() {
    }

    //--------------------------------------------------------------

    virtual public void OnHalfFlipped(PageControl pc) {
    }

    // pc : 지나가는 페이지, passed : 티켓을 통과하는지
    virtual public bool OnPageFlipped(PageControl pc, bool passed) {
        // Returning false makes `GameLogic` treat every flip as a failure unless a subclass
        // overrides this.
        return false;
    }

    virtual public void OnNextPage() {
    }

    virtual public ItemType BeforeCreateItem(ItemType itemType) {
        return itemType;
    }

    virtual public void OnEatItem(ItemControl ic) {
    }

    virtual public void OnInput(Vector3 pos, int state) {
    }

    virtual public void StartItemEffect(ItemType itemType) {
    }
    virtual public void StartShieldWithTimeAndCount(float time, int count) {
    }
}
