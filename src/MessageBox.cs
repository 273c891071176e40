using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageBox : MonoBehaviour {
	
	/// <summary>
	/// Awake assigns this, so the last MessageBox to wake is the one other scripts reach.
	/// </summary>
	public static MessageBox 	instance;								// Reference to this class
	
	private string				textMessage;							// Text to display on message
	private string				textMessage2;							// Other Text to display on message
	private string				textMessage3;							// Second Other Text to display on message
	private string				textMessage4;							// Third Other Text to display on message
	private string				textMessageValues;						// Text for values to display on message
	private string				textTitle;								// Title to display on message
	private string				offerTextGame;							// Offer to display on message
	private string				price099;								// Offer to display on message
	private string				price199;								// Offer to display on message
	private string				price299;								// Offer to display on message
	private string				getOneMove;								// Move to display on message
	private string				getThreeMoves;							// Moves to display on message
	private string				GetFiveMoves;							// Moves to display on message
	private string				GetTenMoves;							// Moves to display on message
	private string				facebookTitle;							// Facebook title to display
	private string				facebookText;							// Facebook text to display
	private string				secAbbrText;							// Abbreviation of seconds
	
	private ArrayList			buttonTexts = new ArrayList();			// Strings for buttons to display
	private ArrayList			instructionTextSteps = new ArrayList();	// Tutorial instructions to display
	private ArrayList			instructionTextMoves = new ArrayList();	// Tutorial instructions to display
	[HideInInspector]
	public	int					instructionStep;						// Current step of the tutorial instructions
	[HideInInspector]
	public bool					tutorialUndo = false;					// Flag if the undo button should be shown in the tutorial
	public GameObject			tutorialFinger;							// Finger animation object shown in the tutorial

	private float				textMessageWidth;						// Width of the text message
	private float				textMessageHeight;						// Height of the text message
	private float				textMessageValuesWidth;					// Width of the text message with the variables
	private float				textMessageValuesHeight;				// Height of the text message with the variables
	private float				textTitleWidth;							// Width of the title text
	private float				textTitleHeight;						// Height of the title text
	private float				yearWidth;								// Width of the years on the map
	private float				buttonWidth;							// Width of the button
	private float				buttonHeight;							// Height of the button
	
	private string				hintText;								// Hint explaining text

	private bool				showMessage = false;					// Flag if message should be shown
	private float				guiAlpha = 1.0f;						// Alpha of the gui object
	private float				alphaTo;								// Alpha to fade to
	public float				fadeSpeed = 5.0f;						// Speed of Fading the message out
	public float				displayTime = 5.0f;						// Time to show the message
	
	public Texture2D			starLocked;								// Grayscale star image
	public Texture2D			starUnlocked;							// Colored star image
	private float				starTextureSize = 50.0f;				// Size of the star on screen
	public Texture2D			backgroundPinkTexture;					// Background pink texture

	public GUIStyle 			errorMessageStyle;						// GUI Style for error messages
	public GUIStyle 			freegamesOfferGui;						// GUI Style for freegames offer
	public GUIStyle 			messageStyle;							// GUI Style for messages
	public GUIStyle 			levelPopUpStyle;						// GUI Style for level pop up messages
	public GUIStyle 			instructionStyle;						// GUI Style for tutorial instructions
	public GUIStyle 			instructionBgStyle;						// GUI Style for tutorial instructions background
	public GUIStyle 			titleStyle;								// GUI Style for the titles
	public GUIStyle 			facebookTitleStyle;						// GUI Style for the Facebook title
	public GUIStyle 			buttonStyle;							// GUI Style for the button that closes the message box
	public GUIStyle 			closeButtonStyle;						// GUI Style for the button that close store
	public GUIStyle 			hintStyle;								// GUI Style for the hints bg
	public GUIStyle 			hintTextStyle;							// GUI Style for the hints text
	public GUIStyle 			selectButtonStyle;						// GUI Style for the year buttonss
	public GUIStyle 			dropDownStyle;							// GUI Style for the language dropdown box
	public GUIStyle 			buyMovesStyle;							// GUI Style for the game over message box
	public GUIStyle 			restartGui;								// GUI Style for the game over message box
	public GUIStyle 			homeGui;								// GUI Style for the game over message box
	public GUIStyle 			facebookButtonStyle;					// GUI Style for the facebook login button
	public GUIStyle 			blankStyle;								// GUI Style for the blank button
	public GUIStyle 			buttonStylePangyGui;							// GUI Style for an other game button in the exit game pop up
	public GUIStyle 			buttonStyleDub;							// GUI Style for an other game button in the exit game pop up
	public GUIStyle 			buttonStyleTrafficGui;						// GUI Style for an other game button in the exit game pop up
	public GUIStyle 			buttonStyleimpossible;							// GUI Style for an other game button in the exit game pop up
	public Texture2D			hintBubble;								// Texture for the hint bubble
	public Texture2D			hintArrow;								// Texture for the hint arrow
	public Texture2D			backgroundFadeTexture;					// Fading texture for the background
	public Texture2D			pauseMenuBackgroundGui;					// Bg of the pause menu
	private Texture2D			activeHintBubble;						// Active hint bubble (is rotated if hint pos is to the left)
	private Direction			hintDirection;							// Direction of the current hint
	private Vector3				hintPosition = Vector3.zero;			// Position of the hint
	private Vector3				hintArrowPosition = Vector3.zero;		// Position of the current hint arrow
	private float				hintWidth = 150.0f;						// Width of the hint text
	private float				hintHeight = 50.0f;						// Height of the hint text
	private float				hintArrowWidth = 70.0f;					// Width of the hint arrow
	private float				hintArrowHeight = 50.0f;				// Height of the hint arrow
	private float				hintArrowOffset;						// Offset for the flickering arrow
	private float				hintArrowOffsetTarget;					// Target offset for the flickering arrow
	private bool				showHint = false;						// Flag if hint should be shown
	private bool				isHintFadingIn = true;					// Flag if the hint is fading in or out
	private float				hintAlpha = 0;							// Alpha of the hint
	private float				hintFadeTimer = 0;						// Timer for fading the hint in or out
	private Vector2				hintBubbleScale = Vector2.one;			// Scale of the hint bubble
	private Vector3				hintBubblePosition = Vector3.zero;		// Position of the hint bubble
	
	private float				leftGroup_left;							// For animating the left edge of the GUI
	private float				currentTime;							// For animating the time
	
	private bool				showTutorialLevelPopUp = false;			// Flag if the level start pop up should be displayed
	public	bool				showLevelStartedPopUp = false;			// Flag if the level start pop up should be displayed
	private bool				showLevelWonPopUp = false;				// Flag if the level won pop up should be displayed
	private bool				showLevelWonArcade = false;				// Flag if the level won arcade pop up should be displayed
	private bool				showGameOverOutOfTime = false;			// Flag if the game over out of time pop up should be displayed
	public	bool				showGameOverOutOfMoves = false;			// Flag if the game over out of moves pop up should be displayed
	private bool				showExitGamePopUp = false;				// Flag if the exit game pop up should be displayed
	private bool				showTrialPeriodEnded = false;			// Flag if the trial period ended pop up should be displayed
	private bool				showTutorialInstructions = false;		// Flag if the tutorial instructions pop up should be displayed
	
	private Level				levelToShow;							// The level object of the level to show on the start pop up
	private int					levelNumber = 0;						// The number of the level to show on the start pop up
	private float				inGameGUISize;							// The size of the level pop up window
	private float				topGUIPosition = 0;						// The position of the top GUI
	private float				instructionGUISize;						// The size of the instruction window
	private float				insctructionTopGUIPosition = 0;			// The position of the top of the instruction GUI
	
	private int					textLineHeight = 25;					// Height of a line of text
	private float				textIndentation = 25;					// Indentations of the text
	private float				closeButtonSize = 80;					// Size of the close button of the choose item store
	
	private List<FacebookUser>	topFiveScores;							// The five top scores of friends for this level
	private Rect				titleRect;								// Rect of the title text
	private float				topScoreHeight;							// Height of the top scores gui

	private Rect				scrollArea = new Rect(0.0f,0.0f,0.0f,0.0f);	// Area the top score can be scrolled in
	private float				scrollSpeed = 0.5f;						// Speed to score can be scrolled with
	private float				scrollPositionX;						// Scroll position in x direction
	private float				scrollVelocity;							// Velocity of scrolling
	private float				scrollFadeSpeed = 15.0f;				// Speed the scroll is fading out

	private float				tutorialCoverTop = 0f;					// Offset of the tutorial cover pane from top
	private float				tutorialCoverBottom = 0f;				// Offset of the tutorial cover pane from bottom
	private float				tutorialCoverFadeTimer = 0f;			// Timer for the tutorial cover pane fading
	void Awake ()
	{
		instance = this;													// Set reference to this class		
	}

	void OnEnable ()
	{																	
		// Each enable starts the slide again from the right edge.
		leftGroup_left = Screen.width;										// Set left edge of the level pop up correctly
		currentTime = 0;													// And the time of it
	}
	void Start ()
	{	
		// The font sizes are scaled once to the screen width, so the text keeps its share of the
		// screen.
		messageStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(messageStyle.fontSize);
		buttonStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(buttonStyle.fontSize);
		hintStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(hintStyle.fontSize);
		errorMessageStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(errorMessageStyle.fontSize);
		levelPopUpStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(levelPopUpStyle.fontSize);
		instructionStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(instructionStyle.fontSize);
		instructionBgStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(instructionBgStyle.fontSize);
		titleStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(titleStyle.fontSize);
		facebookTitleStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(facebookTitleStyle.fontSize);
		closeButtonStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(closeButtonStyle.fontSize);
		hintTextStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(hintTextStyle.fontSize);
	
		selectButtonStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(selectButtonStyle.fontSize);
		dropDownStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(dropDownStyle.fontSize);
		buyMovesStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(buyMovesStyle.fontSize);
		restartGui.fontSize = Helper.FontSizeBasedOnScreenWidth(restartGui.fontSize);
		homeGui.fontSize = Helper.FontSizeBasedOnScreenWidth(homeGui.fontSize);
		facebookButtonStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(facebookButtonStyle.fontSize);
		blankStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(blankStyle.fontSize);
		freegamesOfferGui.fontSize = Helper.FontSizeBasedOnScreenWidth(freegamesOfferGui.fontSize);
	
		facebookTitle = TextManager.GetText("bestTimes");
		facebookText = TextManager.GetText("seeFriendsStatusText");
		secAbbrText = TextManager.GetText("sec");
		offerTextGame = TextManager.GetText("offerTextGame");

		price099 = TextManager.GetText("price099");
		price199 = TextManager.GetText("price199");
		price299 = TextManager.GetText("price299");
		
		// Set GUI Size.
		if(Application.loadedLevelName != "GameScene")
			SetGUISize();
	}
	void Update () 
	{	
		if(leftGroup_left>0)
		{
			currentTime += Time.deltaTime*2;
			// currentTime grows at 2 per second, so the slide from the right edge to 0 takes 0.5
			// s. Lerp clamps t, so leftGroup_left reaches exactly 0 and the block stops.
			leftGroup_left = Mathf.Lerp(Screen.width,0,currentTime);		// Slide level pop up in
		}
		if(showMessage)														// Animate the message
		{
		  	guiAlpha = Mathf.MoveTowards(guiAlpha,alphaTo,Time.deltaTime*fadeSpeed);
			// An exact comparison with 0 is reliable here because MoveTowards lands exactly on its
			// target.
			if(guiAlpha == 0)						//For closing on click
				showMessage = false;
			for(int i=0; i<Input.touchCount; i++)	//For closing on click
				if (Input.GetTouch(i).phase == TouchPhase.Began)
						showMessage = false;

		}
		
		
		if(showLevelStartedPopUp && topFiveScores!=null && topFiveScores.Count >0)		
		{
			// Momentum only applies while there is not exactly one touch. A single finger drags
			// directly.
			if(Input.touchCount != 1 && scrollVelocity!=0.0f) 				// Fade out the scroll when not scrolling
			{
				scrollPositionX += scrollVelocity;
				if(scrollVelocity <0)
				{
					// The velocity decays toward zero at scrollFadeSpeed per second and is clamped
					// so it never overshoots past zero.
					scrollVelocity += Time.deltaTime*scrollFadeSpeed;
					if(scrollVelocity >0)
						scrollVelocity = 0.0f;
				}
				else
				{
					scrollVelocity -= Time.deltaTime*scrollFadeSpeed;
					if(scrollVelocity <0)
						scrollVelocity = 0.0f;
				}
			}
			
		
			for(int i = 0; i<Input.touchCount; i++)							// Move the top score panel with the touch
			{
				// Touch y is measured from the bottom, so it is flipped to match the GUI-space
				// scrollArea.
				Vector2 touchPos = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
				if(Input.GetTouch(i).phase == TouchPhase.Moved && scrollArea.Contains(touchPos))
				{
					scrollVelocity = Input.GetTouch(i).deltaPosition.x*scrollSpeed;
					scrollPositionX += Input.GetTouch(i).deltaPosition.x;
				}
			}
			// The lower clamp bound is 0 when all entries fit in the visible 80% width, so nothing
			// scrolls. Otherwise it is minus the overflow. Example: inGameGUISize 800 and 5 scores
			// give entries 222.2 wide, 1111 in total, against 640 visible, so the bound is -471.
			// With 2 scores the total is 444, which is under 640, so the bound is 0.
			scrollPositionX = Mathf.Clamp(scrollPositionX,inGameGUISize*0.8f>topFiveScores.Count*(inGameGUISize/3.6f)?0:-(topFiveScores.Count*(inGameGUISize/3.6f))+inGameGUISize*0.8f,0.0f); // And clamp the panel in place
		}	
		
		if(showHint || (Board.instance && Controller.instance.tutorialState == (int)TutorialState.ShowSolution))		// Animate the hint
		{
			// The arrow bobs between 0 and a tenth of its width, moving at 15 px per second. It
			// turns around each time it reaches its target.
			if(hintArrowOffset == hintArrowOffsetTarget)
			{
				if(hintArrowOffset == 0)
					hintArrowOffsetTarget = hintArrowWidth/10;
				else
					hintArrowOffsetTarget = 0;
			}
			
			hintArrowOffset = Mathf.MoveTowards(hintArrowOffset,hintArrowOffsetTarget,Time.deltaTime*15);
			if(isHintFadingIn && hintAlpha < 0.9f)
			{
				hintFadeTimer += Time.deltaTime*2;
				hintAlpha = Mathf.Lerp(0,0.9f,hintFadeTimer);
				// Lerp clamps its t to 1 and then returns exactly 0.9f, so this fires once. After
				// that the hintAlpha < 0.9f check keeps it from starting the coroutine again.
				if(hintAlpha == 0.9f)
					StartCoroutine(FadeHintOut());
			}
			else if(!isHintFadingIn && hintAlpha > 0)
			{
				hintFadeTimer += Time.deltaTime*2;
				hintAlpha = Mathf.Lerp(0.9f,0,hintFadeTimer);
			}
		}
		
		if(Board.instance && Controller.instance.tutorialState==(int)TutorialState.PowerUpsExplanation)		// Animate the first tutorial arrows
		{
			if(hintArrowOffset == hintArrowOffsetTarget)
			{
				if(hintArrowOffset == 0)
					hintArrowOffsetTarget = hintArrowWidth/10;
				else
					hintArrowOffsetTarget = 0;
			}
			
			hintArrowOffset = Mathf.MoveTowards(hintArrowOffset,hintArrowOffsetTarget,Time.deltaTime*15);
		}
		
		if(Board.instance && Controller.instance.tutorialState>0 && Controller.instance.tutorialState<4)
		{
			if(Controller.instance.tutorialState==(int)TutorialState.ExplainGrid && tutorialCoverFadeTimer < 1f) // Fade the tutorial cover pane in
			{
				tutorialCoverFadeTimer += Time.deltaTime*1.5f;
				// The top cover slides from the instruction panel top to the bottom of the top GUI
				// bar.
				tutorialCoverTop = Mathf.Lerp(insctructionTopGUIPosition, InGameGUI.instance.topGUIArea.height, tutorialCoverFadeTimer);
			}
			else if(Controller.instance.tutorialState==(int)TutorialState.PowerUpsExplanation && tutorialCoverFadeTimer < 1f) // Fade the tutorial cover pane in
			{
				if(instructionStep==0)
				{
				    tutorialCoverFadeTimer += Time.deltaTime*2.5f;
				    // At step 0 the bottom cover slides from under the panel down off the screen.
				    tutorialCoverBottom = Mathf.Lerp(insctructionTopGUIPosition+instructionGUISize,Screen.height, tutorialCoverFadeTimer);
				}
				else if(instructionStep==1)
				{
				    tutorialCoverFadeTimer += Time.deltaTime*2.5f;
				    // At step 1 the top cover slides up to the screen top.
				    tutorialCoverTop = Mathf.Lerp(InGameGUI.instance.topGUIArea.height, 0, tutorialCoverFadeTimer);
				}
			}
			
		}
		
	}
	
	public void SetGUISize() // Calculate and set the GUI Size
	{
		textIndentation = Screen.width/10;
		
		// Inside GameScene this reads InGameGUI.instance, which must already exist. Start skips
		// this call there, so the game scene has to call SetGUISize itself.
		topGUIPosition = Application.loadedLevelName != "GameScene"? Screen.height/20f : InGameGUI.instance.topGUIArea.LowerLeft.y;

		// The pop-up width is the screen minus a tenth on each side. Example: 1000 gives 800, with
		// 160 stars and a 166 close button.
		inGameGUISize = Screen.width-textIndentation*2;
		starTextureSize = inGameGUISize/5;
		closeButtonSize = Screen.width/6;
	
		// The scroll area is the middle 80% of the pop-up width and the lower half of the space
		// left below it. Example: a 1000 x 1600 screen outside GameScene gives indent 100, size
		// 800 and top 80, so the rect is (180, 1230, 640, 240).
		scrollArea = new Rect(textIndentation+inGameGUISize*0.1f,topGUIPosition+inGameGUISize*1.2f+(Screen.height-(topGUIPosition+inGameGUISize*1.2f)-topGUIPosition)/2f-textIndentation/2,inGameGUISize*0.8f,(Screen.height-(topGUIPosition+inGameGUISize*1.2f)-topGUIPosition)/2f);
	}

	public void ShowRollOffBoardError()					// Show a message that player trys to roll off the board
	{
		textMessage = TextManager.GetText("rollOffBoardError");
		textMessageWidth = messageStyle.CalcSize(new GUIContent(textMessage)).x + textIndentation;
		textMessageHeight = messageStyle.CalcSize(new GUIContent(textMessage)).y + textIndentation;
		guiFadeIn();														// Fade it in
	}
	public void ShowBallsTooCloseError()				// Show a message that player trys to move two balls into each tehr
	{
		textMessage = TextManager.GetText("ballsTooCloseError");
		textMessageWidth = messageStyle.CalcSize(new GUIContent(textMessage)).x + textIndentation;
		textMessageHeight = messageStyle.CalcSize(new GUIContent(textMessage)).y + textIndentation;
		guiFadeIn();														// Fade it in
	}
	public void ShowHintText(Move hint)						// Show and calculate the positions of the hint
	{
		hintDirection = hint.direction;
		// For Left and Right hints the text anchor sits two cells out instead of one.
		hintPosition = Camera.main.WorldToScreenPoint(hint.position + Helper.HintToDirection(hint)*((hint.direction==Direction.Left || hint.direction==Direction.Right)?2:1));
		hintText = TextManager.GetText("hintText") +" "+ TextManager.GetText(hintDirection.ToString());
		hintWidth = hintStyle.CalcSize(new GUIContent(hintText)).x + textIndentation; 
		hintHeight = hintStyle.CalcSize(new GUIContent(hintText)).y*2;
		// This is one world unit along x measured in screen pixels, so the arrow is one board cell
		// wide at any resolution.
		hintArrowWidth = Camera.main.WorldToScreenPoint (new Vector3(2.0f,1.0f,1.0f)).x-Camera.main.WorldToScreenPoint (new Vector3(1.0f,1.0f,1.0f)).x; // These are done here as it needs reference to global variables (so it can't be !showmessage cause those might not have been activated yet
		// The ratio is the default 70 x 50 arrow size, so the height follows the width. Example:
		// 70 gives 50.
		hintArrowHeight = hintArrowWidth*0.71428573f;

		hintArrowPosition = Camera.main.WorldToScreenPoint (hint.position-Helper.HintToDirection(hint)/2f);
		
		float imageOffset = 0.38f;
		float imageHeightOffset = 0.2f;
		hintStyle.normal.background = hintBubble;
		
		// The board is split into quadrants at 4 on x and z. The bubble is mirrored through the
		// scale sign and moved by its own width or height so it opens toward the board centre.
		if(hint.position.x <= 4 && hint.position.z <= 4)
		{
			hintBubbleScale = new Vector2(-1,-1);
			hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position-new Vector3(imageOffset,0,-imageHeightOffset));
			// WorldToScreenPoint counts y up from the bottom, while GUI counts y down from the
			// top, so y is flipped.
			hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
			hintBubblePosition -= new Vector3(0,hintHeight,0);
		}
		else if(hint.position.x > 4 && hint.position.z <= 4)
		{
			hintBubbleScale = new Vector2(1,-1);
			hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position+new Vector3(imageOffset,0,imageHeightOffset));
			hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
			hintBubblePosition -= new Vector3(hintWidth,hintHeight,0);
		}
		else if(hint.position.x <= 4 && hint.position.z > 4)
		{
			hintBubbleScale = new Vector2(-1,1);
			hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position-new Vector3(imageOffset,0,imageHeightOffset));
			hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
		}
		else
		{
			hintBubbleScale = Vector2.one;
			hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position+new Vector3(imageOffset,0,-imageHeightOffset));
			hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
			hintBubblePosition -= new Vector3(hintWidth,0,0);
		}
		
		isHintFadingIn = true;
		showHint = true;
		
	}
	public void HideHintText()								// Hide the hint message
	{
		showHint = false;
	}
	IEnumerator FadeHintOut()								// Wait to start fading the hit out
	{
		// The timer is reset so the fade-out Lerp in Update starts from 0.9 instead of jumping to
		// its end.
		hintFadeTimer = 0;
		yield return new WaitForSeconds(1.5f);				
		isHintFadingIn = false;
	}
	private void guiFadeIn()								// Reset variables for fading messages
	{
		showMessage = true;
		guiAlpha = 0;
		alphaTo = 1;
		StartCoroutine(guiFadeOut());
	}
	IEnumerator guiFadeOut()								// Fade message out
	{
		yield return new WaitForSeconds(displayTime);
		guiAlpha = 1;
		alphaTo = 0;
	}
	IEnumerator arcadeLevelWonFade()						// After time interval of showing the message, continue to next level
	{
		yield return new WaitForSeconds(displayTime);
		showLevelWonArcade = false;
		// The arcade time is added before the next level loads so it carries over.
		Board.instance.AddArcadeTime();
		Game.NextLevel();
	}
	
	public void TutorialLevelPopUp()						// Set variable sfor the level start pop up in the tutorial
	{
		ResetText();
		textTitle = TextManager.GetText("instructions");
		SetTitleSize();
		textMessage += TextManager.GetText("tutorialPopup");
		SetMessageSize(textMessage);
		
		buttonTexts.Add(TextManager.GetText("beginLevel"));
		SetButtonSize();
		showTutorialLevelPopUp = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	public void LevelStartedPopUp(Level levelToStart, int levelNumber) // Set variable sfor the level start pop up
	{
		MapScript.instance.PauseMap();
		// The map script is disabled so map input does not act under the pop-up. Every close path
		// turns it back on.
		MapScript.instance.enabled = false;
		levelToShow = levelToStart;
		this.levelNumber = levelNumber;							// The number of the level to show
		
		ResetText();											// Reset the text
		textTitle = TextManager.GetText("level")+" "+levelNumber;
		SetTitleSize();
																// Add the needed text
		textMessage += TextManager.GetText("numOfMoves")+"\n"; textMessageValues += " "+levelToShow.totalMoves+"\n";
		if(levelToShow.gameMode == GameMode.Challenge)
		{
			textMessage += TextManager.GetText("timeToBeat")+"\n"; textMessageValues += " "+levelToShow.timeToComplete+" "+TextManager.GetText("seconds")+"\n";
			textMessage += TextManager.GetText("bestTime"); textMessageValues += " "+levelToShow.bestTime.ToString("0.00")+" "+TextManager.GetText("seconds");
		}
		SetMessageSize(textMessage);
		SetMessageValuesSize(textMessageValues);
		
		buttonTexts.Add(TextManager.GetText("beginLevel"));
		SetButtonSize();
		// This is the space left below the pop-up, capped at two thirds of the pop-up width so the
		// score panel stays compact on tall screens.
		topScoreHeight = Screen.height-(topGUIPosition+inGameGUISize+buttonHeight*0.1f);
		if(topScoreHeight > inGameGUISize*(2/3f))
			topScoreHeight = inGameGUISize*(2/3f);
		
		showLevelStartedPopUp = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
		if(FacebookDriver.instance.user!=null)
			ShowFacebookGUI();
		
	}
	public void LevelWonPopUp()								// Set variable sfor the level won pop up
	{
		ResetText();
		textTitle = TextManager.GetText("levelCompleted");
		SetTitleSize();
		if(Board.instance.currentLevel.gameMode == GameMode.Challenge)	// if level has been won, set the time text gui
		{
			textMessage += TextManager.GetText("timeTaken"); textMessageValues += " "+Board.instance.timeSpent.ToString("0.00")+" "+TextManager.GetText("seconds");
			// The previous best time is listed only when one exists, since 0 means the level has
			// no record.
			if(Board.instance.currentLevel.bestTime>0)
			{
				textMessage += "\n"+TextManager.GetText("previousBestTime"); textMessageValues += "\n "+Board.instance.currentLevel.bestTime.ToString("0.00")+" "+TextManager.GetText("seconds");
			}
		}
		SetMessageSize(textMessage);
		SetMessageValuesSize(textMessageValues);
		// Without a Facebook user the button only continues. With one, it shares the result first.
		if(FacebookDriver.instance.user==null)
			buttonTexts.Add(TextManager.GetText("continue"));
		else
			buttonTexts.Add(TextManager.GetText("share"));
		SetButtonSize();
		showLevelWonPopUp = true;
		showHint = false;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
		Sounds.instance.PlayWinLevelSound();
	}
	public void LevelWonArcade()							// Set variable sfor the level won arcade pop up
	{
		ResetText();
		
		showLevelWonArcade = true;
		showHint = false;
		StartCoroutine(arcadeLevelWonFade());
		Sounds.instance.PlayWinLevelSound();
	}
	public void ShowGameOverOutOfTime()						// Set variable sfor the out of time pop up
	{
		ResetText();
		textMessage = TextManager.GetText("outOfTimeText");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("retry"));
		buttonTexts.Add(TextManager.GetText("menu"));

		SetButtonSize();
		showGameOverOutOfTime = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
		Sounds.instance.PlayLoseLevelSound();;
	}
	public void ShowGameOverOutOfMoves()					// Set variable sfor the out of moves pop up
	{
		// This guards against repeated calls. Otherwise the texts would be rebuilt and the slide
		// and lose sounds replayed while the dialog is open.
		if(showGameOverOutOfMoves)
			return;
		ResetText();
		textTitle = TextManager.GetText("outOfMovesTitle");
		SetTitleSize();
		textMessage = TextManager.GetText("outOfMovesText");
		textMessage2 = TextManager.GetText("getThreeMoves");
		textMessage3 = TextManager.GetText("getFiveMoves");
		textMessage4 = TextManager.GetText("getTenMoves");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("retry"));
		buttonTexts.Add(TextManager.GetText("menu"));

		SetButtonSize();
		showGameOverOutOfMoves = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
		Sounds.instance.PlayLoseLevelSound();;
	}
	public void ShowOutOfLives()							// Set variable sfor the out of lives pop up
	{
		ResetText();
		textMessage = TextManager.GetText("outOfLivesMessage");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("getMoreLives"));

		SetButtonSize();
		// The sizes are computed here first, because MessageBoxFront draws from these copied
		// values, not from this object.
		MessageBoxFront.instance.SetVariables(textMessage, textTitle, buttonTexts, textMessageWidth, textMessageHeight, textTitleWidth, textTitleHeight,textLineHeight, buttonWidth, buttonHeight, textIndentation, topGUIPosition, inGameGUISize, levelPopUpStyle, titleStyle, messageStyle, buttonStyle, backgroundFadeTexture, pauseMenuBackgroundGui);
		MessageBoxFront.instance.showOutOfLivesPopUp = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	public void ShowExitGamePopUp()							// Set variable sfor the exit game pop up
	{																			
		MapScript.instance.PauseMap();												
		MapScript.instance.enabled = false;
		ResetText();
		textTitle = TextManager.GetText("exitGame");
		SetTitleSize();
		textMessage = TextManager.GetText("askForQuit");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("no"));
		buttonTexts.Add(TextManager.GetText("yes"));

		SetButtonSize();
		// The level start pop-up is hidden so the two dialogs never draw together.
		showLevelStartedPopUp = false;
		showExitGamePopUp = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	public void ShowConfirmExitLevel()						// Set variable sfor the exit level pop up
	{
		ResetText();
		textTitle = TextManager.GetText("exitLevel");
		SetTitleSize();
		if(Board.instance.currentLevel.gameMode == GameMode.Tutorial)
			textMessage = TextManager.GetText("askForQuitTutorial");
		else
			textMessage = TextManager.GetText("askForQuitLevel");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("no"));
		buttonTexts.Add(TextManager.GetText("yes"));

		SetButtonSize();
		// The pause menu buttons are disabled so they cannot be pressed through the confirm
		// dialog. CloseAllPopUps and CloseClosablePopUps turn them back on.
		MessageBoxFront.instance.SetVariables(textMessage, textTitle, buttonTexts, textMessageWidth, textMessageHeight, textTitleWidth, textTitleHeight,textLineHeight, buttonWidth, buttonHeight, textIndentation, topGUIPosition, inGameGUISize, levelPopUpStyle, titleStyle, messageStyle, buttonStyle, backgroundFadeTexture, pauseMenuBackgroundGui);
		PauseMenuScript.instance.buttonsActive = false;
		MessageBoxFront.instance.showConfirmExitLevel = true;
		Sounds.instance.PlaySliderSound();
	}
	public void ShowConfirmRestart()						// Set variable sfor the restart level pop up
	{
		ResetText();
		textTitle = TextManager.GetText("restartLevel");
		SetTitleSize();
		if(Board.instance.currentLevel.gameMode == GameMode.Tutorial)
			textMessage = TextManager.GetText("askForRestartTutorial");
		else
			textMessage = TextManager.GetText("askForRestart");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("no"));
		buttonTexts.Add(TextManager.GetText("yes"));

		SetButtonSize();
		MessageBoxFront.instance.SetVariables(textMessage, textTitle, buttonTexts, textMessageWidth, textMessageHeight, textTitleWidth, textTitleHeight,textLineHeight, buttonWidth, buttonHeight, textIndentation, topGUIPosition, inGameGUISize, levelPopUpStyle, titleStyle, messageStyle, buttonStyle, backgroundFadeTexture, pauseMenuBackgroundGui);
		MessageBoxFront.instance.showConfirmRestart = true;
		PauseMenuScript.instance.buttonsActive = false;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	public void ShowTrialPeriodEnded()						// Set variable sfor the trial period ended pop up
	{
		ResetText();
		
		textTitle = TextManager.GetText("trialEndTitle");
		SetTitleSize();
		textMessage = TextManager.GetText("trialEndText");
		SetMessageSize(textMessage);
		buttonTexts.Add(TextManager.GetText("inviteFriends"));
		buttonTexts.Add(TextManager.GetText("pay"));

		SetButtonSize();
		showTrialPeriodEnded = true;
		Sounds.instance.PlaySliderSound();
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	
	public void ShowTutorialInstructions()					// Set variable sfor the tutorial instructions
	{
		ResetText();
		instructionTextSteps = TextManager.GetTextArray("tutorialSteps");
		instructionTextMoves = TextManager.GetTextArray("tutorialMoves");
		textMessage2 = TextManager.GetText("tapToContinue");
		instructionStep = 0;
		SetInstructionSize();
		// The panel sits above the world point (1, 0, 3.5). Its top is flipped to GUI y, and its
		// height runs down to the bottom GUI bar.
		insctructionTopGUIPosition = Screen.height-Camera.main.WorldToScreenPoint (new Vector3(1,0,3.5f)).y;
		instructionGUISize = Camera.main.WorldToScreenPoint (new Vector3(1,0,3.5f)).y-InGameGUI.instance.bottomGUIArea.height;
		showTutorialInstructions = true;
		tutorialUndo = false;
		leftGroup_left = Screen.width;
		currentTime = 0;
		// The covers start flush with the panel, so nothing is hidden until the fade timers run.
		tutorialCoverTop = insctructionTopGUIPosition;
		tutorialCoverBottom = insctructionTopGUIPosition+instructionGUISize;
	}
	public void NextTutorialStep(int state)														// The tutorial %tate sis switched, show next instruction
	{
		showTutorialInstructions = true;
		if(state == (int)TutorialState.MoveExplanation)
		{
			instructionStep++;
			// The step is set to -1 and the state is advanced in this same call. The next if block
			// below then sees the new state, and its increment brings the step to 0. So the next
			// stage's first instruction shows at once.
			if(instructionStep>=instructionTextSteps.Count)										// Go to next state if no instructions left
			{
				instructionStep = -1;
				state++;
				Controller.instance.SetTutorialState(state);
			}
		}
		
		if(state == (int)TutorialState.ExplainGrid)
		{
			instructionStep++;
			// Any finger left from the previous step is removed before a new one is spawned.
			GameObject previousFinger = GameObject.Find("TutorialFinger(Clone)");
			if(previousFinger)
				Destroy(previousFinger);
			
			if(instructionStep==0)
			{
				// The timer is reset so the cover animation in Update starts again for this stage.
				tutorialCoverFadeTimer = 0f;
				instructionTextSteps = TextManager.GetTextArray("tutorialAnimationSteps");
				SetInstructionSize();
				Instantiate(tutorialFinger);
			}
			else if(instructionStep==1 || instructionStep==2)
			{
				Instantiate(tutorialFinger);
			}
			else
			{
				// The -1 works the same way as above: the PowerUpsExplanation block below runs in
				// this call and increments the step to 0.
				instructionStep = -1;
				state++;
				Controller.instance.SetTutorialState(state);
			}
		}
		
		if(state == (int)TutorialState.PowerUpsExplanation)
		{
			instructionStep++;
			instructionTextSteps = TextManager.GetTextArray("tutorialExplainGUI");
			SetInstructionSize();
			hintArrowWidth = Camera.main.WorldToScreenPoint (new Vector3(2.0f,1.0f,1.0f)).x-Camera.main.WorldToScreenPoint (new Vector3(1.0f,1.0f,1.0f)).x; // These are done here as it needs reference to point in the world
			hintArrowHeight = hintArrowWidth*0.71428573f;
			if(instructionStep==0)
			{
				tutorialCoverFadeTimer = 0f;
				// The arrow is centred in the first third of the screen. Example: width 900 and
				// arrow 70 give x = 300 - 150 - 35 = 115.
				hintArrowPosition = new Vector3(Screen.width/3-(Screen.width/3)/2-hintArrowWidth/2,Screen.height*0.8f,0);
				InGameGUI.instance.StartUndoFlash();
				InGameGUI.instance.StartHintFlash();
			}
			else if(instructionStep==1)
			{
				tutorialCoverFadeTimer = 0f;
				hintArrowPosition = new Vector3(Screen.width/3-(Screen.width/3)/2-hintArrowWidth/2,Screen.height*0.2f,0);
				InGameGUI.instance.StopUndoFlash();
				InGameGUI.instance.StopHintFlash();
			}
			else
			{
				// This is 0, not -1, because the ShowSolution block below overwrites
				// instructionStep with lastMatch anyway.
				instructionStep = 0;
				state++;
				Controller.instance.SetTutorialState(state);
			}
			
		}
		// Tutorial last bit
		if(state == (int)TutorialState.ShowSolution)
		{
			int lastMatch = 0;
			for(int i=0; i< Board.instance.moves.Count; i++)
			{//As hints can be random, compare moves with hint counting from the end, until you find a mismatch. If there is also more moves than hints, wrong move has been made
				// Moves are read from the first one while hints are read from the end of the list,
				// so hint i sits at index Count-1-i. An entry in alternativeHints at the same
				// index is accepted as an equal answer. Counting stops at the first mismatch.
				if((Board.instance.moves[i] as Move).Equals(Board.instance.hints[Board.instance.hints.Count-1-i] as Move) || (Board.instance.alternativeHints != null && Board.instance.alternativeHints[Board.instance.hints.Count-1-i] != null && (Board.instance.moves[i] as Move).Equals(Board.instance.alternativeHints[Board.instance.hints.Count-1-i] as Move)))
					lastMatch++;
				else
					break;
			}
			// More moves than matched hints means a wrong move was made. The player is told to
			// undo, and the hint is not advanced.
			if(Board.instance.moves.Count > lastMatch)
			{//undo move if wrong move had been made
				textMessage2 = TextManager.GetText("tutorialUndo");
				SetMessageSize(textMessage2);
				tutorialUndo = true;
				InGameGUI.instance.StartUndoFlash();
				return;
			}
			tutorialUndo = false;
			InGameGUI.instance.StopUndoFlash();
			instructionStep = lastMatch;
			// Every hint has been matched, so the tutorial moves to its next state and no bubble
			// is placed.
			if(instructionStep >= Board.instance.hints.Count)
			{//tutorial over
				state++;
				Controller.instance.SetTutorialState(state);
				return;
			}

			Move hint = Board.instance.hints[Board.instance.hints.Count-1-instructionStep] as Move;
			hint.hintUsed = true;
			hintDirection = hint.direction;
			// Unlike ShowHintText, there is no doubling for sideways hints. Instead the x shifts
			// below move the text beside the arrow.
			hintPosition = Camera.main.WorldToScreenPoint(hint.position + Helper.HintToDirection(hint));
			hintText = instructionTextMoves[instructionStep] as string;
			hintWidth = hintStyle.CalcSize(new GUIContent(hintText)).x + textIndentation; 
			hintHeight = hintStyle.CalcSize(new GUIContent(hintText)).y + textIndentation;
			hintArrowWidth = Camera.main.WorldToScreenPoint (new Vector3(2.0f,1.0f,1.0f)).x-Camera.main.WorldToScreenPoint (new Vector3(1.0f,1.0f,1.0f)).x; // These are done here as it needs reference to global variables (so it can't be !showmessage cause those might not have been activated yet
			hintArrowHeight = hintArrowWidth*0.71428573f;
	
			hintArrowPosition = Camera.main.WorldToScreenPoint (hint.position-Helper.HintToDirection(hint)/2f);
			// Up and Down hints are centred on the cell. Sideways hints are pushed right, or left
			// by their own width.
			hintPosition.x -= (hint.direction==Direction.Up || hint.direction==Direction.Down)?hintWidth/2:0;
			if(hint.direction==Direction.Right || hint.direction==Direction.Left)
				hintPosition.x += (hint.direction==Direction.Right)?Camera.main.WorldToScreenPoint (-Helper.HintToDirection(hint)).x/2f:-hintWidth-Camera.main.WorldToScreenPoint (Helper.HintToDirection(hint)).x/2f;
		
			float imageOffset = 0.7f;
			float imageHeightOffset = 0.2f;
			hintStyle.normal.background = hintBubble;
		
			// This uses the same quadrant rule as in ShowHintText, but with a wider 0.7 offset to
			// fit the tutorial text.
			if(hint.position.x <= 4 && hint.position.z <= 4)
			{
				hintBubbleScale = new Vector2(-1,-1);
				hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position-new Vector3(imageOffset,0,-imageHeightOffset));
				hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
				hintBubblePosition -= new Vector3(0,hintHeight,0);
			}
			else if(hint.position.x > 4 && hint.position.z <= 4)
			{
				hintBubbleScale = new Vector2(1,-1);
				hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position+new Vector3(imageOffset,0,imageHeightOffset));
				hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
				hintBubblePosition -= new Vector3(hintWidth,hintHeight,0);
			}
			else if(hint.position.x <= 4 && hint.position.z > 4)
			{
				hintBubbleScale = new Vector2(-1,1);
				hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position-new Vector3(imageOffset,0,imageHeightOffset));
				hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
			}
			else
			{
				hintBubbleScale = Vector2.one;
				hintBubblePosition = Camera.main.WorldToScreenPoint(hint.position+new Vector3(imageOffset,0,-imageHeightOffset));
				hintBubblePosition = new Vector3(hintBubblePosition.x,Screen.height-hintBubblePosition.y,hintBubblePosition.z);
				hintBubblePosition -= new Vector3(hintWidth,0,0);
			}
		
			isHintFadingIn = true;

		}
	}
	public void HideTutorialHint()													// Hide the tutorial hint
	{
		showTutorialInstructions = false;
	}
	
	
	
	
	public void ShowFacebookGUI()														// Request the Facebook top five users
	{
		topFiveScores = FacebookDriver.instance.GetTopFiveScores(levelNumber);
	}
	
	void OnGUI()																// Draw the message and pop ups
	{
		GUI.depth = 3;
		if(showMessage)															// The error messages
		{
			GUI.color = new Color(1,1,1,guiAlpha);
			GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,Screen.height/2-textMessageHeight/2,textMessageWidth,textMessageHeight), textMessage, errorMessageStyle);
			GUI.color = new Color(1,1,1,1);
		}

		if(showHint)															// The hint display
		{
			GUI.color = new Color(1,1,1,hintAlpha);
		
			// GUI.matrix accumulates. The first scale mirrors the bubble background. The second
			// identical call multiplies by the same ±1 factors again, which gives an identity
			// scale, so the text is drawn unmirrored. This only holds while hintBubbleScale
			// components are ±1.
			GUIUtility.ScaleAroundPivot(hintBubbleScale,hintBubblePosition+new Vector3(hintWidth/2,hintHeight/2,0));
			GUI.Label(new Rect(hintBubblePosition.x,hintBubblePosition.y,hintWidth,hintHeight), string.Empty,	hintStyle);
			GUIUtility.ScaleAroundPivot(hintBubbleScale,hintBubblePosition+new Vector3(hintWidth/2,hintHeight/2,0));
			GUI.Label(new Rect(hintBubblePosition.x,hintBubblePosition.y,hintWidth,hintHeight), hintText,	hintTextStyle);
			
			GUI.color = new Color(1,1,1,1);
		
			// The rotation is undone by the matching negative rotation after the label. Without
			// it, every later OnGUI element would be drawn rotated.
			GUIUtility.RotateAroundPivot(Helper.HintToRotationAngle(hintDirection), new Vector2(hintArrowPosition.x,Screen.height-hintArrowPosition.y));
			GUI.Label(new Rect(hintArrowPosition.x-hintArrowWidth/2+hintArrowOffset,Screen.height-hintArrowPosition.y-hintArrowHeight/2,hintArrowWidth,hintArrowHeight),hintArrow);
			GUIUtility.RotateAroundPivot(-Helper.HintToRotationAngle(hintDirection), new Vector2(hintArrowPosition.x,Screen.height-hintArrowPosition.y));

		}
		
		if(showTutorialLevelPopUp || showLevelStartedPopUp || showLevelWonPopUp 
		 || showLevelWonArcade || showGameOverOutOfTime || showGameOverOutOfMoves 
		 || showExitGamePopUp || showTrialPeriodEnded)										// Any of the level start pop ups
		{
			// currentTime only advances while the slide runs and ends at 1 or more, so the
			// backdrop settles at alpha 0.95.
			GUI.color = new Color(1,1,1,Mathf.Lerp(0,0.95f,currentTime));
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),backgroundFadeTexture);
			GUI.color = new Color(1,1,1,1);
		}
		
		if(showTutorialLevelPopUp)												// For the tutorial level start pop up
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), string.Empty);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			if(GUI.Button(new Rect(inGameGUISize-closeButtonSize, 0, closeButtonSize,closeButtonSize),string.Empty,closeButtonStyle))
			{
				if(MapScript.instance)
				{
					MapScript.instance.enabled = true;
					MapScript.instance.UnPauseMap();
				}
				Sounds.instance.PlayClickSound();
				showTutorialLevelPopUp = false;
			}
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*2,textTitleWidth,textTitleHeight),textTitle,titleStyle);
			GUI.Label(new Rect(inGameGUISize/2-textMessageWidth/2,textLineHeight*2+textTitleHeight*1.5f,textMessageWidth,textMessageHeight),textMessage,messageStyle);
			
			if(GUI.Button(new Rect(inGameGUISize/2-(buttonWidth*1.2f)/2,inGameGUISize-buttonHeight,buttonWidth*1.2f,buttonHeight*1.2f),buttonTexts[0] as string,buttonStyle))
			{
				showTutorialLevelPopUp = false;
				Game.StartTutorialLevel();
				Sounds.instance.PlayClickSound();
			}
			GUI.EndGroup();
		}
		
		if(showLevelStartedPopUp)												// For the normal levels
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize+buttonHeight*0.1f), levelPopUpStyle);
			                 
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			if(GUI.Button(new Rect(inGameGUISize-closeButtonSize, 0, closeButtonSize,closeButtonSize),string.Empty,closeButtonStyle))
			{
				if(MapScript.instance)
				{
					MapScript.instance.enabled = true;
					MapScript.instance.UnPauseMap();
				}
				Sounds.instance.PlayClickSound();
				showLevelStartedPopUp = false;
			}
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*2,textTitleWidth,textTitleHeight),textTitle,titleStyle);
			GUI.Label(new Rect(inGameGUISize/2-(textMessageWidth+textMessageValuesWidth)/2,textLineHeight*2+textTitleHeight*1.5f,textMessageWidth,textMessageHeight),textMessage,messageStyle);
			GUI.Label(new Rect(inGameGUISize/2-(textMessageWidth+textMessageValuesWidth)/2+textMessageWidth,textLineHeight*2+textTitleHeight*1.5f,textMessageValuesWidth,textMessageValuesHeight),textMessageValues,messageStyle);
			
			GUILayout.BeginArea(new Rect(0,textLineHeight*2+textTitleHeight*1.5f+textMessageHeight,inGameGUISize,starTextureSize));		// Display star medal levels for the level
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Stars 1 to 3 are lit when the earned medal is at least that index.
			for(int i=1; i<4; i++)
			{
				GUILayout.Label((int)levelToShow.medalEarned>=i?starUnlocked:starLocked, GUILayout.Width(starTextureSize), GUILayout.Height(starTextureSize));
				GUILayout.FlexibleSpace();
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			
			if(GUI.Button(new Rect(inGameGUISize/2-(buttonWidth)/2,inGameGUISize-buttonHeight*0.9f,buttonWidth,buttonHeight),buttonTexts[0] as string,buttonStyle))
			{
				if(MapScript.instance)
				{
					MapScript.instance.enabled = true;
					MapScript.instance.UnPauseMap();
				}
				Sounds.instance.PlayClickSound();
				showLevelStartedPopUp = false;
				Game.StartLevel(levelToShow.gameMode,levelNumber);
			}
			GUI.EndGroup();
			
		}
		
		if(showLevelWonPopUp)													// For the level won pop up
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			if(GUI.Button(new Rect(inGameGUISize-closeButtonSize, 0, closeButtonSize,closeButtonSize),string.Empty,closeButtonStyle))
			{
				showLevelWonPopUp = false;
				Sounds.instance.PlayClickSound();
				Game.NextLevel();
			}
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*2,textTitleWidth,textTitleHeight),textTitle,facebookTitleStyle);
			GUI.Label(new Rect(inGameGUISize/2-(textMessageWidth+textMessageValuesWidth)/2,textLineHeight*2+textTitleHeight*1.5f,textMessageWidth,textMessageHeight),textMessage,messageStyle);
			GUI.Label(new Rect(inGameGUISize/2-(textMessageWidth+textMessageValuesWidth)/2+textMessageWidth,textLineHeight*2+textTitleHeight*1.5f,textMessageValuesWidth,textMessageValuesHeight),textMessageValues,messageStyle);
			if(Board.instance.currentLevel.gameMode==GameMode.Challenge)								// Display star medal for the level
			{
				GUILayout.BeginArea(new Rect(0,textLineHeight*2+textTitleHeight*2f+textMessageHeight,inGameGUISize,starTextureSize));
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				for(int i=1; i<4; i++)
				{
					GUILayout.Label((int)(Board.instance.currentLevel.medalEarned)>=i?starUnlocked:starLocked, GUILayout.Width(starTextureSize), GUILayout.Height(starTextureSize));
					GUILayout.FlexibleSpace();
				}
				GUILayout.EndHorizontal();
				GUILayout.EndArea();
			}
			
			if(GUI.Button(new Rect(inGameGUISize/2-buttonWidth/2,inGameGUISize-buttonHeight,buttonWidth,buttonHeight),buttonTexts[0] as string,buttonStyle))
			{
				showLevelWonPopUp = false;
				Sounds.instance.PlayClickSound();
				if(FacebookDriver.instance.user!=null)
				{
					if(Board.instance.currentLevel.gameMode==GameMode.Challenge)
						FacebookDriver.instance.ShareLevelTime(Board.instance.levelNumber,Board.instance.timeSpent); 	// Share the level won result to Facebook
					else if(Board.instance.currentLevel.gameMode==GameMode.Tutorial)
						FacebookDriver.instance.ShareTutorialLevel(); 	// Share the level won result to Facebook
				}
				Game.NextLevel();
			}
			GUI.EndGroup();
		}
		
		if(showLevelWonArcade)													// For the level won arcade pop up
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			GUI.Label(new Rect(0,textLineHeight*2,inGameGUISize/2,textLineHeight),TextManager.GetText("timeGained")+":",messageStyle);
			GUI.Label(new Rect(inGameGUISize/2,textLineHeight*2,inGameGUISize/2,textLineHeight),Board.instance.GetArcadeExtraTime().ToString(),messageStyle);

			GUI.EndGroup();
		}
		
		if(showGameOverOutOfTime)												// For the out of time pop up
		{
			
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			GUI.Label(new Rect(inGameGUISize/2-textMessageWidth/2,textMessageHeight*0.9f,textMessageWidth,textMessageHeight),textMessage,messageStyle);

			if(GUI.Button(new Rect(inGameGUISize/3-buttonWidth/2,inGameGUISize-buttonWidth*1.25f,buttonWidth,buttonWidth),(buttonTexts[0] as string)+"\n", restartGui))
			{
				FadeScene.instance.FadeInRestartLevel();
				showGameOverOutOfTime = false;
			}
			if(GUI.Button(new Rect(inGameGUISize/3*2-buttonWidth/2,inGameGUISize-buttonWidth*1.25f,buttonWidth,buttonWidth),(buttonTexts[1] as string)+"\n", homeGui))
			{
				FadeScene.instance.FadeInBackToMap();
				showGameOverOutOfTime = false;
			}
			
			GUI.EndGroup();
		}
		
		if(showGameOverOutOfMoves)												// For the out of moves pop up
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.550f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*1.35f),pauseMenuBackgroundGui);
			
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*3,textTitleWidth,textTitleHeight),textTitle,titleStyle);
			GUI.Label(new Rect(inGameGUISize/2-textMessageWidth/2,textLineHeight*2+textTitleHeight*1.5f,textMessageWidth,textMessageHeight),textMessage,messageStyle);

			if(GUI.Button(new Rect(inGameGUISize/3-buttonWidth/2,inGameGUISize*1.35f-buttonHeight,buttonWidth,buttonHeight),buttonTexts[0] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				// A retry costs a life when one is left. With none left, the out-of-lives dialog
				// is shown instead.
				if(GlobalVars.instance.livesLeft >= 1)
				{
					Game.LooseLive();
					CloseAllPopUps();
					// Pause buttons are turned back on here, since CloseAllPopUps leaves them
					// active as well.
					PauseMenuScript.instance.buttonsActive = true;
					FadeScene.instance.FadeInRestartLevel();
				}
				else
				{
					CloseAllPopUps();
					PauseMenuScript.instance.buttonsActive = true;
					ShowOutOfLives();
				}
				showGameOverOutOfMoves = false;
			}
			else if(GUI.Button(new Rect(inGameGUISize/3*2-buttonWidth/2,inGameGUISize*1.35f-buttonHeight,buttonWidth,buttonHeight),buttonTexts[1] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				FadeScene.instance.FadeInBackToMap();
				CloseAllPopUps();
				PauseMenuScript.instance.buttonsActive = true;
				// Leaving for the map costs a life, except in the tutorial.
				if(Board.instance.currentLevel.gameMode != GameMode.Tutorial)
					Game.LooseLive();
				showGameOverOutOfMoves = false;
			}
			// randvalue picks which move pack is offered: 0 is three moves, 1 is five, and any
			// other value is ten.
			if(Board.instance.randvalue==0)
				{
				if(GUI.Button(new Rect(inGameGUISize/2-buttonWidth,inGameGUISize*1.65f/1.25f-buttonHeight*3.80f,buttonWidth*2,buttonHeight),textMessage2,buttonStyle))
				{
					Sounds.instance.PlayClickSound();
					InAppPurchases.instance.Buy3Moves();
				}
				if(GUI.Button(new Rect(inGameGUISize/2 - (buttonWidth*3)*(2 * 0.2f), inGameGUISize * 1.65f / 1.25f - buttonHeight * 4.2f, buttonWidth, buttonWidth * 0.45f), price099, buttonStyle))
				{
				}
			}
			else if (Board.instance.randvalue==1)
			{
				if(GUI.Button(new Rect(inGameGUISize/2-buttonWidth,inGameGUISize*1.65f/1.25f-buttonHeight*3.80f,buttonWidth*2,buttonHeight),textMessage3,buttonStyle))
				{
					Sounds.instance.PlayClickSound();
					InAppPurchases.instance.Buy5Moves();
				}
				if(GUI.Button(new Rect(inGameGUISize/2 - (buttonWidth*3)*(2 * 0.2f), inGameGUISize * 1.65f / 1.25f - buttonHeight * 4.2f, buttonWidth, buttonWidth * 0.45f), price199, buttonStyle))
				{
				}
			}
			else 
			{
				if(GUI.Button(new Rect(inGameGUISize/2-buttonWidth,inGameGUISize*1.65f/1.25f-buttonHeight*3.80f,buttonWidth*2,buttonHeight),textMessage4,buttonStyle))
				{
					Sounds.instance.PlayClickSound();
					InAppPurchases.instance.Buy10Moves();
				}
				if(GUI.Button(new Rect(inGameGUISize/2 - (buttonWidth*3)*(2 * 0.2f), inGameGUISize * 1.65f / 1.25f - buttonHeight * 4.2f, buttonWidth, buttonWidth * 0.45f), price299, buttonStyle))
				{
				}
			}
			GUI.EndGroup();
		}
		
		if(showExitGamePopUp)													// For the exit game pop up
		{
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.75f),pauseMenuBackgroundGui);
			
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*2,textTitleWidth,textTitleHeight),textTitle,titleStyle);
			GUI.Label(new Rect(inGameGUISize/2-textMessageWidth/2,textLineHeight*2+textTitleHeight*2,textMessageWidth,textMessageHeight),textMessage,messageStyle);
			
			if(GUI.Button(new Rect(inGameGUISize/3-(buttonWidth*1.2f)/2,inGameGUISize-buttonHeight*1.75f,buttonWidth*1.2f,buttonHeight*0.75f),buttonTexts[0] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				showExitGamePopUp = false;
				MapScript.instance.enabled = true;
				MapScript.instance.UnPauseMap();
				MapScript.instance.EnableTouch();
			}
			if(GUI.Button(new Rect(inGameGUISize/3*2-(buttonWidth*1.2f)/2,inGameGUISize-buttonHeight*1.75f,buttonWidth*1.2f,buttonHeight*0.75f),buttonTexts[1] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				Application.Quit();
			}
			GUI.EndGroup();


			// The game offer is a second group lower down that shares the slide offset, so it
			// moves in with the dialog.
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,inGameGUISize*0.7f,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.Label(new Rect(inGameGUISize*0.025f,(buttonWidth),inGameGUISize*0.95f,inGameGUISize*0.65f),offerTextGame, freegamesOfferGui);
				
			if(GUI.Button(new Rect(inGameGUISize/4-(buttonWidth*0.8f)/2,buttonWidth*(240f/100),buttonHeight*0.8f,buttonHeight*0.8f),"",buttonStylePangyGui))
			{
				Sounds.instance.PlayClickSound();
				// Each icon opens a store page.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenleRen.PangyMasterFree");
			}
			if(GUI.Button(new Rect(inGameGUISize/3+buttonWidth*(67/100f),buttonWidth*(240f/100),buttonHeight*0.8f,buttonHeight*0.8f),"",buttonStyleDub))
			{
				Sounds.instance.PlayClickSound();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenleRen.DubCopterPc");
			}
			if(GUI.Button(new Rect(inGameGUISize/2-buttonWidth*(0.7f),buttonWidth*(240f/100),buttonHeight*0.8f,buttonHeight*0.8f),"",buttonStyleTrafficGui))
			{
				Sounds.instance.PlayClickSound();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenleren.TRAFFICRUSHCRUSH");
			}
			if(GUI.Button(new Rect(inGameGUISize/2+buttonWidth*(0.7f),buttonWidth*(240f/100),buttonHeight*0.8f,buttonHeight*0.8f),"",buttonStyleimpossible))
			{
				Sounds.instance.PlayClickSound();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenleRen.ImpossibleLite");
			}
			GUI.EndGroup();
		}
	
		if(showTutorialInstructions)											// For the tutorial instructions 
		{
			if(tutorialUndo)													// First the undo message if it's set
			{											
				GUI.BeginGroup(new Rect(0,insctructionTopGUIPosition,Screen.width,instructionGUISize), instructionBgStyle);
				GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,0,textMessageWidth,textMessageHeight),textMessage2,instructionStyle);
				GUI.EndGroup();
			}
			else if(Controller.instance.tutorialState==(int)TutorialState.MoveExplanation || Controller.instance.tutorialState==(int)TutorialState.ExplainGrid) // Else if tutorial explain pop up
			{
				GUI.color = new Color(1,1,1,0.8f);
				GUI.DrawTexture(new Rect(0,0,Screen.width,tutorialCoverTop),backgroundPinkTexture);
				GUI.DrawTexture(new Rect(0,tutorialCoverBottom,Screen.width,Screen.height-tutorialCoverBottom),backgroundPinkTexture);
				GUI.color = new Color(1,1,1,1);
				// currentTime*2 reaches 1 halfway through the slide, so the instruction panel is
				// fully faded in before the slide ends.
				GUI.color = new Color(1,1,1,Mathf.Lerp(0,0.9f,currentTime*2f));
				GUI.BeginGroup(new Rect(0,insctructionTopGUIPosition,Screen.width,instructionGUISize), instructionBgStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,0,textMessageWidth,textMessageHeight),instructionTextSteps[instructionStep] as string,instructionStyle);
				GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,textMessageHeight,textMessageWidth,textMessageHeight),textMessage2,instructionStyle);
				GUI.EndGroup();
				
			}
			else if(Controller.instance.tutorialState==(int)TutorialState.PowerUpsExplanation) // Else if the power ups explanation pop up
			{
				GUI.color = new Color(1,1,1,Mathf.Lerp(0,0.9f,currentTime*2f));
				GUI.BeginGroup(new Rect(0,insctructionTopGUIPosition,Screen.width,instructionGUISize), instructionBgStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,0,textMessageWidth,textMessageHeight),instructionTextSteps[instructionStep] as string,instructionStyle);
				GUI.Label(new Rect(Screen.width/2-textMessageWidth/2,textMessageHeight,textMessageWidth,textMessageHeight),textMessage2,instructionStyle);
				GUI.EndGroup();
				// The pink cover only shows for the first two steps, framing the area being
				// explained.
				if(instructionStep == 0 || instructionStep == 1)
				{
					GUI.color = new Color(1,1,1,0.8f);
					GUI.DrawTexture(new Rect(0,0,Screen.width,tutorialCoverTop),backgroundPinkTexture);
					GUI.DrawTexture(new Rect(0,tutorialCoverBottom,Screen.width,Screen.height-tutorialCoverBottom),backgroundPinkTexture);
					GUI.color = new Color(1,1,1,1);
				}
				if(instructionStep == 0)
				{
					// The second arrow mirrors the first across the screen centre. Both rotate 90
					// degrees to point down at step 0 and -90 degrees to point up at step 1.
					GUIUtility.RotateAroundPivot(90f,new Vector2(hintArrowPosition.x+hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
					GUI.Label(new Rect(hintArrowPosition.x+hintArrowOffset,hintArrowPosition.y,hintArrowWidth,hintArrowHeight),hintArrow);
					GUIUtility.RotateAroundPivot(-90f,new Vector2(hintArrowPosition.x+hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));

					GUIUtility.RotateAroundPivot(90f,new Vector2(Screen.width-hintArrowPosition.x-hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
					GUI.Label(new Rect(Screen.width-hintArrowPosition.x-hintArrowWidth+hintArrowOffset,hintArrowPosition.y,hintArrowWidth,hintArrowHeight),hintArrow);
					GUIUtility.RotateAroundPivot(-90f,new Vector2(Screen.width-hintArrowPosition.x-hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
				}
				else if(instructionStep == 1)
				{
					GUIUtility.RotateAroundPivot(-90f,new Vector2(hintArrowPosition.x+hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
					GUI.Label(new Rect(hintArrowPosition.x+hintArrowOffset,hintArrowPosition.y,hintArrowWidth,hintArrowHeight),hintArrow);
					GUIUtility.RotateAroundPivot(90f,new Vector2(hintArrowPosition.x+hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));

					GUIUtility.RotateAroundPivot(-90f,new Vector2(Screen.width-hintArrowPosition.x-hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
					GUI.Label(new Rect(Screen.width-hintArrowPosition.x-hintArrowWidth+hintArrowOffset,hintArrowPosition.y,hintArrowWidth,hintArrowHeight),hintArrow);
					GUIUtility.RotateAroundPivot(90f,new Vector2(Screen.width-hintArrowPosition.x-hintArrowWidth/2,hintArrowPosition.y+hintArrowHeight/2));
				}
			}
			else if(Controller.instance.tutorialState==(int)TutorialState.ShowSolution) // Else if the final tutorial explanations
			{
				GUI.color = new Color(1,1,1,hintAlpha);
			
				// The same double scale as in the hint display: the background is mirrored and the
				// text is not, which relies on ±1 scale components.
				GUIUtility.ScaleAroundPivot(hintBubbleScale,hintBubblePosition+new Vector3(hintWidth/2,hintHeight/2,0));
				GUI.Label(new Rect(hintBubblePosition.x,hintBubblePosition.y,hintWidth,hintHeight), string.Empty,	hintStyle);
				GUIUtility.ScaleAroundPivot(hintBubbleScale,hintBubblePosition+new Vector3(hintWidth/2,hintHeight/2,0));
				GUI.Label(new Rect(hintBubblePosition.x,hintBubblePosition.y,hintWidth,hintHeight), hintText,	hintTextStyle);
			
				GUI.color = new Color(1,1,1,1);
			
				GUIUtility.RotateAroundPivot(Helper.HintToRotationAngle(hintDirection), new Vector2(hintArrowPosition.x,Screen.height-hintArrowPosition.y));
				GUI.Label(new Rect(hintArrowPosition.x-hintArrowWidth/2+hintArrowOffset,Screen.height-hintArrowPosition.y-hintArrowHeight/2,hintArrowWidth,hintArrowHeight),hintArrow);
				GUIUtility.RotateAroundPivot(-Helper.HintToRotationAngle(hintDirection), new Vector2(hintArrowPosition.x,Screen.height-hintArrowPosition.y));
		

			}
		}
		
		
		if(showTrialPeriodEnded)												// For the trial period ended pop up
		{
			// OnGUI runs several times per frame, so the PlayerPrefs flag makes the trial-ended
			// event tracked only once per install.
			int trialPopUpnum = PlayerPrefs.GetInt("trialEnded",0);
			if(trialPopUpnum==0)
			{
				PlayerPrefs.SetInt("trialEnded",1);
				EventTracker.instance.TrackEvent("Trial Ended", GlobalVars.instance.levelReached);
			}
			GUI.BeginGroup(new Rect(textIndentation+leftGroup_left,topGUIPosition,inGameGUISize,inGameGUISize*1.2f), levelPopUpStyle);
			
			GUI.DrawTexture(new Rect(inGameGUISize*0.025f,inGameGUISize*0.025f,inGameGUISize*0.95f,inGameGUISize*0.95f),pauseMenuBackgroundGui);
			
			if(GUI.Button(new Rect(inGameGUISize-closeButtonSize, 0, closeButtonSize,closeButtonSize),string.Empty,closeButtonStyle))
			{
				Sounds.instance.PlayClickSound();
				showTrialPeriodEnded = false;
				MapScript.instance.enabled = true;
				MapScript.instance.UnPauseMap();
			}
			GUI.Label(new Rect(inGameGUISize/2-textTitleWidth/2,textLineHeight*2,textTitleWidth,textTitleHeight),textTitle,titleStyle);
			GUI.Label(new Rect(inGameGUISize/2-textMessageWidth/2,textMessageHeight*1.1f,textMessageWidth,textMessageHeight),textMessage,messageStyle);
			
			if(GUI.Button(new Rect(inGameGUISize/3-buttonWidth/2,inGameGUISize-buttonWidth/2,buttonWidth,buttonWidth/2),buttonTexts[0] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				FacebookDriver.instance.InviteFriends();
				showTrialPeriodEnded = false;
				MapScript.instance.enabled = true;
				MapScript.instance.UnPauseMap();
			}
			if(GUI.Button(new Rect(inGameGUISize/3*2-buttonWidth/2,inGameGUISize-buttonWidth/2,buttonWidth,buttonWidth/2),buttonTexts[1] as string,buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				InAppPurchases.instance.BuyFullGame();
				showTrialPeriodEnded = false;
				MapScript.instance.enabled = true;
				MapScript.instance.UnPauseMap();
			}
			GUI.EndGroup();
		}
		
		
		if(showLevelStartedPopUp)												// Score for friends for this level
		{
			GUILayout.BeginArea(new Rect(textIndentation+leftGroup_left, topGUIPosition+inGameGUISize+buttonHeight*0.1f,inGameGUISize,topScoreHeight));
			
			GUI.DrawTextureWithTexCoords(new Rect(inGameGUISize*0.025f,0,inGameGUISize*0.95f,topScoreHeight),pauseMenuBackgroundGui,new Rect(0.0f,0.0f,1.0f,1.0f));
			
			GUILayout.BeginVertical();
			GUILayout.Space(textIndentation*0.5f);
			
			GUILayout.BeginHorizontal();											// Display title
			GUILayout.FlexibleSpace();
			GUILayout.Label(facebookTitle,facebookTitleStyle);
			// The rect is read only on Repaint, because during the Layout event GetLastRect gives
			// a placeholder that would corrupt the score area.
			if(Event.current.type == EventType.Repaint) 	// The title text is seemingly hidden from the GUILayout if the area goes negative, so this is needed to not mess with the scrollarea
		        titleRect = GUILayoutUtility.GetLastRect();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			if(FacebookDriver.instance.user != null)								// If logged in to Facebook
			{
				if(topFiveScores!=null) 										// show the normally
				{
					GUILayout.BeginArea(new Rect(inGameGUISize * 0.1f, titleRect.y+titleRect.height, inGameGUISize * 0.8f, topScoreHeight-(titleRect.y+titleRect.height)-textIndentation*0.5f));
					// The inner area is as wide as all the entries and is moved by
					// scrollPositionX. The outer area clips it to the visible strip.
					GUILayout.BeginArea(new Rect (scrollPositionX, 0, (inGameGUISize / 3.6f) * topFiveScores.Count, topScoreHeight-(titleRect.y+titleRect.height)-textIndentation*0.5f));
					
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					
					for(int i = 0; i < topFiveScores.Count; i++)
					{
						GUILayout.BeginVertical();
						GUILayout.FlexibleSpace();
					
						GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						GUILayout.Label(topFiveScores[i].profilePictureTexture);
						GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						GUILayout.BeginHorizontal();
						GUILayout.Label((i+1).ToString(),titleStyle);
						GUILayout.FlexibleSpace();
						
						GUILayout.BeginVertical();
						GUILayout.FlexibleSpace();
						
						GUILayout.Label(topFiveScores[i].firstName,messageStyle);
						GUILayout.FlexibleSpace();
						GUILayout.Label(topFiveScores[i].GetLevelData(levelNumber).GetBestTime().ToString("0.00")+" "+secAbbrText,messageStyle);
					
						GUILayout.FlexibleSpace();
						
						GUILayout.EndVertical();
					
						GUILayout.EndHorizontal();
						GUILayout.FlexibleSpace();
						
						GUILayout.EndVertical();
						GUILayout.FlexibleSpace();
					}

					GUILayout.EndHorizontal();
					GUILayout.EndArea();
					GUILayout.EndArea();
				}
				else 																// Request the scores first
					ShowFacebookGUI();
			}
			else																	// Display dummy otherwise
			{
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label(facebookText, messageStyle);
				GUILayout.FlexibleSpace();
				if(GUILayout.Button(string.Empty,facebookButtonStyle,GUILayout.Height(inGameGUISize/5f),GUILayout.Width(inGameGUISize/5f)))
				{
					Sounds.instance.PlayClickSound();
					FacebookDriver.instance.LogIn();
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			
			GUILayout.Space(textIndentation*0.5f);
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
		}
	}
	
	public void GotMoreMoves()																// Gut more moves, close the out of moves pop up
	{
		showGameOverOutOfMoves = false;
		// The board is unpaused here because the out-of-moves dialog left it paused.
		Board.instance.paused = false;
	}
	
	private void SetTitleSize() // Size calculatinos for different text areas
	{
		textTitleWidth = titleStyle.CalcSize(new GUIContent(textTitle)).x;
		textTitleHeight = titleStyle.CalcSize(new GUIContent(textTitle)).y;
	}
	private void SetButtonSize()
	{
		// The base size is a fifth of the screen width with half that height. It grows to the
		// widest text plus the indent and to twice the tallest line. Example: width 1000 gives 200
		// x 100 before growth.
		buttonWidth = Screen.width/5; // Have a base width for the button
		buttonHeight = buttonWidth/2;
		if(buttonTexts.Count >= 1)	// Count the size needed for the buttons
		{
			float width = 0, height = 0;
			for(int i=0; i<buttonTexts.Count; i++)
			{
				width = buttonStyle.CalcSize(new GUIContent(buttonTexts[i] as string)).x + textIndentation; height = buttonStyle.CalcSize(new GUIContent(buttonTexts[i] as string)).y*2;
				if(width > buttonWidth)
					buttonWidth = width;
				if(height > buttonHeight)
					buttonHeight = height;
			}
		}
	}
	private void SetTextSize(string[] stringArray)
	{
		textMessageWidth = dropDownStyle.CalcSize(new GUIContent(stringArray[0])).x;
		textMessageHeight = dropDownStyle.CalcSize(new GUIContent(stringArray[0])).y;
		if(stringArray.Length > 1)
		{
			float width = 0, height = 0;
			for(int i = 1; i<stringArray.Length; i++)
			{
				width = dropDownStyle.CalcSize(new GUIContent(stringArray[i])).x;
				height = dropDownStyle.CalcSize(new GUIContent(stringArray[i])).y;
				if(width > textMessageWidth)
					textMessageWidth = width;
				if(height > textMessageHeight)
					textMessageHeight = height;
				
			}
		}
	}
	private void SetMessageSize(string messageText)
	{
		textMessageWidth = messageStyle.CalcSize(new GUIContent(messageText)).x;
		textMessageHeight = messageStyle.CalcSize(new GUIContent(messageText)).y;
	}
	private void SetMessageValuesSize(string messageText)
	{
		textMessageValuesWidth = messageStyle.CalcSize(new GUIContent(messageText)).x;
		textMessageValuesHeight = messageStyle.CalcSize(new GUIContent(messageText)).y;
	}
	public void SetInstructionSize()
	{
		// This reads entry 0 without a check, so instructionTextSteps must not be empty.
		textMessageWidth = instructionStyle.CalcSize(new GUIContent(instructionTextSteps[0] as string)).x + textIndentation;
		textMessageHeight = instructionStyle.CalcSize(new GUIContent(instructionTextSteps[0] as string)).y;
		if(instructionTextSteps.Count > 1)
		{
			float width = 0, height = 0;
			for(int i = 1; i<instructionTextSteps.Count; i++)
			{
				width = instructionStyle.CalcSize(new GUIContent(instructionTextSteps[i] as string)).x + textIndentation;
				height = instructionStyle.CalcSize(new GUIContent(instructionTextSteps[i] as string)).y;
				if(width > textMessageWidth)
					textMessageWidth = width;
				if(height > textMessageHeight)
					textMessageHeight = height;
				
			}
		}
	}
	
	public void CloseAllPopUps()																// Close all popups
	{
		showTutorialLevelPopUp = false;
		showLevelStartedPopUp = false;
		showLevelWonPopUp = false;
		showLevelWonArcade = false;
		showGameOverOutOfTime = false;
		MessageBoxFront.instance.showOutOfLivesPopUp = false;
		showExitGamePopUp = false;
		MessageBoxFront.instance.showConfirmExitLevel = false;
		MessageBoxFront.instance.showConfirmRestart = false;
		showTrialPeriodEnded = false;
		showMessage = false;
		showHint = false;
		showTutorialInstructions = false;
		tutorialUndo = false;
		// Every pop-up, hint and tutorial flag is cleared, including the ones MessageBoxFront
		// draws.
		PauseMenuScript.instance.buttonsActive = true;

	}
	
	public bool CloseClosablePopUps()														// Check backbutton and close closable pop ups accordingly. If close is not closable, return false
	{
		// The won, game over and arcade pop-ups are left alone, so the back button cannot skip
		// them. A false return lets the caller handle the back key.
		if(showTutorialLevelPopUp || showLevelStartedPopUp || MessageBoxFront.instance.showOutOfLivesPopUp || showExitGamePopUp || MessageBoxFront.instance.showConfirmExitLevel || MessageBoxFront.instance.showConfirmRestart || showTrialPeriodEnded)
		{
			showTutorialLevelPopUp = false;
			showLevelStartedPopUp = false;
			MessageBoxFront.instance.showOutOfLivesPopUp = false;
			MessageBoxFront.instance.showConfirmRestart = false;
			showExitGamePopUp = false;
			MessageBoxFront.instance.showConfirmExitLevel = false;
			if(PauseMenuScript.instance)
			PauseMenuScript.instance.buttonsActive = true;
			showTrialPeriodEnded = false;
			return true;
		}
		return false;
	}
	
	public void ResetText()																	// Reset Text
	{
		// textMessage2 to textMessage4 are not cleared, so the dialogs that use them set them
		// again.
		textMessage = string.Empty;
		textMessageValues = string.Empty;
		textTitle = string.Empty;
		buttonTexts.Clear();
	}
}
