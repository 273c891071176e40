using UnityEngine;
using System.Collections;

/// <summary>
/// Rigidbody is required so the ball's collider is picked up by the raycasts other balls use to
/// find targets.
/// </summary>
[RequireComponent (typeof (Rigidbody))]

public class Ball : MonoBehaviour {
	
	public GameObject ballObj;
	public GameObject ballMesh;
	public GameObject shadow;
	public GameObject ballHitParticles;
	
	//for smooth rotations
	private Quaternion startRotation;
	
	private ArrayList positions; //records positions for Undo
	private Ball targetBall;
	
	private bool isMoving;
	private bool isMovingNeighbour;
	private bool resetRotation;
	private bool isClone;
	
	private string transparentShader = "Transparent/Diffuse";
	private string solidShader = "Diffuse";
	
	public float moveSpeed = 5.0f;
	public float rotationSpeed = 360.0f; //per second
	private Vector3 velocity = Vector3.zero;
	private Vector3 destination = Vector3.zero;
	public int cloneSpeed = 10;
	
	//neighbour move
	private Vector3 lastPositionNeighbor = Vector3.zero;
	
	//for the fading-in at start
	private bool isFading;
	private float alpha;
	private float fadeTimeScale = 2.0f;
	private bool isLastBall;
	
	//controls and limits for the last move direction algorithm
	public int timesMoved;
	public LastDirection lastDirection;
	public bool locked;
	public LastMovement lastMovement { get; set; }
	public int hintDirection { get; set; }
	
	void Awake() {
		timesMoved = 0;
		lastDirection = LastDirection.None;
		lastMovement = LastMovement.PlacedSideWays;
		locked = false;
	}
	
	void Start() {
		//to be able to fade in/out
		ballMesh.renderer.material.shader = Shader.Find(transparentShader);
		
		//don't rotate ball back in the beginning
		startRotation = ballObj.transform.rotation;

		//Array to be able to undo moves
		positions = new ArrayList();

		if (!isClone) {
			//start invisible
			ballMesh.renderer.material.color = new Color(ballMesh.renderer.material.color.r, ballMesh.renderer.material.color.g, ballMesh.renderer.material.color.b, 0);
			
			if (shadow) {
				shadow.renderer.material.color = new Color(shadow.renderer.material.color.r, shadow.renderer.material.color.g, shadow.renderer.material.color.b, 0);
			}
		}
		
		//clone balls are transparent
		else {
			ballMesh.renderer.material.color = new Color(ballMesh.renderer.material.color.r, ballMesh.renderer.material.color.g, ballMesh.renderer.material.color.b, 0.5f);
			
			if (shadow) {
				shadow.renderer.material.color = new Color(shadow.renderer.material.color.r, shadow.renderer.material.color.g, shadow.renderer.material.color.b, 0.5f);
			}
		}
		
	}
	
