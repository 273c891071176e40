/*
 * Turns touch swipes on balls into one-step grid moves, counting moves and hints and driving the
 * tutorial. A touch selects a Ball by raycast, and a later frame whose movement passes the
 * threshold picks the dominant axis and calls Move, which stores board positions for undo, moves
 * the ball and logs a Move in Board.moves. Undo and hint logic compare Board.moves from the front
 * with Board.hints read from the end. tutorialState decides which of these paths run.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	
	public static Controller instance;
	
	/// <summary>
	/// Move only ends the game when a swipe is tried with this at zero or below, not when the last
	/// move is spent.
	/// </summary>
	public int movesLeft = 10;
	public Vector3 delta = Vector3.zero;
	public int movesUsed = 0;
	public int hintsUsed = 0;
	
	private bool activeHint = false;
	private Ball selectedBall;
	
	/// <summary>
	/// Minimum per-frame finger travel in screen pixels before a held touch counts as a swipe.
	/// </summary>
	public float touchMoveRequiredToMove = 0.01f;
	private Vector2 moveDirection = Vector2.zero;
	private Vector2 startTouchPosition = Vector2.zero;

	public int tutorialState;
	
	
	void Awake() {
		instance = this;
	}
	
	void Update () {
		if (!Board.instance.paused) {
			HandleInput();
		}
	}
	
	void HandleInput () {
		for (int i = 0; i < Input.touchCount; i ++) {
			// Swipes are read only outside the tutorial or in its solution step, and only while no
			// ball is still moving.
			if ((tutorialState == 0 || tutorialState == (int)TutorialState.ShowSolution) && !Board.instance.isABallMoving) {
				if (!selectedBall) {
					Ray rayPoint = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					RaycastHit hit;
					if(Physics.Raycast(rayPoint, out hit) && hit.collider.tag == "Ball"){					
						selectedBall = hit.collider.transform.parent.gameObject.GetComponent<Ball>();
					}
				}
				else {
					if (touchMoveRequiredToMove <= Input.GetTouch(i).deltaPosition.magnitude) {
						// The larger axis wins, so a delta of (5, -2) gives (1, 0); an exact tie
						// leaves moveDirection zero and Move does nothing.
						if (Mathf.Abs(Input.GetTouch(i).deltaPosition.x) > Mathf.Abs(Input.GetTouch(i).deltaPosition.y)) {
							if (Input.GetTouch(i).deltaPosition.x > 0) {
								moveDirection = new Vector2(1, 0);
							}
							else {
								moveDirection = new Vector2(-1, 0);
							}
						}
						else if (Mathf.Abs(Input.GetTouch(i).deltaPosition.x) < Mathf.Abs(Input.GetTouch(i).deltaPosition.y)) {
							if (Input.GetTouch(i).deltaPosition.y > 0) {
								moveDirection = new Vector2(0, 1);
							}
							else {
								moveDirection = new Vector2(0, -1);
							}
						}
						Move();
						
						// Selection is dropped after each attempt, so the next frame must raycast
						// a ball again before another move.
						ResetSelectedBall();
					}
				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					ResetSelectedBall();
				}
				continue;
			}
			
			// During the explanation steps (1 to 3) swipes are ignored and lifting a finger
			// advances the tutorial.
			if (tutorialState >= (int)TutorialState.MoveExplanation && tutorialState <= (int)TutorialState.PowerUpsExplanation && !Board.instance.paused) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					MessageBox.instance.NextTutorialStep(tutorialState);
				}
			}
		}
	}
	
	void CheckForBall(int i) {
		Ray rayPoint = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
		RaycastHit hit;
		if(Physics.Raycast(rayPoint, out hit) && hit.collider.tag == "Ball"){					
			selectedBall = hit.collider.transform.parent.gameObject.GetComponent<Ball>();
			startTouchPosition = Input.GetTouch(i).position;
		}
	}
	
	void CheckForTouch(int i) {
		// Measures total travel since CheckForBall, not per-frame movement; a tie on the axes
		// counts as vertical, so (3, -3) gives (0, -1).
		Vector2 direction = Input.GetTouch(i).position - startTouchPosition;
		if (direction.x > touchMoveRequiredToMove || direction.x < -touchMoveRequiredToMove
			|| direction.y > touchMoveRequiredToMove || direction.y < -touchMoveRequiredToMove) {
			if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
				if (direction.x > 0) {
					moveDirection = new Vector2(1, 0);
				}
				else {
					moveDirection = new Vector2(-1, 0);
				}
			}
			else {
				if (direction.y > 0) {
					moveDirection = new Vector2(0, 1);
				}
				else {
					moveDirection = new Vector2(0, -1);
				}
			}
			Move();
			
			ResetSelectedBall();
		}
	}
	
	void ResetSelectedBall() {
		startTouchPosition = Vector2.zero;
		moveDirection = Vector2.zero;
		selectedBall = null;
	}
	
	void Move() {
		if (moveDirection.magnitude < 1) {
			return;
		}
		if (movesLeft <= 0) {
			Debug.LogWarning("No moves left");
			Board.instance.GameOver();
			return;
		}
		if (selectedBall.IsMovePossible((int)moveDirection.x, (int)moveDirection.y)) {
			// Positions are saved before the ball moves so UndoMove can restore them through
			// GetLastBallPositions.
			Board.instance.StoreBallPositions();
			selectedBall.Move((int)moveDirection.x, (int)moveDirection.y);
			if (tutorialState != (int)TutorialState.ExplainGrid) {
				movesLeft--;
				movesUsed++;
			}		
			// Records the move with a direction code: (1,0) is 1, (-1,0) is 2, (0,-1) is 3, (0,1)
			// is 4.
			Board.instance.moves.Add(new Move(selectedBall.transform.position, (moveDirection.x < 0 ? 2 : (moveDirection.x > 0 ? 1 : (moveDirection.y > 0 ? 4 : 3)))));
			HideActiveHint();
			
			
			if (tutorialState == (int)TutorialState.ShowSolution) {
				MessageBox.instance.HideTutorialHint();
			}
		}
	}

	public void UndoMove() {
		if (Board.instance.ballsLeft >= Board.instance.currentLevel.totalBalls) {
			return;
		}		
		if (tutorialState == (int)TutorialState.ShowSolution) {
			// Counts leading moves that match the solution; hints is read from its end, so move i
			// pairs with hints[Count-1-i], or the alternative hint in that slot.
			int i = 0;
			for (;i < Board.instance.moves.Count; i++) {
				if ((Board.instance.moves[i] as Move).Equals(Board.instance.hints[Board.instance.hints.Count - 1 - i] as Move) || 
					(Board.instance.alternativeHints != null && Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] != null && 
					 (Board.instance.moves[i] as Move).Equals(Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] as Move))) {
					
				}
				else {
					break;
				}
			}
			
			// When every move so far follows the solution, there is nothing off-track to undo, so
			// the tutorial refuses.
			if (Board.instance.moves.Count == i) {
				return;
			}
			
		}
		Board.instance.GetLastBallPositions();
		HideActiveHint();
		
		if (tutorialState == (int)TutorialState.ShowSolution) {
			MessageBox.instance.NextTutorialStep(tutorialState);
		}
	}
	
	public void HideActiveHint() {
		InGameGUI.instance.StopUndoFlash();
		MessageBox.instance.HideHintText();
		activeHint = false;
	}
	
	public void ShowTutorialHint() {
		int i = 0;
		for (;i < Board.instance.moves.Count; i++) {
			if ((Board.instance.moves[i] as Move).Equals(Board.instance.hints[Board.instance.hints.Count - 1 - i] as Move) || 
				(Board.instance.alternativeHints != null && Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] != null && 
				 (Board.instance.moves[i] as Move).Equals(Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] as Move))) {
			}
			else {
				break;
			}			
		}
		
		if (Board.instance.moves.Count <= i) {
			return;
		}
	}
	
	public void ShowTutorialAnimationStep(int step) {
		// Plays scripted tutorial moves on balls found at fixed positions, each through Move so it
		// is counted and recorded like a swipe; Unity's Vector3 equality tolerates tiny float
		// error.
		switch (step) {
			case 0:
				for (int i = 0; i < Board.instance.balls.Count; i++) {
					GameObject ball = Board.instance.balls[i] as GameObject;
					if (ball.transform.position == new Vector3(3, 1, 4)) {
						selectedBall = ball.GetComponent<Ball>();
						break;
					}
				}
				if (!selectedBall) {
					Debug.LogError("No ball in step 1");
					return;
				}
				moveDirection = new Vector2(0, 1);
				Move();
				
				ResetSelectedBall();
				break;
			
			case 1:
				for (int i = 0; i < Board.instance.balls.Count; i++) {
					GameObject ball = Board.instance.balls[i] as GameObject;
					if (ball.transform.position == new Vector3(3, 1, 6)) {
						selectedBall = ball.GetComponent<Ball>();
						break;
					}
				}	
				if (!selectedBall) {
					Debug.LogError("No ball in step 2");
					return;
				}
				moveDirection = new Vector2(-1, 0);
				Move();
				
				ResetSelectedBall();
				break;
			
			case 2:
				for (int i = 0; i < Board.instance.balls.Count; i++) {
					GameObject ball = Board.instance.balls[i] as GameObject;
					if (ball.transform.position == new Vector3(3, 1, 6)) {
						selectedBall = ball.GetComponent<Ball>();
						break;
					}
				}
				if (!selectedBall) {
					Debug.LogError("No ball in step 3");
					return;
				}
				moveDirection = new Vector2(0, 1);
				Move();
				
				ResetSelectedBall();
				break;
				
		}
	}
	
	public void ShowHint() {
		if (GlobalVars.instance.hintsLeft <= 0) {
			Debug.LogWarning("No hints left");
			InAppPurchases.instance.Buy5Hints();
			return;
		}
		if (activeHint) {
			Debug.LogWarning("Hint already active");
			return;
		}
		int i = 0;
		// Same prefix check as UndoMove; the first move off the solution costs a hint and flashes
		// the undo button instead of showing a move.
		for (;i < Board.instance.moves.Count; i++) {
			if ((Board.instance.moves[i] as Move).Equals(Board.instance.hints[Board.instance.hints.Count - 1 - i] as Move) || 
				(Board.instance.alternativeHints != null && Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] != null && 
				 (Board.instance.moves[i] as Move).Equals(Board.instance.alternativeHints[Board.instance.hints.Count - 1 - i] as Move))) {
				
			}
			else {
				GlobalVars.instance.hintsLeft--;
				PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
				hintsUsed++;
				InGameGUI.instance.StartUndoFlash();
				activeHint = true;
				return;
			}			
		}
		Debug.Log("******************");
		Debug.Log("Correct Moves: " + i);
		
		// With 5 hints and 2 correct moves, the next hint is hints[2].
		int hintIndex = Board.instance.hints.Count - 1 - i;
		Move move = Board.instance.hints[hintIndex] as Move;
		move.ShowHint();
		// Charging depends on the Move's hintUsed flag, read after its ShowHint call.
		if (!move.hintUsed) {
			GlobalVars.instance.hintsLeft--;
			PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
			hintsUsed++;
			activeHint = true;
		}
	}
	
	public void SetTutorialState(int state) {
		tutorialState = state;
	}
	
	public void TutorialNeighborMove() {
		// Both tutorial moves find the spawned finger by its clone name; the coroutine runs on
		// this controller, so disabling it stops the animation.
		GameObject finger = GameObject.Find("TutorialFinger(Clone)");
		if (finger) {
			StartCoroutine(finger.GetComponent<TutorialFinger>().StartAnim());
		}		
	}
	
	public void TutorialNoBallsMove() {
		GameObject finger = GameObject.Find("TutorialFinger(Clone)");
		if (finger) {
			StartCoroutine(finger.GetComponent<TutorialFinger>().StartAnim());
		}		
	}
}

/// <summary>
/// Numbers stored in Controller.tutorialState; 1 to 3 are explanation steps, 4 lets the player play
/// the solution.
/// </summary>
public enum TutorialState {
	MoveExplanation = 1,
	ExplainGrid = 2,
	PowerUpsExplanation = 3,
	ShowSolution = 4,
	// The tutorial finger lives through the grid explanation.
	NextStep = ExplainGrid
}
