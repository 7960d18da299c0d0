/*
 * Picks the characters for a gacha spin, starts the wheel and settles the result straight away.
 * The coin price is taken, and a new character is granted and made current, before the wheel has
 * stopped, so the wheel animation only shows an outcome that is already stored. Init must run
 * first so the wheel is set and its stop event reaches the caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Analytics;

internal class CharGachaControl
{
    private GachaWheel wheel;
	
	/// <summary>
	/// The caller reads this after the wheel stops to choose between a refund and the new-character
	/// popup.
	/// </summary>
	public bool alreadyHasCharacter;
	public int charIndex = -1;
    
    public void Init( GachaWheel wheel, Action onWheelStopped )
    {
        this.wheel = wheel;
		wheel.onStopped += onWheelStopped;
    }
    
    public void StartSpin()
    {
        int charCount = GameResources.Instance.NumCharacters;
        List< int > slotCharIndices = new List<int>();
        List< float > slotProbs = new List<float>();
		int i = 0;
		// Fills up to four slots with distinct character indices drawn from 4 up to NumCharacters
		// - 1, so indices below 4 never appear on the wheel.
		while( i < 4 && i < charCount ){
			int index;
			while( true ){
				index = UnityEngine.Random.Range( 4, charCount );
				if( !slotCharIndices.Contains( index ) ){
					break;
				}
			}
			slotCharIndices.Add( index );
			slotProbs.Add( GameResources.Instance.GetCharacterInfo( index ).gachaProb );
			
			wheel.SetTexture( i, GameResources.Instance.GetTextureByCharacterIndex( slotCharIndices[ i ] ) );
			i++;
		}
		
		// The wheel returns a slot index, which is mapped back to a character index through
		// slotCharIndices.
		charIndex = slotCharIndices[ wheel.StartSpin( slotProbs ) ];

        alreadyHasCharacter = GameData.Instance.HasCharacter(charIndex);
        int price = GameData.Instance.GachaPrice;
        // The price is taken on every spin, including one that lands on a character already owned.
        GameData.Instance.CoinCount -= price;
        if (!alreadyHasCharacter) {
            GameData.Instance.SetHasCharacter(charIndex, true);
            GameData.Instance.CurrentCharacter = charIndex;
		}
        

        const String EventCategory = "Gacha";
        const String EventAction = "GachaResult";
        string label = string.Format("gacha char{0}", charIndex + 1);

        AnalyticsUtil.Event(EventCategory, EventAction, label, price);

    }
}
