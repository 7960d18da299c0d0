/*
 * Shows a combo pop-up when the player clears every coin on consecutive pages. Each full page
 * clear counts toward a combo, and every third clear in Arcade mode (every second clear in other
 * modes) adds a combo level. Each level shows a sprite and word for that level along with a
 * randomly chosen other character. A page flipped with coins still left resets all counts and
 * hides the pop-up. The pop-up scales in, holds, and fades out in a coroutine, and a new combo
 * stops any animation still running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ComboPlayFx : MonoBehaviour {
    public RawImage imgChar;
    public Text txtCommand;
    public Image image;
    public Sprite[] comboSprites;
    public GameObject particle;

    Vector3      origin;
    int          successCount;
    /// <summary>
    /// `successCount` is the number of combos earned, and `accCnt` counts cleared pages toward the
    /// next one.
    /// </summary>
    int          accCnt;
    int          nSprite;
    Coroutine animation = null;

    //--------------------------------------------------

    void Awake() {
        image.enabled = false;
        origin        = image.transform.localPosition;
    }

    //--------------------------------------------------

    public void Reset() {
        successCount = 0;
        accCnt       = 0;
        image.enabled = false;
        
        imgChar.enabled = false;
        txtCommand.enabled = false;
    }

    /// <summary>
    /// A pass is counted only when the eaten item carried coins and it left no coins on the page.
    /// </summary>
    public void OnEatItem(ItemControl ic, int remainedCoins) {
        if ( ic.CoinCount > 0 && remainedCoins == 0 ) {
            OnResult(true);
        }
    }
    
    /// <summary>
    /// A flip with no coins left adds nothing here, since the clear was already counted when the
    /// last coin was eaten.
    /// </summary>
    public void OnPageFlipped(int remainedCoins) {
        if(remainedCoins > 0)
            OnResult(false);
    }

    public bool IsAnimationEnded { get {
        return !image.enabled;
    } }

    public void OnResult(bool pass){
        if ( pass ) {
            // For example, in Arcade mode the third cleared page gives `successCount` 1, which
            // shows sprite 0 and "GOOD".
            var checkCnt = GameData.Instance.currentGameSetup.gameMode == GameMode.Arcade ? 3 : 2;

            ++accCnt;
            if ( accCnt < checkCnt ) return;

            accCnt = 0;

            ++successCount;
            // Without sprites, combos are still counted but nothing is shown.
            if ( comboSprites == null ) { return; }

            if (animation != null) {
                StopCoroutine(animation);
                animation = null;
            }

            // The index is drawn again until it differs from the current character, so the pop-up
            // shows a different character.
            var idx = Random.Range(0, GameResources.Instance.NumCharacters);
            for (var curIdx = GameData.Instance.CurrentCharacter;
                 idx == curIdx;
                 idx = Random.Range(0, GameResources.Instance.NumCharacters)
            ) { }

            // The sprite index follows the combo count but stays at the last sprite. With 7
            // sprites, the eighth combo still uses index 6, "FANTASTIC".
            nSprite = Mathf.Min(successCount-1, comboSprites.Length-1);
            imgChar.texture = GameResources.Instance.GetTextureByCharacterIndex(idx);
            txtCommand.text = GetTextCombo(nSprite);
            image.sprite  = comboSprites[nSprite];
            animation     = StartCoroutine(Animation());
        }
        else {
            Reset();
        }
    }

    IEnumerator Animation() {

        image.enabled = true;
        image.color = Color.white;
        image.transform.localScale = Vector3.zero;
        
        // The first three combo levels start 100 units to the left, and higher ones start at the
        // image's original position.
        if (nSprite <= 2) { // in좌우
            image.transform.localPosition = Vector3.left * 100f;
        }
        else {
            image.transform.localPosition = origin;
        }

        imgChar.enabled = true;
        imgChar.color = Color.white;
        txtCommand.enabled = true;
 
        // The animation scales in for 0.1 s, holds for 0.5 s, then fades out for 0.25 s, about
        // 0.85 s in total.
        yield return AniUtil.Duration(0.1f, f => 
            image.transform.localScale = Vector3.one * AniUtil.Sept(f)
        );
        yield return new WaitForSeconds(0.5f);
        yield return AniUtil.Duration(0.25f, f => 
            image.color = Color.white.WithA(1f - AniUtil.Sept(f))
        );

        // Disabling the image is what makes `IsAnimationEnded` true.
        image.enabled = false;
        imgChar.enabled = false;
        txtCommand.enabled = false;

        animation = null;
    }
       
    /// <summary>
    /// Index 0 is "GOOD", and each index up to 6 has its own word. Any index beyond 6 gets an empty
    /// string.
    /// </summary>
    string GetTextCombo(int idx) {
        switch (idx) {
            case 0 : return "GOOD";
            case 1 : return "COOL";
            case 2 : return "WOW";
            case 3 : return "BRAVO";
            case 4 : return "GREAT";
            case 5 : return "AWESOME";
            case 6 : return "FANTASTIC";
            default: return string.Empty;
        }
    }

}
