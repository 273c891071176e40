/*
 * Pans this object across the world XZ plane with a single-finger drag and pushes it back when it
 * leaves a rectangle of ±xValue by zValueNeg..zValuePos. moveVector is rebuilt every frame, so the
 * object has no inertia.
 */
using UnityEngine;

public class SideScriptScroll1 : MonoBehaviour {

	public float	xValue		= 3.0f;
	public float	zValuePos	= 5.5f;
	public float	zValueNeg	= -5.5f;
	private float	touchSpeed	= 0.5f;
	private float	borderSpeed	= 1.3f;
	
	private Vector3 moveVector	= Vector3.zero;
	
	void Update()
	{
		if(transform.position.x>xValue)//right border
		{
			// Outside a border the object moves back at 0.65 units per second (1.3 × 0.5).
			moveVector.x	-= borderSpeed*touchSpeed;
		}
		else if(transform.position.x<-xValue)//left border
		{
			moveVector.x	+= borderSpeed*touchSpeed;
		}
		
		if(transform.position.z>zValuePos)//up border
		{
			moveVector.z	-= borderSpeed*touchSpeed;
		}
		else if(transform.position.z<zValueNeg)//down border
		{
			moveVector.z	+= borderSpeed*touchSpeed;
		}
		
		
		if(Input.touchCount==1)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				// Drag on an axis counts only inside the border, so a drag cannot push the object
				// further out.
				if(transform.position.x>-xValue)//left border
				{
					if(transform.position.x<xValue)//right border
					{
						// Vertical swipes move along world X. A deltaPos.y of 10 gives 5 units per
						// second, which is 0.1 units at deltaTime 0.02.
						moveVector.x	+= deltaPos.y*touchSpeed;
					}
				}
				
				if(transform.position.z>zValueNeg)//down border
				{
					if(transform.position.z<zValuePos)//up border
					{
						moveVector.z	-= deltaPos.x*touchSpeed;
					}
				}
			}
		}
		
		transform.Translate(moveVector*Time.deltaTime, Space.World);
		
		moveVector	= Vector3.zero;
	}
}
