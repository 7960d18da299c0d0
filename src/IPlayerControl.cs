/*
 * Player control: a settable position and instant move, jump loop height, texture and resource
 * loading, and shield and magnet display.
 */
using UnityEngine;

public interface IPlayerControl 
{
    Vector3 Position {
		get;
		set;
	}
	void MoveToInstant(Vector3 pos);
		
	float JumpLoopHeight {
		get;
		set;
	}
	void UpdateCharacterTexture ();
	void LoadResource(int resId);
	
	void ShowShield(bool v);
	void ShowMagnet(bool v);
}
