using UnityEngine;
using System.Collections;

public class TutorialFinger : MonoBehaviour
{
	public Texture2D finger;
	public Texture2D cross;
	public Move hint;
	Vector2 startPosition;
	Vector2 crossPosition = Vector2.zero;
	Vector2 currentPosition;
	Vector2 endPosition;
	Vector2 direction;
	/// <summary>
	/// Finger speed in GUI pixels per second.
	/// </summary>
	float moveSpeed = 200f;
	float crossSize;
	float fingerSize;
	bool isFingerMoving;
	bool fingerDisabled;

	void Start ()
	{
		if(!Board.instance)
		{
			Destroy(gameObject);
			return;
		}
		fingerSize = Screen.width * 0.4f;
		Vector3 pos1 = Camera.main.WorldToScreenPoint(new Vector3(1, 0, 0));
		Vector3 pos2 = Camera.main.WorldToScreenPoint(new Vector3(2, 0, 0));
		// The screen width of one world unit along x, used as the size of the cross.
		crossSize = pos2.x - pos1.x;
		if(MessageBox.instance.instructionStep == 0)
		{
			// Step 0 shows the last entry in the board's hint list, so that list needs at least
			// one hint.
			hint = Board.instance.hints[Board.instance.hints.Count - 1] as Move;
		}
		else if(MessageBox.instance.instructionStep == 1)
		{
			hint = new Move(Helper.Position2Dto3D(new Vector2(3,6)), Direction.Left);
			crossPosition = Camera.main.WorldToScreenPoint(new Vector3(2.5f, 1, 6));
			// WorldToScreenPoint measures y from the bottom, while GUI measures it from the top,
			// so y is flipped.
			crossPosition = new Vector2(crossPosition.x, Screen.height - crossPosition.y);
		}
		else if(MessageBox.instance.instructionStep == 2)
		{
			hint = new Move(Helper.Position2Dto3D(new Vector2(3,6)), Direction.Up);
			crossPosition = Camera.main.WorldToScreenPoint(new Vector3(3, 1, 6));
			crossPosition = new Vector2(crossPosition.x, Screen.height - crossPosition.y);
		}
		// The start point is the hint's position converted to screen coordinates, flipped like the
		// cross.
		Vector2 startPosIn2D = Camera.main.WorldToScreenPoint(hint.position);

		startPosition = new Vector2(startPosIn2D.x, Screen.height - startPosIn2D.y);

		currentPosition = startPosition;
		// The end point lies three world units from the start, along the hint's direction.
		Vector2 endPosIn2D = Camera.main.WorldToScreenPoint(hint.position + Helper.HintToDirection(hint) * 3);

		endPosition = new Vector2(endPosIn2D.x, Screen.height - endPosIn2D.y);
		Vector3 dir = Helper.HintToDirection(hint);
		// World z maps to screen up, so it is negated to match GUI's downward y.
		direction = new Vector2(dir.x, -dir.z);
		CleanUpScene();
		StartCoroutine(StartAnim());
	}

	void CleanUpScene()
	{
		// Runs only while no ball has been cleared. It places two balls for the step 1
		// demonstration and adds one move if the move list is empty.
		if(MessageBox.instance.instructionStep == 1 && Board.instance.ballsLeft == Board.instance.balls.Count)
		{
			GameObject ball = Board.instance.balls[0] as GameObject;
			ball.transform.position = new Vector3(3, 1, 6);
			ball.GetComponent<Ball>().Reset();
			
			ball = Board.instance.balls[1] as GameObject;
			ball.transform.position = new Vector3(3, 1, Board.instance.borderUp.transform.position.z);
			ball.GetComponent<Ball>().Reset();
			
			if(Board.instance.moves.Count <= 0)
			{
				Board.instance.moves.Add(new Move(new Vector3(3,1,4), Direction.Up));
			}
		}
	}
	public IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(1);
		// The object may have been destroyed during the wait, and Unity's overloaded null check
		// catches that.
		if(this != null)
		{
			EnableFinger();
			isFingerMoving = true;
			StartCoroutine(MoveBall());
		}
	}
	
	public IEnumerator MoveBall()
	{
		yield return new WaitForSeconds(0.25f);
		if(this != null)
		{
			// Asks the controller to play the board animation that goes with the current
			// instruction step.
			Controller.instance.ShowTutorialAnimationStep(MessageBox.instance.instructionStep);
		}
	}
	
	void Update ()
	{
		// Once the tutorial state leaves NextStep, the finger removes itself. The rest of this
		// frame's Update still runs.
		if(Controller.instance.tutorialState != (int)TutorialState.NextStep)
		{
			 Destroy(gameObject);
		}
		if(isFingerMoving && !fingerDisabled)
		{
			currentPosition += direction * moveSpeed * Time.deltaTime;
			// A negative dot product means the finger has passed the end point. For example, when
			// moving right it stops once x exceeds endPosition.x, then resets and hides.
			if(Vector2.Dot(endPosition - currentPosition, direction) < 0) 
			{
				currentPosition = startPosition;
				isFingerMoving = false;
				DisableFinger();
			}
		}
	}
	
	void OnGUI()
	{
		if(fingerDisabled)
			return;
		GUI.color = new Color(1,1,1,0.85f);
		if(crossPosition != Vector2.zero)
		{
			GUI.Label(new Rect(crossPosition.x - (crossSize/2), crossPosition.y - (crossSize/2), crossSize, crossSize), cross);
		}
		if(MessageBox.instance.instructionStep == 1)
		{
			// Step 1 mirrors the finger vertically around its position, and the other steps rotate
			// it 90 degrees.
			GUIUtility.ScaleAroundPivot(new Vector2(1,-1), new Vector2(currentPosition.x, currentPosition.y));
		}
		else
		{
			GUIUtility.RotateAroundPivot(90, new Vector2(currentPosition.x, currentPosition.y));
		}
		GUI.Label(new Rect(currentPosition.x, currentPosition.y, fingerSize, fingerSize), finger);
		// The same change is applied again after drawing to undo it. A second flip cancels the
		// first, and -90 cancels +90, so later GUI drawing is unaffected.
		if(MessageBox.instance.instructionStep == 1)
		{
			GUIUtility.ScaleAroundPivot(new Vector2(1,-1), new Vector2(currentPosition.x, currentPosition.y));
		}
		else
		{
			GUIUtility.RotateAroundPivot(-90, new Vector2(currentPosition.x, currentPosition.y));
		}
		GUI.color = new Color(1,1,1,1);
	}
	public void DisableFinger()
	{
		fingerDisabled = true;
	}
	public void EnableFinger()
	{
		fingerDisabled = false;
	}
}