	void Update () {
		//fade in
		if (isFading) {
			// With fadeTimeScale 2 the fade takes half a second from alpha 0.
			alpha += Time.deltaTime * fadeTimeScale;
			ballMesh.renderer.material.color = new Color(ballMesh.renderer.material.color.r, ballMesh.renderer.material.color.g, ballMesh.renderer.material.color.b, alpha);
			
			if (alpha >= 1) {
				alpha = 1;
				isFading = false;
				
				//after fade-in, set solid to have the white outline
				ballMesh.renderer.material.shader = Shader.Find(solidShader);
				
				//necessary to allow moving
				if (isLastBall) {
					// The board stays paused until the last ball has fully faded in.
					Board.instance.paused = false;
				}
			}

			if (shadow) {
				shadow.renderer.material.color = new Color(shadow.renderer.material.color.r, shadow.renderer.material.color.g, shadow.renderer.material.color.b, alpha);
			}
		}
		
		if (isMoving) {
			//check if another ball (target ball) is in the way, move towards that ball and then move target ball
			if (targetBall) {
				//if target ball is almost there, this ball has been hit
				//destination = target ball position - velocity
				ballObj.transform.Rotate(Vector3.Cross(Vector3.up, destination - transform.position).normalized * rotationSpeed * Time.deltaTime, Space.World);
				
				// MoveTowards lands exactly on destination, which is what lets the equality check
				// below end the move.
				transform.position = Vector3.MoveTowards (transform.position, destination, moveSpeed * Time.deltaTime);
				
				if (transform.position == destination) {
					AnotherBallHit();
					
					isMoving = false;
					Board.instance.isABallMoving = false;
					// The target is started only after this ball stops and clears isABallMoving,
					// so the hit passes along one ball at a time, each using the same direction.
					targetBall.Move((int) velocity.x, (int) velocity.z);
					targetBall = null;
					
					resetRotation = true;
				}
			}
			
			//no target ball, collide with borders
			else {
				// Rolling axis is perpendicular to travel on the ground plane, so the spin matches
				// the direction of motion.
				ballObj.transform.Rotate(Vector3.Cross(Vector3.up, velocity.normalized) * rotationSpeed * Time.deltaTime, Space.World);
				//translate
				transform.position += velocity * (isClone ? cloneSpeed : moveSpeed) * Time.deltaTime;
			}
		}
		
		//after hitting another ball, rotate back, then reset
		else if (resetRotation) {
			ballObj.transform.rotation = Quaternion.RotateTowards(ballObj.transform.rotation, startRotation, Time.deltaTime * 360.0f);
			// This compares the root transform against the rotation stored from ballObj, so it
			// only matches when the two rotations coincide.
			if (transform.rotation == startRotation) {
				resetRotation = false;
				Reset();
			}
		}
		
		//move next to another ball after Illegal Move
		//move toward destination (next to ball), then back to start position
		if (isMovingNeighbour) {
			ballObj.transform.Rotate(Vector3.Cross(Vector3.up, destination - transform.position).normalized * rotationSpeed * Time.deltaTime, Space.World);

			transform.position = Vector3.MoveTowards (transform.position, destination, moveSpeed * Time.deltaTime);
			if (transform.position == destination) {
				// The first arrival is the small nudge toward the neighbour; the second, back at
				// the saved start, ends the animation.
				if (transform.position == lastPositionNeighbor) {
					Reset();
				}
				else {
					destination = lastPositionNeighbor;
				}
 			}	
		}
		
	}
	
	public void AnotherBallHit() {
		//particles when 2 balls hit each other
		if (ballHitParticles) {
			Vector3 distance = targetBall.transform.position - transform.position;
			Instantiate(ballHitParticles, transform.position + distance/2.0f, transform.rotation);
		}
		
		Sounds.instance.PlayBallsHitSound();
	}
	
	public void SetCurrentPosition() {
		positions.Add(transform.position);
	}
	
	public void GoToLastPosition() {
		if (positions.Count <= 0) {
			Debug.LogError("Array 'positions' is empty");
			return;
		}
		Reset ();
		// Positions are a stack: the last one recorded by SetCurrentPosition is restored first.
		transform.position = (Vector3) positions[positions.Count - 1];
		positions.RemoveAt(positions.Count - 1);
		
		// Reactivates a ball that was removed by the undone move and counts it again in ballsLeft.
		SetActive();
	}
	
	public void Reset () {
		ballObj.transform.rotation = startRotation;
		velocity = Vector3.zero;
		destination = Vector3.zero;
		lastPositionNeighbor = Vector3.zero;
		targetBall = null;
		isMoving = false;
		
		//reset neighbor move
		if (isMovingNeighbour && Controller.instance.tutorialState == (int)TutorialState.ExplainGrid && MessageBox.instance.instructionStep == 1) {
			Controller.instance.TutorialNeighborMove ();
		}
		isMovingNeighbour = false;
		
		Board.instance.isABallMoving = false;
	}
	
	public bool IsMovePossible(int xDirection, int zDirection) {
		if ((xDirection == 0) && (zDirection == 0)) {
			Debug.LogError("No move");
			return false;
		}

		RaycastHit hit;
		
		//if there is a ball in that direction
		if (Physics.Raycast(transform.position, new Vector3(xDirection, 0, zDirection), out hit) && hit.collider.tag == "Ball") {

			// Balls closer than one tile cannot roll, so only the bump animation is played.
			if (hit.distance < 1f || hit.distance == 0) {
				IllegalMoveTooClose(xDirection, zDirection, hit.transform.position);
				return false;
			}
			
			//check if ball is in another square than the border
			if (   ( hit.transform.position.x <= Board.instance.horizontalTiles
			 	 && hit.transform.position.x >= 1 )
			    && ( hit.transform.position.z <= Board.instance.verticalTiles
				     && hit.transform.position.z >= 1 ) ) {
				return true;
			}
			else {
				IllegalMoveNoBalls(xDirection, zDirection);
				return false;
			}
			
		}
		
		//if there are no balls in that direction
		else {
			IllegalMoveNoBalls(xDirection, zDirection);
			return false;
		}
	}
	
