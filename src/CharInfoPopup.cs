/*
 * Popup that reveals the current character after a gacha spin. It shows the character's name,
 * abilities and model, and animates a shine and stars behind them while active. It relies on
 * GameData's current character having already been set to the won one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharInfoPopup : PopupMessage{
    public Text charNameText;
    public Text charDescText;
    public PlayerView characterLink;
    public Transform shineFx;
    public Transform starsFx;
    public float time;

    protected override void Awake(){
        base.Awake();
        characterLink.gameObject.SetActive( false );
        gameObject.SetActive( false );
    }
    
    void Update(){
        if( !gameObject.activeSelf ) return;
        
        time += Time.deltaTime;
        
        for( int i=0; i<shineFx.childCount; ++i ){
            Transform tr = shineFx.GetChild( i );
            if( tr != null ){
                // Shine children turn at 45 degrees per second, and odd-indexed ones turn the
                // opposite way.
                float f = time * 45;
                if( (i & 1) == 1 ) f = -f;
                tr.localRotation = Quaternion.Euler( 0, 0, f );
            }
        }
        
        for( int i=0; i<starsFx.childCount; ++i ){
            Image img = starsFx.GetChild( i ).GetComponent<Image>();
            if( img != null ){
                Color cl = img.color;
                // Alpha swings between 0 and 1. Each star's rate is 180 plus (i*1949)%180 degrees
                // of phase per second; for example, star 1 runs at 180+149=329, so the stars
                // twinkle out of step.
                cl.a = Mathf.Sin( time * (180+((i*1949)%180)) * Mathf.Deg2Rad ) * 0.5f + 0.5f;
                img.color = cl;
            }
        }
    }

    /// <summary>
    /// This runs after the base field initializer, so this popup fades in over 1 second instead of
    /// 0.3.
    /// </summary>
    public CharInfoPopup() {
        this.showTime = 1f;
    }
    public override bool Show(){
        if( !base.Show() ) return false;
        
		int characterIndex = GameData.Instance.CurrentCharacter;
        CharacterInfo ci = GameResources.Instance.GetCharacterInfo(characterIndex);
        charNameText.text = ci.name;
        charDescText.text = ci.AbilitiesString;
        characterLink.gameObject.SetActive( true );

		characterLink.LoadResource( characterIndex );
        return true;
    }

    protected override void OnShow() {
        base.OnShow();
        AudioFx.OnGachaResult();
    }
	
    public override bool Hide(){
        // The model is hidden at once while the popup itself is still fading out.
        base.Hide();
        characterLink.gameObject.SetActive( false );
        return true;
    }
}
