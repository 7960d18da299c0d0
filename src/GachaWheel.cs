/*
 * Drives the four-slot gacha wheel. GachaWheel builds the slots and turns the wheel image each
 * frame to the angle computed by GachaWheelLogic. It also feeds that angle to the arrow and raises
 * onStopped once the spin ends. GachaWheelLogic chooses a weighted slot, then tries random spin
 * parameters until the computed stopping slot matches it. It animates a constant-speed phase
 * followed by constant deceleration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaWheel : MonoBehaviour{
	
	public WheelArrow arrow;
	public Transform wheelImage;
	public GachaItemUI item1;
    public Texture questionTexture;

	/// <summary>
	/// Both events start with empty handlers so they can be raised without a null check.
	/// </summary>
	public event Action onStopped = () => {};
	public event Action<float> onRotate = (a) => {};
	
	private GachaWheelLogic logic = new GachaWheelLogic();

    private List<GachaItemUI> itemList = new List<GachaItemUI>();
    
    void Awake(){
        itemList.Add(item1.GetComponent<GachaItemUI>());
        
        // Clones item1 three times, turning each clone a further -90 degrees and rotating its
        // position about the parent by the same angle, so the four slots sit 90 degrees apart.
        for( int i=1; i<4; i++ ){
            Quaternion q = Quaternion.AngleAxis( -90 * i, Vector3.forward );
            
            GameObject obj = Instantiate<GameObject>( item1.gameObject );
            obj.transform.SetParent(item1.transform.parent);
            obj.transform.localScale = item1.transform.localScale;
            obj.transform.localRotation = q;
            obj.transform.localPosition = q * item1.transform.localPosition;
            itemList.Add(obj.GetComponent<GachaItemUI>());
        }
        foreach (var item in itemList) {
            item.SetSprite(null);
            item.SetTexture(questionTexture);
            item.SetText(string.Empty);
        }
    }
    	
	void Update(){
        // Update also returns true on the frame the spin ends, so this stop check runs exactly
        // once per spin.
        if (logic.Update(Time.deltaTime)){
			wheelImage.localRotation = Quaternion.AngleAxis( logic.CurRot, Vector3.forward );
			arrow.OnRotate( logic.CurRot );
			onRotate( logic.CurRot );
			if( !logic.IsSpinning ){
				OnStopped();
			}
		}
	}
	
	public int StartSpin( List< float > probList ){
        return logic.StartSpin(probList);
	}
	
	void OnStopped(){
        int itemCount = itemList.Count;
		for( int i=0; i<itemCount; ++i ){
            // Tints every slot black except the one the wheel stopped on.
            itemList[i].SetColor(i == logic.FinalIndex ? Color.white : Color.black);
		}
		arrow.Return();
		onStopped();
	}
	
	public void SetTexture( int i, Texture tex ){
        itemList[i].SetTexture(tex);
	}

    public void SetSprite(int i, Sprite s)
    {
        itemList[i].SetSprite(s);
    }

    public void SetText(int i, string s)
    {
        itemList[i].SetText(s);
    }
}

public class GachaWheelLogic {
	private bool spinning;
	private float time;
	
	private float decelTime;
	private float stopTime;
	private float speed;
	private float friction;
	
	private float curRot;
	private float baseRot;
	private float targetRot;
	
	private int finalIndex;
	
	public GachaWheelLogic(){
		baseRot = 0;
	}

    public bool IsSpinning { get { return spinning; } }
    public float CurRot { get { return curRot; } }
    public int FinalIndex { get { return finalIndex; } }
	
	/// <summary>
	/// The wheel turns at a steady speed until decelTime, then slows at a constant rate until it
	/// stops exactly at targetRot. It returns true while it is spinning, including on the final
	/// frame.
	/// </summary>
	public bool Update( float deltaTime ){
		if( !spinning ) return false;
		
		time += deltaTime;
		
		if( time > stopTime ){
			curRot = targetRot;
			spinning = false;
		}
		else if( time > decelTime ){
			float t = time - decelTime;
			// At t = speed/friction this equals the stopping distance used for targetRot, so the
			// jump to targetRot at stopTime does not skip visibly.
			curRot = baseRot + decelTime * speed + t * (speed - 0.5f * friction * t);
		}
		else{
			curRot = baseRot + time * speed;
		}
		return true;
	}

	public int StartSpin( List< float > probList )
	{
		int pick = RandomPick( probList );
		// Retries up to 50 random spins until one lands on the pick. If none does, the last
		// attempt's slot is returned; the caller uses the returned index, not the pick.
		for(int i=0; i<50; ++i){
			PrepareSpin(probList.Count);
			if(finalIndex == pick){
				break;
			}
		}
		return finalIndex;
	}
	
	void PrepareSpin( int itemCount )
	{
		time = 0;
		// Starts from the previous stopping angle, reduced below 360 so that it does not grow spin
		// after spin.
		baseRot = curRot % 360;
		
		speed = 600 * UnityEngine.Random.Range( 0.9f, 1.2f );
		friction = 220 * UnityEngine.Random.Range( 0.9f, 1.2f );
		decelTime = 2 * UnityEngine.Random.Range( 0.9f, 1.2f );
		
		// The stopping distance is the steady part plus v²/2a. For example, with speed 600,
		// decelTime 2 and friction 220, that is 1200+818.2=2018.2 degrees.
		targetRot = baseRot + decelTime * speed + 0.5f * speed * speed / friction;
		
		// Rounding puts slot boundaries halfway between slot centres; for example, 2018.2 degrees
		// with 4 slots gives floor(22.42+0.5)=22, and 22 % 4 is slot 2.
		finalIndex = Mathf.FloorToInt( targetRot / 360 * itemCount + 0.5f ) % itemCount;
		
		// Speed divided by friction is the time needed to stop; in the example above that gives 2
		// + 600/220, about 4.73 seconds.
		stopTime = decelTime + speed / friction;
		
		spinning = true;
	}

    int RandomPick( List< float > probList )
	{
		float sum = 0;
		foreach( float p in probList )
		{
			sum += p;
		}
		
		// Walks the cumulative weights. For example, with weights 1, 2, 1 and pick 2.5: 2.5 is not
		// below 1, leaving 1.5, which is below 2, so slot 1 is chosen. If pick is not below any
		// weight, it falls back to slot 0.
		float pick = UnityEngine.Random.Range( 0, sum );
		for(int i=0; i<probList.Count; ++i){
			float p = probList[ i ];
			if( pick < p ) return i;
			pick -= p;
		}
		return 0;
	}
}
