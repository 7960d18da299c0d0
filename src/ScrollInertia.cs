/*
 * Tracks drag movement and keeps it going after release with a decaying velocity. Call Update each
 * frame, then MoveVector to apply and consume the pending delta.
 */
using UnityEngine;

public class ScrollInertia
{
    Vector2 delta;
    Vector2 velocity;
	
	bool moving;
	bool dragging;
	
	public float decelerating = 0.135f;
	
	float velocityThreshold = 1;
    
	public void BeginDrag() 
	{
		dragging = true;
		moving = true;
		velocity = Vector2.zero;
	}
	public void Drag(Vector2 delta) 
	{
		this.delta = delta;
	}
	public void EndDrag() 
	{
		dragging = false;
	}
	
	public bool Update(float deltaTime) {
    	// progress velocity with elasticity
		if (dragging) {
		    velocity = Vector2.Lerp(velocity, delta / deltaTime, deltaTime * 20);
		}
		else {
    		// Multiplies by decelerating raised to the elapsed seconds, so after one second the
    		// velocity is 13.5% of what it was. Movement stops once the speed drops below 1 unit
    		// per second.
    		velocity *= Mathf.Clamp01(Mathf.Pow (decelerating, deltaTime));
        	if (velocity.magnitude < velocityThreshold) {
        		velocity = Vector2.zero;
        		moving = false;
        	}
    		delta = velocity * deltaTime;
		}
        return delta.magnitude > 0;
	}

	public void Cancel()
	{
		this.velocity = Vector2.zero;
		this.delta = Vector2.zero;
		this.moving = false;
	}
	
	public Vector2 MoveVector(Vector2 pos) 
	{
		Vector2 ret = pos + delta;
		delta = Vector2.zero;
		return ret;
	}
}
