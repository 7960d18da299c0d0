/*
 * Pointer that bends as wheel slots pass it. GachaWheel passes the wheel angle to OnRotate, which
 * bends the arrow inside a 15-degree window in the middle of each 90-degree span. Leaving the
 * window starts a 0.2 second eased return and plays a click sound.
 */
using UnityEngine;

public class WheelArrow : MonoBehaviour{
	enum State{
		None,
		Drag,
		Return,
	}
	
	private float curAngle;
	private float returnFrom;
	
	private readonly float rotateAngle = 30;
	private readonly float dragAngle = 15;
	private readonly float returnTime = 0.2f;
	
	private State state = State.None;

	private float time;
	
	public void OnRotate( float angle ){
		float space = 90;
		angle = angle % space;
		// The window runs from 37.5 to 52.5 degrees; for example, angle 45 gives (45-37.5)/15 =
		// 0.5, bending the arrow 15 degrees.
		float dragStart = ( space - dragAngle ) * 0.5f;
		if( angle > dragStart && angle < dragStart + dragAngle ){
			state = State.Drag;
			SetRotation( (angle-dragStart) / dragAngle );
		}
		else{
			Return();
		}
	}
	
	public void Return(){
		// Only a dragging arrow returns, so the sound plays once each time the window is left.
		if( state == State.Drag ){
			state = State.Return;
			time = 0;
			returnFrom = curAngle;
            AudioFx.OnGachaSpin();

		}
	}
	
	void Update(){
		time += Time.deltaTime;

		switch( state ){
		case State.None:
			SetRotation( 0 );
			break;
			
		case State.Drag:
			break;
			
		case State.Return:
			if( time < returnTime ){
				float p = 1.0f - time / returnTime;
				// Eases back from the bend at release: p squared falls from 1 to 0 over
				// returnTime.
				SetRotation( p*p * (returnFrom / rotateAngle) );
			}
			else{
				state = State.None;
				time = 0;
			}
			break;
		}
	}
	
	void SetRotation( float f ){
		curAngle = rotateAngle * Mathf.Clamp01( f );
		transform.localRotation = Quaternion.AngleAxis( -curAngle, Vector3.forward );
	}
}
