/*
 * Builds and runs one puzzle board. Start reads the level from PlayerPrefs, sizes the board,
 * borders and camera, then either instantiates a level's premade balls and hints or generates a
 * random layout. Generation places balls one at a time, pushing balls already in that row or
 * column, and appends a Move to hints for each placement. Two coroutines slide the board in and
 * fade the balls in a shuffled order. Update drives that slide and, once StartGame clears paused,
 * the timers and end checks. The generators share balls, hints and the first ball's coordinates,
 * and each adds its new ball to balls before pushing others, so IsPositionFree and CheckForLocked
 * already see it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ArrayList = System.Collections.ArrayList;
using Random = UnityEngine.Random;

/// <summary>
/// Scene component that publishes itself in instance. Its public entry points are StartGame, the
/// undo methods, the arcade time methods, GameOver and InstantiateComment.
/// </summary>
public class Board : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so it already points at this component when SetUpLevel reads
	/// Board.instance.timeSpent during Start.
	/// </summary>
	public static Board instance;
	/// <summary>
	/// Plain wrapper over _isABallMoving; Start and GetLastBallPositions reset it to false.
	/// </summary>
	public bool isABallMoving
	{
		get { return _isABallMoving; }
		set { _isABallMoving = value; }
	}
	private bool _isABallMoving;
	public Theme activeTheme;
	
	/// <summary>
	/// Board size in cells. Generated balls sit at whole-number x from 1 to horizontalTiles and z
	/// from 1 to verticalTiles, which is the range IsPositionFree accepts.
	/// </summary>
	public int verticalTiles = 10;
	public int horizontalTiles = 10;
	/// <summary>
	/// Overwritten in SetUpLevel from PlayerPrefs, and also used by SetUpTheme to pick a theme for
	/// every five levels.
	/// </summary>
	public int levelNumber = 1;
	public int maxMovesPerBall = 1;
	public Transform borderLeft;
	public Transform borderRight;
	public Transform borderUp;
	public Transform borderDown;
	
	public GameObject ballContainer;
	/// <summary>
	/// Ball GameObjects in placement order; balls[0] is the first generated ball, and its
	/// coordinates feed firstXPosition and firstZPosition.
	/// </summary>
	public ArrayList balls;
	/// <summary>
	/// Move entries appended as balls are generated, each holding a new ball's position and a
	/// direction; premade levels replace the list with the level's own hintList.
	/// </summary>
	public ArrayList hints;
	public ArrayList alternativeHints;
	/// <summary>
	/// Only its count is read here: each undo step needs a nonzero count and removes the last
	/// entry.
	/// </summary>
	public ArrayList moves;
	private ArrayList compliments;
	
	private bool lastDirectionVertical;
	/// <summary>
	/// Coordinates of the first generated ball. -1 means none, and because board cells start at 1
	/// it never matches a candidate in PlaceNextBall's rejection test.
	/// </summary>
	private int firstXPosition = -1;
	private int firstZPosition = -1;
	
	public Level currentLevel;
	/// <summary>
	/// Counts up while unpaused; in Challenge mode later puzzles load it back from the TimeSpent
	/// preference.
	/// </summary>
	public float timeSpent;
	/// <summary>
	/// Arcade countdown in seconds, capped at 150 by AddArcadeTime; reaching 0 makes Update call
	/// GameOver.
	/// </summary>
	public float timeLeft;
	/// <summary>
	/// Starts at the level's totalBalls; once it is 1 or less, the next unpaused Update calls
	/// GameOver.
	/// </summary>
	public int ballsLeft { get; set; }
	public int puzzlesLeft { get; set; }
	
	public int randvalue;
	
	/// <summary>
	/// True during the slide-in window opened by moveBoardFunc; Update animates only while it
	/// holds.
	/// </summary>
	private bool isMoveBoard = false;
	
	/// <summary>
	/// Horizontal offset of the slide-in, shared by the board and the darkening plane; the lerp in
	/// Update takes it from 12 down to 0.
	/// </summary>
	private float leftGroup_left;
	
	private float currentTime = 0f;
	
	// flags
	public bool paused;
	
	public GameObject commentTextObject;
	
	/// <summary>
	/// Assigned by name in moveBoardFunc in the same frame that sets isMoveBoard, so Update never
	/// reads it while it is null.
	/// </summary>
	Transform planeDarken;
	/// <summary>
	/// Delay in seconds between successive ball fade-ins.
	/// </summary>
	float ballSpawnTime = 0.25f;
	
	/// <summary>
	/// Resets the slide timer and removes the ad view for players who paid for the full game or
	/// have played fewer than 30 games.
	/// </summary>
	void OnEnable()
	{
		
		leftGroup_left = Screen.width;
		currentTime = 0f;
		
		if(GlobalVars.instance.paidForFull || OffersScript.instance.gamesPlayed < 30){
			TapForTap.RemoveAdView();
		}
		
		randvalue = Random.Range(0, 3);
	}
	
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Order matters here: SetUpLevel fills levelNumber and currentLevel, which the theme, ball
	/// setup and GUI read. The lists must exist before any ball setup, and the board must be
	/// positioned before the camera is placed above it.
	/// </summary>
	void Start()
	{
		isMoveBoard = false;
		SetUpLevel();
		isABallMoving = false;
		
		// Created after SetUpLevel but before ball setup; premade setup then swaps hints for the
		// level's list.
		balls = new ArrayList();
		hints = new ArrayList();
		moves = new ArrayList();
		
		SetUpTheme();
		SetUpBoard();
		SetUpCamera();
		
		// Tutorial levels and levels flagged as fixed use stored positions and hints; all other
		// levels are generated.
		if(currentLevel.gameMode == GameMode.Tutorial)
		{
			SetUpBallsPremade();
			// go to Tutorial state
			Controller.instance.SetTutorialState((int)TutorialState.MoveExplanation);
		}
		else if(Levels.instance.levelsFixed)
		{
			SetUpBallsPremade();
		}
		else
		{
			SetUpBalls(currentLevel.totalBalls);
		
			// SetUpBalls returns early when a ball cannot be placed, leaving fewer balls than the
			// level expects, and that triggers one full rebuild.
			if(balls.Count != currentLevel.totalBalls)
			{
				RedoBallPlacement();
			}
		}
		
		InGameGUI.instance.InitializeGUI();
		
		// Equal counts mean no puzzle of this level has been used up yet, so the fade plays only
		// on the level's first puzzle.
		if(puzzlesLeft == currentLevel.totalPuzzles)
		{
			FadeScene.instance.FadeOut(2.0f);
		}
		
		// Timers and end checks stay off until StartGame clears this.
		paused = true;
		
		SetTexts();

		if(currentLevel.gameMode == GameMode.Tutorial)
		{
			MessageBox.instance.ShowTutorialInstructions();
		}
		
		// Applied after SetUpCamera's fixed 5.833, which gives about 6.125.
		Camera.main.orthographicSize = Camera.main.orthographicSize * 1.05f;
		
		StartCoroutine(moveBoardFuncTrig());
	}
	
	void Update()
	{	
		// Lerp clamps its factor, so after 1 / 1.5 ≈ 0.67 s the offset is 0 and the rest of the
		// 10.5 s window rewrites the same values. The board rests at local x 3.869155. The plane's
		// alpha, 0.5 minus the offset, stays below zero until the offset drops under 0.5 and ends
		// at 0.5.
		if (isMoveBoard) {
			currentTime += Time.deltaTime;		
			leftGroup_left = Mathf.Lerp(12f, 0f, currentTime * 1.5f);
			
			planeDarken.renderer.material.color = new Color(1f, 1f, 1f, 0.5f - leftGroup_left);
			
			planeDarken.localPosition = new Vector3(7.364272f - leftGroup_left * 0.2f, -2.670882f, 3.571538f);
			
			this.transform.localPosition = new Vector3(3.869155f + leftGroup_left, this.transform.localPosition.y, this.transform.localPosition.z);
		}

		// While paused nothing below runs, so the clock and the end checks wait for StartGame.
		if(!paused)
		{
			timeSpent += Time.deltaTime;
			// Every branch GameOver takes for a cleared board either sets paused or starts
			// NextPuzzle, which pauses at once, so Update stops calling it after that frame.
			if(ballsLeft <= 1)
			{
				GameOver();
			}
			
			if(currentLevel.gameMode == GameMode.Arcade)
			{
				// Arcade only. At zero GameOver takes its out-of-time branch, unless ballsLeft is
				// also 1 or less.
				timeLeft -= Time.deltaTime;
				if(timeLeft <= 0)
				{
					GameOver();
				}
			}
		}
	}
	
	public void StartGame()
	{
		paused = false;
	}
	
	/// <summary>
	/// Loads the compliments that NextPuzzle picks from; Start calls it while still paused, before
	/// any puzzle can finish.
	/// </summary>
	public void SetTexts()
	{
		compliments = TextManager.GetTextArray("compliments");
	}
	
	/// <summary>
	/// Reads the LevelNumber, GameMode and PuzzlesLeft preferences. GameMode must hold the name of
	/// a GameMode member, because Enum.Parse throws otherwise.
	/// </summary>
	private void SetUpLevel()
	{
		levelNumber = PlayerPrefs.GetInt("LevelNumber");
		currentLevel = Levels.instance.GetLevel( (GameMode)Enum.Parse(typeof(GameMode), PlayerPrefs.GetString("GameMode")), levelNumber);
		ballsLeft = currentLevel.totalBalls;
		puzzlesLeft = PlayerPrefs.GetInt("PuzzlesLeft");
		if(currentLevel.gameMode == GameMode.Challenge)
		{
			// The first puzzle of a Challenge level resets the clock. Later puzzles load
			// TimeSpent, falling back to the current value when the key is absent.
			if(puzzlesLeft == currentLevel.totalPuzzles)
			{
				timeSpent = 0;
			}
			else
			{
				timeSpent = PlayerPrefs.GetFloat("TimeSpent", Board.instance.timeSpent);
			}
			
		}
		else if(currentLevel.gameMode == GameMode.Arcade)
		{
			// Arcade gets a fresh 150 s only on the first puzzle of level 1; every other puzzle
			// continues from the stored TimeLeft.
			if(puzzlesLeft == currentLevel.totalPuzzles && levelNumber == 1)
			{
				timeLeft = 150;
			}
			else
			{
				timeLeft = PlayerPrefs.GetFloat("TimeLeft");
			}
		}
		
		// The move budget lives in Controller, and GameOver's out-of-moves branch reads it back.
		Controller.instance.movesLeft = currentLevel.totalMoves;
	}
	
	private void SetUpTheme()
	{
		// Levels 1 to 5 give ceil(0.2..1) - 1 = 0, and level 6 gives ceil(1.2) - 1 = 1. The clamp
		// keeps level 0 and levels past the last theme inside the array.
		activeTheme = Themes.instance.themes[Mathf.Clamp(Mathf.CeilToInt(levelNumber / 5f) - 1, 0, Themes.instance.themes.Length - 1)];
	}
	
	private void SetUpBoard()
	{
		Vector3 size = this.collider.bounds.size;

		// Scale factors that make the collider span one unit per tile.
		float horizontalScale = horizontalTiles / size.x;
		float verticalScale = verticalTiles / size.z;
		
		this.transform.localScale = new Vector3(horizontalScale, 1, verticalScale);
		
		// Re-read after scaling so the offset uses the new size. If the bounds now measure 10
		// across, the center lands at 5.5 and the board spans 0.5 to 10.5, putting each integer
		// coordinate 1..10 at a cell center.
		size = this.collider.bounds.size;
		
		this.transform.position = new Vector3(0.5f + size.x / 2, 0, 0.5f + size.z / 2);
		
		this.gameObject.renderer.material.mainTexture = activeTheme.boardTexture;
		this.gameObject.renderer.material.mainTextureScale = new Vector2(1 , 1);
		
		SetUpBorders();
	}
	
	/// <summary>
	/// Borders sit outside the board at x = -2 and horizontalTiles + 3, and at z = -2 and
	/// verticalTiles + 3. Each is stretched to the tile count along its length and reads
	/// transform.position, so SetUpBoard must run first.
	/// </summary>
	private void SetUpBorders()
	{
		borderLeft.position = new Vector3(-2, 0.5f, this.transform.position.z);
		borderLeft.localScale = new Vector3(1, 1, verticalTiles);
		
		borderRight.position = new Vector3(horizontalTiles + 3, 0.5f, this.transform.position.z);
		borderRight.localScale = new Vector3(1, 1, verticalTiles);
		
		borderUp.position = new Vector3(this.transform.position.x, 0.5f, verticalTiles + 3);
		borderUp.localScale = new Vector3(horizontalTiles, 1, 1);
		
		borderDown.position = new Vector3(this.transform.position.x, 0.5f, -2);
		borderDown.localScale = new Vector3(horizontalTiles, 1, 1);
	}
	
	private void SetUpCamera()
	{
		// Straight above the board center, 5 units up; Start later scales the size by 1.05.
		Camera.main.transform.position = this.transform.position + Vector3.up * 5;
		Camera.main.orthographicSize = 5.833f;
	}
	
	
	// new ball animation functions below
	
	IEnumerator moveBoardFuncTrig()
	{
		
		
		// Moves the darkening plane and the board away from their resting positions before the 0.3
		// s delay; once isMoveBoard is set, Update takes over both.
		GameObject.Find("PlaneDarken").transform.localPosition = new Vector3(222f, -2.670882f, 3.571538f);
		this.transform.localPosition = new Vector3(12f, this.transform.localPosition.y, this.transform.localPosition.z);

		yield return new WaitForSeconds(0.3f);

		// The slide and the ball fade start together; startBallsFunc then waits a further 0.75 s
		// before scheduling the fades.
		StartCoroutine(moveBoardFunc());
		StartCoroutine(startBallsFunc());
		Sounds.instance.PlaySliderSound();
	}
	
	IEnumerator moveBoardFunc()
	{		
		isMoveBoard = true;
		planeDarken = GameObject.Find("PlaneDarken").transform;
		yield return new WaitForSeconds(10.5f); 
		isMoveBoard = false;
	}
	
	IEnumerator startBallsFunc()
	{
		// start the balls after the background slides are complete
		yield return new WaitForSeconds(0.75f);

		// Shuffled index order with ballSpawnTime between fades. With 4 balls the delays are 0,
		// 0.25, 0.5 and 0.75 s, and only the last call passes true.
		ArrayList ballSpawnOrder = new ArrayList();
		
		for (int i=0; i < balls.Count; i ++)
		{
			ballSpawnOrder.Add(i);
		}
		
		ballSpawnOrder = RandomizeArrayList(ballSpawnOrder);
		
		for (int i=0; i < balls.Count; i ++)
		{
			(balls[(int)ballSpawnOrder[i]] as GameObject).GetComponent<Ball>().FadeIn(i * ballSpawnTime, i < balls.Count -1 ? false : true);
		}
	}
	
	/// <summary>
	/// Positions come from the level's 2D list through Helper.Position2Dto3D. hints and
	/// alternativeHints then refer to the level's own ArrayList objects, so later additions to
	/// hints land in that same list.
	/// </summary>
	private void SetUpBallsPremade()
	{
		for(int i = 0; i < currentLevel.ballList.Count; i++)
		{
			GameObject tempBall = Instantiate(activeTheme.GetRandomBall(), Helper.Position2Dto3D((Vector2)currentLevel.ballList[i]), Quaternion.Euler(0, 180, 0)) as GameObject;
			balls.Add(tempBall);	
			tempBall.transform.parent = ballContainer.transform;
		}
		hints = currentLevel.hintList;
		alternativeHints = currentLevel.alternativeHintList;
	}
	
	/// <summary>
	/// Generates numOfBalls balls with three placement types: 1 is PlaceNextBallSameDir from the
	/// newest ball, 2 is PlaceNextBall from an unlocked ball, and 3 is PlaceNextBallThirdVariation
	/// from the newest ball. currentLevel.variations selects which types are mixed and how a
	/// failure falls back. Each ball gets up to three tries and then a last-resort sweep; if that
	/// also fails the method stops early.
	/// </summary>
	private void SetUpBalls(int numOfBalls)
	{
		balls.Clear();
		// The int Random.Range excludes its max, so on a 10-wide board the first ball lands at
		// 3..8, clear of the two outermost rows and columns on each side.
		int xPosition = Random.Range(3, horizontalTiles - 1);
		int zPosition = Random.Range(3, verticalTiles - 1);
		firstXPosition = xPosition;
		firstZPosition = zPosition;
		balls.Add( Instantiate(activeTheme.GetRandomBall(), new Vector3(xPosition, 1, zPosition), Quaternion.Euler(0, 180, 0)) as GameObject);
		// numOfBallsLeft is computed after this call from balls.Count, so it reflects whether this
		// second ball was actually placed.
		PlaceNextBall(balls[0] as GameObject);
		int numOfBallsLeft = numOfBalls - balls.Count;
		
		int lastTryType = 0;
		int lastTryType2 = 0;
		
		for(int i = 0; i < numOfBallsLeft; i++)
		{
			bool ballPlaced = false;
			int tries = 1; // just in case something goes seriously wrong...
			// tries starts at 1 and the loop runs while tries <= triesMax, so each ball gets at
			// most three tries.
			int triesMax = 3;
			// Upper bound for the backward scan for an unlocked stop ball. Each pick lowers it, so
			// a retry only looks further down the list.
			int ballsMax = balls.Count;
			GameObject stopBall = null;
			if(currentLevel.variations == 1)
			{
				// Variation 1 mixes types 1 and 2. The first ball draws one at random, each later
				// ball starts with the type the previous ball ended on, and a failure switches to
				// the other type.
				int currentTryType = lastTryType == 0 ? Random.Range(1, 3) : lastTryType;
				do
				{
					if(currentTryType == 1)
					{
						ballPlaced = PlaceNextBallSameDir(balls[balls.Count - 1] as GameObject);
						if(!ballPlaced)
						{
							Debug.LogWarning("Try for variation 1 failed.");
							currentTryType = 2;
						}
					}
					else if(currentTryType == 2)
					{
						// With allowRandom the scan runs over a shuffled copy, so the stop ball is
						// a random unlocked ball rather than the newest one.
						ArrayList tempBalls = currentLevel.allowRandom ? RandomizeArrayList(balls) : balls;
						for(int j = ballsMax - 1; j >= 0; j--)
						{
							if(!(tempBalls[j] as GameObject).GetComponent<Ball>().locked)
							{
								stopBall = tempBalls[j] as GameObject;
								ballsMax = j;
								break;
							}
						}
						if(stopBall)
						{
							ballPlaced = PlaceNextBall(stopBall);
						}
						if(!stopBall || !ballPlaced)
						{
							Debug.LogWarning("Try for variation 2 failed.");
							currentTryType = 1;
						}
					}
					tries++;
				}
				while(!ballPlaced && tries <= triesMax);
				// Holds the type that succeeded, or the one queued after the last failure.
				lastTryType = currentTryType;
			}
			else if(currentLevel.variations == 2)
			{
				// lastTryType2 keeps the first draw, so firstTime is fixed for the whole call: 1
				// mixes types 1 and 2, while 2 mixes types 2 and 3. In the second case a ball
				// starts with type 2, unless the previous ball ended on 2, in which case it draws
				// 2 or 3 at random.
				int firstTime = lastTryType2 == 0 ? Random.Range(1, 3) : lastTryType2;
				lastTryType2 = firstTime;
				int currentTryType = firstTime == 1 ? Random.Range(1, 3) : lastTryType == 2 ? Random.Range(2, 4) : 2;
				do
				{
					if(currentTryType == 1)
					{
						ballPlaced = PlaceNextBallSameDir(balls[balls.Count - 1] as GameObject);
						if(!ballPlaced)
						{
							Debug.LogWarning("Try for variation 1 failed.");
							currentTryType = 2;
						}
					}
					else if(currentTryType == 2)
					{
						ArrayList tempBalls = currentLevel.allowRandom ? RandomizeArrayList(balls) : balls;
						for(int j = ballsMax - 1; j >= 0; j--)
						{
							if(!(tempBalls[j] as GameObject).GetComponent<Ball>().locked)
							{
								stopBall = tempBalls[j] as GameObject;
								ballsMax = j;
								break;
							}
						}
						if(stopBall)
						{
							ballPlaced = PlaceNextBall(stopBall);
						}
						if(!stopBall || !ballPlaced)
						{
							Debug.LogWarning("Try for variation 2 failed.");
							// Type 2 falls back to the other member of the pair chosen by
							// firstTime.
							currentTryType = firstTime == 1 ? 1 : 3;
						}
					}
					else if(currentTryType == 3)
					{
						
						ballPlaced = PlaceNextBallThirdVariation(balls[balls.Count - 1] as GameObject);
						if(!ballPlaced)
						{
							Debug.LogWarning("Try for variation 3 failed.");
							currentTryType = 2;
						}
					}
					tries++;
				}
				while(!ballPlaced && tries <= triesMax);
				lastTryType = currentTryType;
			}
			else
			{
				// When the level has more than 4 balls, every ball placed while fewer than 5 exist
				// starts with type 2. After that, type 3 can start a ball only if the previous
				// ball ended on type 2.
				int currentTryType = numOfBalls > 4 && balls.Count < 5 ? 2 : lastTryType == 2 ? Random.Range(1, 4) : Random.Range(1, 3); // 1/3 chance repeat
				// Records which type failed last for this ball (0 means none), so each fallback
				// avoids the type just tried.
				int thirdTimeType = 0;
				
				do
				{
					if(currentTryType == 1)
					{
						ballPlaced = PlaceNextBallSameDir(balls[balls.Count - 1] as GameObject);
						if(!ballPlaced)
						{
							Debug.LogWarning("Try for variation 1 failed.");
							// After type 1 fails, move to type 3 only if type 2 already failed for
							// this ball and the previous ball ended on 2; otherwise try type 2.
							currentTryType = thirdTimeType == 2 && lastTryType == 2 ? 3 : 2;
							thirdTimeType = 1;
						}
					}
					else if(currentTryType == 2)
					{
						ArrayList tempBalls = currentLevel.allowRandom ? RandomizeArrayList(balls) : balls;
						// Unlike the other variations, this keeps walking down to the next
						// unlocked ball until one accepts a placement or none are left, and the
						// whole walk counts as one try.
						do
						{
							stopBall = null;
							for(int j = ballsMax - 1; j >= 0; j--)
							{
								if(!(tempBalls[j] as GameObject).GetComponent<Ball>().locked)
								{
									stopBall = tempBalls[j] as GameObject;
									ballsMax = j;
									break;
								}
							}
							if(stopBall)
							{
								ballPlaced = PlaceNextBall(stopBall);
							}
						}
						while(stopBall && !ballPlaced);
						if(!stopBall || !ballPlaced)
						{
							Debug.LogWarning("Try for variation 2 failed.");
							
							// 50/50 that we do an extra 2 times when variation 3 is used.
							if(lastTryType == 2)
							{
								// When the previous ball ended on 2: with no earlier failure, pick
								// 1 or 3 at random; if type 1 already failed, pick 3; otherwise
								// pick 1.
								currentTryType = thirdTimeType == 0 ? Random.Range(1, 3) == 1 ? 1 : 3 : thirdTimeType == 1 ? 3 : 1;
							}
							else
							{
								currentTryType = 1;
							}
							thirdTimeType = 2;
						}
					}
					else if(currentTryType == 3)
					{
						ballPlaced = PlaceNextBallThirdVariation(balls[balls.Count - 1] as GameObject);
						if(!ballPlaced)
						{
							// Try at least one more type
							Debug.LogWarning("Try for variation 3 failed.");
							// With no earlier failure, pick 1 or 2 at random; if type 1 already
							// failed, pick 2; otherwise pick 1.
							currentTryType = thirdTimeType == 0 ? Random.Range(1, 3) : thirdTimeType == 1 ? 2 : 1;
							thirdTimeType = 3;
						}
					}
					tries++;
				}
				while(!ballPlaced && tries <= triesMax);
				
				lastTryType = currentTryType;
				
			}
			
			// Last resort: try type 3 from each ball that is off the outer ring, in list order,
			// stopping at the first success.
			if(!ballPlaced)
			{
				for(int j = 0; j < balls.Count; j++)
				{
					Vector3 pos = (balls[j] as GameObject).transform.position;
					if(pos.x != 1 && pos.x != horizontalTiles && pos.z != 1 && pos.z != verticalTiles)
					{
						ballPlaced = PlaceNextBallThirdVariation(balls[j] as GameObject);
						if(ballPlaced)
						{
							// exit loop
							break;
						}
					}
				}
			}
			
			// ballPlaced should always be true since we require only one free spot to place a ball.
			if(!ballPlaced)
			{
				// Returning here leaves the balls unparented and short of the total; Start sees
				// the shortfall and rebuilds once.
				Debug.LogError("ERROR: " + balls.Count + " / " + numOfBalls + " balls placed!");
				return;
			}
			// Pushes can move balls onto or off the edges, so every ball's lock is recomputed
			// after each placement.
			CheckAllBallsForLocked();
		}
		
		for(int i = 0; i < balls.Count; i++)
		{
			(balls[i] as GameObject).transform.parent = ballContainer.transform;
		}
	}
	
	/// <summary>
	/// Places a ball in lastBall's row or column, inside the gap between lastBall's nearest
	/// neighbours on that line. lastBall and every ball on its side of the new ball then move one
	/// cell further away. Returns false when the narrowed range is empty or holds no value that
	/// passes the rejection tests.
	/// </summary>
	private bool PlaceNextBall(GameObject lastBall) 
	{
		LastDirection currentDir = Helper.FlipDirection(lastBall.GetComponent<Ball>().lastDirection);

		if(currentDir == LastDirection.Horizontal)
		{	
			// The first pairing stays off the outer columns (2..horizontalTiles-1); later ones may
			// use 1..horizontalTiles, since the max is exclusive.
			int xMin = balls.Count == 1 ? 2 : 1;
			int xMax = balls.Count == 1 ? horizontalTiles : horizontalTiles + 1;
			
			// A row ball in column 1 confines the range to lastBall's left, one in the last column
			// to its right, and the nearest neighbours tighten it. Example on 10 columns: lastBall
			// at 6 with row balls at 1 and 3 gives xMax 6 and xMin 4, so 4 or 5.
			for(int j = 0; j < balls.Count; j++)
			{
				if((balls[j] as GameObject).transform.position.z == lastBall.transform.position.z)
				{
					if((balls[j] as GameObject).transform.position.x == 1)
					{
						xMax = (int)lastBall.transform.position.x;
					}
					else if((balls[j] as GameObject).transform.position.x == horizontalTiles)
					{
						xMin = (int)(lastBall.transform.position.x + 1);
					}
					
					if((balls[j] as GameObject).transform.position.x < lastBall.transform.position.x && (balls[j] as GameObject).transform.position.x >= xMin)
					{
						xMin = (int)(balls[j] as GameObject).transform.position.x + 1;
					}
					else if((balls[j] as GameObject).transform.position.x > lastBall.transform.position.x && (balls[j] as GameObject).transform.position.x <= xMax)
					{
						xMax = (int)(balls[j] as GameObject).transform.position.x;
					}
				}
			}
			// When xMin lands on lastBall itself, for example with a left neighbour directly
			// beside it, the range starts just right of lastBall.
			if(xMin == lastBall.transform.position.x)
			{
				xMin = (int)(lastBall.transform.position.x + 1);
			}
			// no more room to place balls.
			if(xMin >= xMax)
			{
				return false;
			}
			// These nested loops reject an x equal to lastBall's, and the first ball's x while
			// there are fewer than 5 balls. They also reject a far-side pick when lastBall is near
			// one edge. They only stop once a value passes every test, so a range in which no
			// value passes counts as no room.
			if(!AnyPositionPasses(xMin, xMax, lastBall.transform.position.x, firstXPosition, horizontalTiles))
			{
				return false;
			}
			int randomXPosition = 0;
			do
			{
				do
				{
					do
					{
						do
						{
							randomXPosition = Random.Range(xMin, xMax);
						}
						while(randomXPosition == lastBall.transform.position.x);
					}
					while(balls.Count < 5 && randomXPosition == firstXPosition);
				}
				while(lastBall.transform.position.x > horizontalTiles - 2 && randomXPosition < 3);
			}
			while(lastBall.transform.position.x < 3 && randomXPosition > horizontalTiles - 2);
			
			
			// True when the new ball is left of lastBall. Every row ball right of the new one,
			// lastBall included, then moves one cell right, and the hint records the new ball with
			// Direction.Left.
			bool rollRight = randomXPosition < lastBall.transform.position.x;
			
			if(balls.Count == 1)
			{
				// Only the very first ball gets locked here, at the moment the second ball is
				// added.
				lastBall.GetComponent<Ball>().locked = true;
			}
			
			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(randomXPosition, 1, lastBall.transform.position.z), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = currentDir;
			newBall.GetComponent<Ball>().lastDirection = currentDir;
			balls.Add(newBall);
			
			// Refreshed from balls[0] before the push below, so it holds balls[0]'s position from
			// before this placement's push.
			firstXPosition = (int)( (balls[0] as GameObject).transform.position.x);
			firstZPosition = (int)( (balls[0] as GameObject).transform.position.z);
			
			for(int j = 0; j < balls.Count; j++)
			{
				if(newBall.transform.position.z == (balls[j] as GameObject).transform.position.z)
				{
					if(rollRight)
					{
						if(newBall.transform.position.x < (balls[j] as GameObject).transform.position.x)
						{
							(balls[j] as GameObject).transform.position += Vector3.right;
							CheckForLocked(balls[j] as GameObject);
							(balls[j] as GameObject).GetComponent<Ball>().timesMoved++;
							(balls[j] as GameObject).GetComponent<Ball>().lastMovement = LastMovement.Moved;
						}
						
					}
					else
					{
						if(newBall.transform.position.x > (balls[j] as GameObject).transform.position.x)
						{
							(balls[j] as GameObject).transform.position += Vector3.left;
							CheckForLocked(balls[j] as GameObject);
							(balls[j] as GameObject).GetComponent<Ball>().timesMoved++;
							(balls[j] as GameObject).GetComponent<Ball>().lastMovement = LastMovement.Moved;
						}	
					}
				}
			}
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, rollRight ? Direction.Left : Direction.Right));
			return true;
			
			
		}
		else if(currentDir == LastDirection.Vertical)
		{
			// Mirrors the horizontal branch using z and verticalTiles. rollTop means the new ball
			// has the smaller z, so balls at greater z move forward and the hint is
			// Direction.Down.
			int zMin = balls.Count == 1 ? 2 : 1;
			int zMax = balls.Count == 1 ? verticalTiles : verticalTiles + 1;
			for(int j = 0; j < balls.Count; j++)
			{
				if((balls[j] as GameObject).transform.position.x == lastBall.transform.position.x)
				{
					if((balls[j] as GameObject).transform.position.z == 1)
					{
						zMax = (int)lastBall.transform.position.z;
					}
					else if((balls[j] as GameObject).transform.position.z == verticalTiles)
					{
						zMin = (int)(lastBall.transform.position.z + 1);
					}
					
					if((balls[j] as GameObject).transform.position.z < lastBall.transform.position.z && (balls[j] as GameObject).transform.position.z >= zMin)
					{
						zMin = (int)(balls[j] as GameObject).transform.position.z + 1;
					}
					else if((balls[j] as GameObject).transform.position.z > lastBall.transform.position.z && (balls[j] as GameObject).transform.position.z <= zMax)
					{
						zMax = (int)(balls[j] as GameObject).transform.position.z;
					}
				}
			}
			if(zMin == lastBall.transform.position.z)
			{
				zMin = (int)(lastBall.transform.position.z + 1);
			}
			// no more room to place balls.
			if(zMin >= zMax)
			{
				return false;
			}
			// Same rejection loops as the x case, and the same check that some value in the range
			// passes them.
			if(!AnyPositionPasses(zMin, zMax, lastBall.transform.position.z, firstZPosition, verticalTiles))
			{
				return false;
			}
			int randomZPosition = 0;
			do
			{
				do
				{
					do
					{
						do
						{
							randomZPosition = Random.Range(zMin, zMax);
						}
						while(randomZPosition == lastBall.transform.position.z);
					}
					while(balls.Count < 5 && randomZPosition == firstZPosition);
				}
				while(lastBall.transform.position.z > verticalTiles - 2 && randomZPosition < 3);
			}
			while(lastBall.transform.position.z < 3 && randomZPosition > verticalTiles - 2);
			
			bool rollTop = randomZPosition < lastBall.transform.position.z;

			
			if(balls.Count == 1)
			{
				lastBall.GetComponent<Ball>().locked = true;
			}
					
			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(lastBall.transform.position.x, 1, randomZPosition), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = currentDir;
			newBall.GetComponent<Ball>().lastDirection = currentDir;
			balls.Add(newBall);
			
			firstXPosition = (int)( (balls[0] as GameObject).transform.position.x);
			firstZPosition = (int)( (balls[0] as GameObject).transform.position.z);
			
			for(int j = 0; j < balls.Count; j++)
			{
				if(newBall.transform.position.x == (balls[j] as GameObject).transform.position.x)
				{
					if(rollTop)
					{
						if(newBall.transform.position.z < (balls[j] as GameObject).transform.position.z)
						{
							(balls[j] as GameObject).transform.position += Vector3.forward;
							CheckForLocked(balls[j] as GameObject);
							(balls[j] as GameObject).GetComponent<Ball>().timesMoved++;
							(balls[j] as GameObject).GetComponent<Ball>().lastMovement = LastMovement.Moved;
						}

					}
					else
					{
						if(newBall.transform.position.z > (balls[j] as GameObject).transform.position.z)
						{
							(balls[j] as GameObject).transform.position += Vector3.back;
							CheckForLocked(balls[j] as GameObject);
							(balls[j] as GameObject).GetComponent<Ball>().timesMoved++;
							(balls[j] as GameObject).GetComponent<Ball>().lastMovement = LastMovement.Moved;
						}		
						
					}
				}
			}
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, rollTop ? Direction.Down : Direction.Up));
			return true;
		}
		// Reached only when the flipped direction is neither Horizontal nor Vertical.
		return false;
	}
	
	/// <summary>
	/// Places a ball right beside lastball in the direction of lastball's own hint, then pushes the
	/// balls beyond it one cell further that way. It refuses when lastball's lastMovement is Moved,
	/// which every push here sets, when no hint matches its position, or when the target cell is
	/// taken. It also refuses when the edge cell at the end of that line is taken, so pushed balls
	/// stay on the board.
	/// </summary>
	private bool PlaceNextBallSameDir(GameObject lastball)
	{
		Ball lastBallComponent = lastball.GetComponent<Ball>();
		
		if(lastBallComponent.lastMovement == LastMovement.Moved)
		{
			return false;
		}
		
		Vector3 position = Vector3.zero;
		Direction dir = Direction.Down;
		
		for(int i = 0; i < hints.Count; i++)
		{
			// Later matches overwrite earlier ones, so the newest hint at this position wins.
			if((hints[i] as Move).position == lastball.transform.position)
			{
				position = lastball.transform.position + Helper.DirectionToVector((hints[i] as Move).direction);
				dir = (hints[i] as Move).direction;
			}
		}
		// Vector3.zero doubles as the not-found marker.
		if(position == Vector3.zero)
		{
			Debug.LogError("Hint doesn't match ball position");
			return false;
		}
		
		// Example for Left with the target at x 4 in row 6: cells (4, 6) and (1, 6) must both be
		// empty.
		if(
			!IsPositionFree(position.x, position.z)
			|| (dir == Direction.Left ? !IsPositionFree(1, position.z)
			: dir == Direction.Right ? !IsPositionFree(horizontalTiles, position.z)
			: dir == Direction.Up ? !IsPositionFree(position.x, verticalTiles)
			: !IsPositionFree(position.x, 1))
			)
		{
			return false;
		}
		
		
		GameObject newball = Instantiate(activeTheme.GetRandomBall(), position, Quaternion.Euler(0, 180, 0)) as GameObject;
		
		newball.GetComponent<Ball>().lastDirection = lastBallComponent.lastDirection;

		newball.GetComponent<Ball>().lastMovement = LastMovement.PlacedSameDir;
		
		
		// Both balls start locked; any ball pushed below is unlocked and then rechecked.
		newball.GetComponent<Ball>().locked = true;
		lastball.GetComponent<Ball>().locked = true;
		
		balls.Add(newball);
		
		
		for(int i = 0; i < balls.Count; i++)
		{
			GameObject ball = (balls[i] as GameObject);
			if (newball.transform.position.z == ball.transform.position.z)
			{
				if(dir == Direction.Left)
				{
					if (ball.transform.position.x < newball.transform.position.x)
					{
						ball.transform.position += Vector3.left;
						ball.GetComponent<Ball>().locked = false;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
					
				}
				if(dir == Direction.Right)
				{
					if (ball.transform.position.x > newball.transform.position.x)
					{
						ball.transform.position += Vector3.right;
						ball.GetComponent<Ball>().locked = false;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved +=1;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}					
				}
			}
			else if (newball.transform.position.x == ball.transform.position.x)
			{
				if(dir == Direction.Down)
				{
					if (ball.transform.position.z < newball.transform.position.z)
					{
						ball.transform.position += Vector3.back;
						ball.GetComponent<Ball>().locked = false;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
				}
				if(dir == Direction.Up)
				{
					if (ball.transform.position.z > newball.transform.position.z)
					{
						ball.transform.position += Vector3.forward;
						ball.GetComponent<Ball>().locked = false;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved +=1;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}					
				}
			}
		}
		hints.Add(new Move(position, dir));
		return true;
	}
	
	
	
	
	/// <summary>
	/// Places a ball in lastBall's row or column on a side chosen at random from those whose edge
	/// cell on that line is empty. lastBall and every ball on that side of the new ball move one
	/// cell toward the edge. A freeSpace flag set to true rules its side out.
	/// </summary>
	private bool PlaceNextBallThirdVariation(GameObject lastBall)
	{
		// get free directions to place from
		bool freeSpaceLeft = false;
		bool freeSpaceRight = false;
		bool freeSpaceUp = false;
		bool freeSpaceDown = false;
		
		// A ball whose x is 0 or horizontalTiles rules out both horizontal sides; the z check does
		// the same for the vertical sides.
		if(lastBall.transform.position.x == 0 || lastBall.transform.position.x == horizontalTiles)
		{
			freeSpaceLeft = true;
			freeSpaceRight = true;
		};
		if(lastBall.transform.position.z == 0 || lastBall.transform.position.z == verticalTiles)
		{
			freeSpaceUp = true;
			freeSpaceDown = true;
		};
		
		// IsPositionFree reports off-board cells as taken, so only an empty, on-board edge cell
		// keeps a side available.
		if(!freeSpaceLeft)
		{
			if(!IsPositionFree(1, lastBall.transform.position.z))
			{
				freeSpaceLeft = true;
			}
		}
		if(!freeSpaceRight)
		{
			if(!IsPositionFree(horizontalTiles, lastBall.transform.position.z))
			{
				freeSpaceRight = true;
			}
		}
		if(!freeSpaceUp)
		{
			if(!IsPositionFree(lastBall.transform.position.x, verticalTiles))
			{
				freeSpaceUp = true;
			}
		}
		if(!freeSpaceDown)
		{
			if(!IsPositionFree(lastBall.transform.position.x, 1))
			{
				freeSpaceDown = true;
			}
		}
		// no free directions to place ball from
		if(freeSpaceLeft && freeSpaceRight && freeSpaceUp && freeSpaceDown)
		{
			return false;
		};
		
		// The empty edge cell on each remaining side leaves room for the push, so every pushed
		// ball stays on the board.
		ArrayList directions = new ArrayList();
		
		if(!freeSpaceRight)
		{
			directions.Add(Direction.Right);
		}
		if(!freeSpaceLeft)
		{
			directions.Add(Direction.Left);
		}
		if(!freeSpaceUp)
		{
			directions.Add(Direction.Up);
		}
		if(!freeSpaceDown)
		{
			directions.Add(Direction.Down);
		}
		
		Direction direction = (Direction)directions[Random.Range(0, directions.Count)];
		
		if(direction == Direction.Left)
		{
			ArrayList validPositions = new ArrayList();
	
			// Left: candidates run from lastBall.x + 1 to horizontalTiles, minus occupied cells in
			// the row. Example: lastBall at x 4 on 10 columns with a ball at 7 leaves 5, 6, 8, 9
			// and 10.
			for(int j = (int)lastBall.transform.position.x + 1; j < horizontalTiles + 1; j++)
			{
				validPositions.Add(j);
			}
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = balls[j] as GameObject;
				if(ball.transform.position.z == lastBall.transform.position.z)
				{
					if(validPositions.Contains((int)ball.transform.position.x))
					{
						validPositions.Remove((int)ball.transform.position.x);
					}
				}
			}
			
			if(validPositions.Count == 0) // all spaces full, should be impossible
			{
				return false;
			}

			int xPosition = (int)validPositions[Random.Range(0, validPositions.Count)];

			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(xPosition, 1, lastBall.transform.position.z), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = LastDirection.Horizontal;
			newBall.GetComponent<Ball>().lastDirection = LastDirection.Horizontal;
			balls.Add(newBall);
			
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = (balls[j] as GameObject);
				if(ball.transform.position.z == newBall.transform.position.z)
				{
					if(ball.transform.position.x < newBall.transform.position.x)
					{
						ball.transform.position += Vector3.left;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
				}
			}
			
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, direction));
		}
		else if(direction == Direction.Right)
		{
			
			ArrayList validPositions = new ArrayList();
			
			// Right mirrors Left: candidates are 1..lastBall.x - 1, and balls right of the new
			// ball move toward the empty last column.
			for(int j = 1; j < (int)lastBall.transform.position.x; j++)
			{
				validPositions.Add(j);
			}
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = balls[j] as GameObject;
				
				if(ball.transform.position.z == lastBall.transform.position.z)
				{
					if(validPositions.Contains((int)ball.transform.position.x))
					{
						validPositions.Remove((int)ball.transform.position.x);
					}
				}
			}
			
			if(validPositions.Count == 0) // all spaces full, should be impossible
			{
				return false;
			}
			
			int xPosition = (int)validPositions[Random.Range(0, validPositions.Count)];
			
			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(xPosition, 1, lastBall.transform.position.z), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = LastDirection.Horizontal;
			newBall.GetComponent<Ball>().lastDirection = LastDirection.Horizontal;
			balls.Add(newBall);
			
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = (balls[j] as GameObject);
				if(ball.transform.position.z == newBall.transform.position.z)
				{
					if(ball.transform.position.x > newBall.transform.position.x)
					{
						ball.transform.position += Vector3.right;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
				}
			}
			
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, direction));
		}
		else if(direction == Direction.Up)
		{
			
			ArrayList validPositions = new ArrayList();
			
			// Up: candidates are the z values below lastBall's, and balls at greater z move
			// forward toward the empty row verticalTiles.
			for(int j = 1; j < (int)lastBall.transform.position.z; j++)
			{
				validPositions.Add(j);
			}
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = balls[j] as GameObject;
				if(ball.transform.position.x == lastBall.transform.position.x)
				{
					if(validPositions.Contains((int)ball.transform.position.z))
					{
						validPositions.Remove((int)ball.transform.position.z);
					}
				}
			}
			
			if(validPositions.Count == 0) // all spaces full, should be impossible
			{
				return false;
			}
			
			int zPosition = (int)validPositions[Random.Range(0, validPositions.Count)];

			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(lastBall.transform.position.x, 1, zPosition), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = LastDirection.Vertical;
			newBall.GetComponent<Ball>().lastDirection = LastDirection.Vertical;
			balls.Add(newBall);
			
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = (balls[j] as GameObject);
				if(ball.transform.position.x == newBall.transform.position.x)
				{
					
					if(ball.transform.position.z > newBall.transform.position.z)
					{
						ball.transform.position += Vector3.forward;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
				}
			}
			
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, direction));
		}
		else if(direction == Direction.Down)
		{
			ArrayList validPositions = new ArrayList();
			
			// Down: candidates are the z values above lastBall's, and balls at smaller z move back
			// toward the empty row 1.
			for(int j = (int)lastBall.transform.position.z + 1; j < verticalTiles + 1; j++)
			{
				validPositions.Add(j);
			}
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = balls[j] as GameObject;
				if(ball.transform.position.x == lastBall.transform.position.x)
				{
					if(validPositions.Contains((int)ball.transform.position.z))
					{
						validPositions.Remove((int)ball.transform.position.z);
					}
				}
			}
			
			if(validPositions.Count == 0) // all spaces full, should be impossible
			{
				return false;
			}
			
			int zPosition = (int)validPositions[Random.Range(0, validPositions.Count)];

			GameObject newBall = Instantiate(activeTheme.GetRandomBall(), new Vector3(lastBall.transform.position.x, 1, zPosition), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			lastBall.GetComponent<Ball>().lastDirection = LastDirection.Vertical;
			newBall.GetComponent<Ball>().lastDirection = LastDirection.Vertical;
			balls.Add(newBall);
			
			for(int j = 0; j < balls.Count; j++)
			{
				GameObject ball = (balls[j] as GameObject);
				if(ball.transform.position.x == newBall.transform.position.x)
				{
					
					if(ball.transform.position.z < newBall.transform.position.z)
					{
						ball.transform.position += Vector3.back;
						CheckForLocked(ball);
						ball.GetComponent<Ball>().timesMoved++;
						ball.GetComponent<Ball>().lastMovement = LastMovement.Moved;
					}
				}
			}
			
			CheckForLocked(newBall);
			hints.Add(new Move(newBall.transform.position, direction));
		}
		
		return true;
	}
	
	
	private void CheckAllBallsForLocked()
	{
		for(int i = 0; i < balls.Count; i++)
		{
			CheckForLocked(balls[i] as GameObject);
		}
	}
	
	/// <summary>
	/// Recomputes locked from scratch. A vertical ball is locked in column 1 or the last column, or
	/// in row 1 or the last row when a cell beside it in x is taken; horizontal is the mirror. Any
	/// other lastDirection leaves it unlocked. Example: a vertical ball at (5, 1) with a ball at
	/// (6, 1) is locked.
	/// </summary>
	private void CheckForLocked(GameObject ball)
	{
		ball.GetComponent<Ball>().locked = false;

		if(ball.GetComponent<Ball>().lastDirection == LastDirection.Vertical)
		{
			if(ball.transform.position.x == 1 || ball.transform.position.x == horizontalTiles || ((ball.transform.position.z == 1 || ball.transform.position.z == verticalTiles) && (!IsPositionFree(ball.transform.position.x - 1, ball.transform.position.z) || !IsPositionFree(ball.transform.position.x + 1, ball.transform.position.z))))
			{
				ball.GetComponent<Ball>().locked = true;
			}
		}
		else if(ball.GetComponent<Ball>().lastDirection == LastDirection.Horizontal)
		{
			if(ball.transform.position.z == 1 || ball.transform.position.z == verticalTiles || ((ball.transform.position.x == 1 || ball.transform.position.x == horizontalTiles) && (!IsPositionFree(ball.transform.position.x, ball.transform.position.z - 1) || !IsPositionFree(ball.transform.position.x, ball.transform.position.z + 1) )) )
			{
				ball.GetComponent<Ball>().locked = true;
			}
		}
	}
	
	/// <summary>
	/// Off-board cells count as taken. Occupancy is an exact Vector3 match at y 1, so it finds only
	/// balls at whole-number x and z with y exactly 1.
	/// </summary>
	private bool IsPositionFree(float xPosition, float zPosition)
	{
		if(xPosition < 1 || xPosition > horizontalTiles || zPosition < 1 || zPosition > verticalTiles)
		{
			return false;
		}
		
		for(int j = 0; j < balls.Count; j++)
		{
			if((balls[j] as GameObject).transform.position == new Vector3(xPosition, 1, zPosition))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Snapshot for undo: each Ball stores its own current position.
	/// </summary>
	public void StoreBallPositions()
	{
		for(int j = 0; j < balls.Count; j++)
		{
			(balls[j] as GameObject).GetComponent<Ball>().SetCurrentPosition();
		}
	}
	
	/// <summary>
	/// One undo step sends every ball back to its stored position and drops the newest moves entry;
	/// with moves empty nothing happens.
	/// </summary>
	public void GetLastBallPositions()
	{
		if(moves.Count > 0)
		{
			for(int j = 0; j < balls.Count; j++)
			{
				(balls[j] as GameObject).GetComponent<Ball>().GoToLastPosition();
			}
			isABallMoving = false;
			moves.RemoveAt(moves.Count - 1);
		}
	}
	
	/// <summary>
	/// Calls beyond the number of recorded moves do nothing, so undoing 3 with one recorded move
	/// restores only once.
	/// </summary>
	public void UndoMoves(int movesToUndo)
	{
		for(int i = 0; i < movesToUndo; i++)
		{
			GetLastBallPositions();
		}
	}
	
	/// <summary>
	/// True when some position in min..max-1 passes PlaceNextBall's rejection loops: not lastBall's,
	/// not the first ball's while there are fewer than 5 balls, and not on the far side when lastBall
	/// is near one edge.
	/// </summary>
	private bool AnyPositionPasses(int min, int max, float lastPosition, int firstPosition, int tiles)
	{
		for(int i = min; i < max; i++)
		{
			// Example with 10 tiles, lastPosition 9 and range 1..2 (max 3): both values are under
			// 3 while lastPosition exceeds 8, so this returns false.
			if(i != lastPosition && !(balls.Count < 5 && i == firstPosition) && !(lastPosition > tiles - 2 && i < 3) && !(lastPosition < 3 && i > tiles - 2))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Resets the first-ball coordinates along with both lists, and destroys the old attempt's
	/// balls, so the new attempt starts with no constraints from the old one. Start calls this at
	/// most once.
	/// </summary>
	private void RedoBallPlacement()
	{
		firstXPosition = -1;
		firstZPosition = -1;
		foreach(GameObject ball in balls)
		{
			Destroy(ball);
		}
		balls.Clear();
		hints.Clear();
		SetUpBalls(currentLevel.totalBalls);
	}
	
	/// <summary>
	/// Checks run in priority order: a cleared board first, then the arcade timeout, then exhausted
	/// moves; if none applies nothing happens. A cleared board goes to NextPuzzle while more than
	/// one puzzle remains, and on the last puzzle the level is won.
	/// </summary>
	public void GameOver()
	{
		if(ballsLeft <= 1)
		{
			Debug.Log("Game Over: No more balls");
			if(puzzlesLeft <= 1)
			{
				Debug.Log("Game Over: Level Complete");
				paused = true;
				
				if(currentLevel.gameMode == GameMode.Arcade)
				{
					MessageBox.instance.LevelWonArcade();
				}
				else
				{
					MessageBox.instance.LevelWonPopUp();
					// record score
					currentLevel.SetLevelStats();
					// increment levels reached
					if(GlobalVars.instance.levelReached <= Board.instance.levelNumber)
					{
						GlobalVars.instance.levelReached++;
						// Stores levelNumber + 1, which equals the incremented value when
						// levelReached was equal to levelNumber.
						PlayerPrefs.SetInt("levelReached" , Board.instance.levelNumber + 1);
						
						// Analytics beat level
						EventTracker.instance.TrackEvent("Completed Level", Board.instance.levelNumber);
					}
				}
				
			}
			else
			{
				Debug.Log("Game Over: Puzzle Complete");
				StartCoroutine(NextPuzzle());		
			}
			
		}
		else if(currentLevel.gameMode == GameMode.Arcade && timeLeft <= 0)
		{
			Debug.Log("Game Over: Out of Time");
			paused = true;
			MessageBox.instance.ShowGameOverOutOfTime();
		}
		else if(Controller.instance.movesLeft <= 0)
		{
			paused = true;
			MessageBox.instance.ShowGameOverOutOfMoves();
			
			// analytics failure
			if(GlobalVars.instance.levelReached <= Board.instance.levelNumber)
			{	
				EventTracker.instance.TrackEvent("Out of Moves", Board.instance.levelNumber);
			}
		}
		
	}
		
	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so paused is set before the next
	/// Update and GameOver cannot start a second copy. Shows a random compliment, then after 1.5 s
	/// hands over to Game.NextPuzzle.
	/// </summary>
	private IEnumerator NextPuzzle()
	{
		paused = true;
		instance.InstantiateComment(compliments[Random.Range(0, compliments.Count)] as string);
		yield return new WaitForSeconds(1.5f);
		Game.NextPuzzle();
	}
	
	/// <summary>
	/// Returns a new shuffled list and leaves the input unchanged. Each element is inserted at a
	/// random index from 0 to the current count, so 3 items give 1 × 2 × 3 = 6 equally likely
	/// insert sequences, one per ordering.
	/// </summary>
	private ArrayList RandomizeArrayList(ArrayList array)
	{
		ArrayList newArray = new ArrayList();
		for(int i = 0; i < array.Count; i++)
		{
			int randValue = Random.Range(0, newArray.Count + 1);
			newArray.Insert(randValue, array[i]);
		}
		return newArray;
	}
	
	public void AddArcadeTime()
	{
		// Adds 20 s, capped at 150: 140 s left becomes 150, and 100 becomes 120.
		timeLeft = Mathf.Clamp(timeLeft + GetArcadeExtraTime(), 0, 150);
	}
	
	public float GetArcadeExtraTime()
	{
		return 20;
	}
	
	public void InstantiateComment(string text)
	{
		// Spawns at the board's middle, (5.5, 5.5) on a 10 × 10 board, and is kept across scene
		// loads.
		GameObject commentText = Instantiate(commentTextObject, new Vector3((horizontalTiles + 1) / 2.0f, 1, (verticalTiles + 1) /2.0f), commentTextObject.transform.rotation) as GameObject;
		commentText.GetComponent<TextMesh>().text = text;
		DontDestroyOnLoad(commentText);
	}

}