	private void IllegalMoveTooClose(int xDirection, int zDirection, Vector3 otherBallPosition) {
		lastPositionNeighbor = transform.position;
		
		velocity = new Vector3(xDirection, 0, zDirection);
		// Moves only a tenth of the gap, e.g. a neighbour 0.8 away gives a 0.08 nudge before
		// returning.
		destination = transform.position + ((otherBallPosition - transform.position) * 0.1f);
		isMovingNeighbour = true;
		Board.instance.isABallMoving = true;
		
		
		Debug.LogWarning("Illegal move: Too close to other ball");
		
		if (Board.instance.currentLevel.gameMode != GameMode.Tutorial) {
			MessageBox.instance.ShowBallsTooCloseError();
		}
	}
	
	private void IllegalMoveNoBalls(int xDirection, int zDirection) {
		Debug.LogWarning("Illegal move: no balls in that direction");
		
		//rolling off the board
		GameObject clonedObj = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
		Ball clone = null;
		clone = clonedObj.GetComponent<Ball>();
		
		//set shooting ball to a clone
		clone.isClone = true;
		clone.ballMesh.renderer.material.color = new Color(clone.ballMesh.renderer.material.color.r, clone.ballMesh.renderer.material.color.g, clone.ballMesh.renderer.material.color.b, 0.5f);

		clone.Move(xDirection, zDirection);
		
		if (Board.instance.currentLevel.gameMode != GameMode.Tutorial) {
			MessageBox.instance.ShowRollOffBoardError();
		}
	}
	
	public void Move (int xDirection, int zDirection) {
		//Move in direction while there is no target ball in the way
		velocity = new Vector3(xDirection, 0, zDirection);
		isMoving = true;
		Board.instance.isABallMoving = true;
		FindDestination();
	}

	private void FindDestination() {
		RaycastHit hit;
		//calculate destination if there is another ball in the way
		if (Physics.Raycast(transform.position, velocity, out hit, 10.0f)) {
			if (hit.collider.tag == "Ball" || hit.collider.tag == "Border") {
				// Stops one tile short of whatever was hit, e.g. a ball at (4,0,2) hit with
				// velocity (1,0,0) gives destination (3,0,2). Border hits also set targetBall, and
				// it stays null if the border has no Ball component.
				destination = hit.collider.transform.parent.position - velocity;
				// Clones never get a target, so they take the free-rolling branch and keep going
				// past the border.
				if (!isClone) {
					targetBall = hit.collider.transform.parent.gameObject.GetComponent<Ball>(); 
				}
			}
		}
	}
	
	public void SetActive() {
		if (!gameObject.activeSelf) {
			//check if out-of-screen
			if (transform.position.x >= 1) {
				if (transform.position.x <= Board.instance.horizontalTiles) {
					if (transform.position.z >= 1) {
						if (transform.position.z <= Board.instance.verticalTiles) {
							gameObject.SetActive(true);
							Board.instance.ballsLeft++;
						}
					}
				}
			}
		}
	}
	
	public void setInactive () {
		// Clones are destroyed, not counted; only real balls change ballsLeft.
		if (isClone) {
			if (Controller.instance.tutorialState == (int)TutorialState.ExplainGrid && MessageBox.instance.instructionStep == 2) {
				Controller.instance.TutorialNoBallsMove();
			}
			
			Destroy(gameObject);
		}
		else {
			gameObject.SetActive(false);	
			Board.instance.ballsLeft--;
		}

		// In the first instruction step, removing a ball is undone at once and the finger hint
		// replays.
		if (Controller.instance.tutorialState == (int)TutorialState.ExplainGrid && MessageBox.instance.instructionStep == 0) {
			Controller.instance.UndoMove();
			GameObject finger = GameObject.Find("TutorialFinger(Clone)");
			if (finger) {
				StartCoroutine(finger.GetComponent<TutorialFinger>().StartAnim());
			}
		}
		else if (Controller.instance.tutorialState == (int)TutorialState.ShowSolution)
			MessageBox.instance.NextTutorialStep((int)TutorialState.ShowSolution);
		
		
		
	}
	
	public void FadeIn (float fadeTime, bool lastBall) {
		isLastBall = lastBall;
		StartCoroutine(WaitToFade(fadeTime));
	}
	
	IEnumerator WaitToFade(float delay) {
		yield return new WaitForSeconds (delay);
		isFading = true;
	}
	
}
