/*
 * Draws up to three modal pop-ups over the game: a confirm-exit dialog, a confirm-restart dialog
 * and an out-of-lives dialog. SetVariables supplies every text, size, style and texture and
 * restarts the slide-in animation, so it has to run before a flag is set. Update then moves the
 * panel in from the right edge while OnGUI darkens the screen. Each button clears its own flag and
 * hands control to singletons such as MessageBox, FadeScene, Game and PauseMenuScript.
 */
using UnityEngine;
using System.Collections;

public class MessageBoxFront : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so other scripts can reach the last enabled copy of this component.
	/// </summary>
	public static MessageBoxFront instance;
	// Contents to be shown in messageBox
	private string textMessage;
	private string textTitle;
	/// <summary>
	/// The confirm pop-ups read entries 0 and 1, and the out-of-lives pop-up reads entry 0.
	/// SetVariables replaces this list with the one the caller passes in.
	/// </summary>
	private ArrayList buttonTexts = new ArrayList();
	
	private float textMessageWidth;
	private float textMessageHeight;
	private float textTitleWidth;
	private float textTitleHeight;
	private float textLineHeight;
	private float buttonWidth;
	private float buttonHeight;
	private float textIndentation;
	private float topGUIPosition;
	private float inGameGUISize;
	/// <summary>
	/// Width and height in pixels of the square close button in the panel's top-right corner.
	/// </summary>
	private float closeButtonSize = 80f;
	
	public GUIStyle closeButtonStyle;
	private GUIStyle levelPopUpStyle;
	private GUIStyle titleStyle;
	private GUIStyle messageStyle;
	private GUIStyle buttonStyle;
	private Texture2D backgroundFadeTexture;
	private Texture2D backgroundGui;
	
	/// <summary>
	/// Public flags that other scripts set to open a pop-up. Each flag is cleared here when its
	/// dialog closes.
	/// </summary>
	public bool showConfirmExitLevel = false;
	public bool showOutOfLivesPopUp = false;
	public bool showConfirmRestart = false;
	private float currentTime;
	/// <summary>
	/// Horizontal offset added to the panel's x position. SetVariables sets it to Screen.width and
	/// Update brings it down to 0.
	/// </summary>
	private float leftGroup_left;
	
	void Awake() {
		instance = this;
	}
	
	void Update () {
		// Slide-in runs only while the panel is still off to the right; SetVariables starts it at
		// Screen.width and the lerp reaches 0 after half a second of deltaTime.
		if (leftGroup_left > 0) {
			currentTime += Time.deltaTime * 2;
			leftGroup_left = Mathf.Lerp(Screen.width, 0, currentTime);
		}
	}

	void OnGUI()
	{
		// A lower depth draws on top of OnGUI calls from scripts with a higher depth.
		GUI.depth = 1;
        if ((showConfirmExitLevel) || (showOutOfLivesPopUp) || (showConfirmRestart)) {
            // The fade uses the same clock as the slide, so its alpha follows the panel. At
            // currentTime 0.5, a quarter second in, alpha is 0.475 and the panel sits at half the
            // screen width. From currentTime 1 onward, alpha stays at 0.95.
            GUI.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(0.0f, 0.95f, currentTime));
            GUI.DrawTextureWithTexCoords(new Rect(0f, 0f, Screen.width, Screen.height), backgroundFadeTexture, new Rect(0f, 0f, 1f, 1f));
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        if (showConfirmExitLevel) {
			// Every later rectangle is relative to this square group, which starts textIndentation
			// plus the current slide offset from the left.
			GUI.BeginGroup(new Rect(textIndentation + leftGroup_left, topGUIPosition, inGameGUISize, inGameGUISize), levelPopUpStyle);
			// Background
			GUI.DrawTexture(new Rect(inGameGUISize * 0.025f, inGameGUISize * 0.025f, inGameGUISize * 0.95f, inGameGUISize * 0.95f), backgroundGui);
			// Title
			GUI.Label(new Rect((inGameGUISize / 2) - textTitleWidth / 2, textLineHeight * 2, textTitleWidth, textTitleHeight), textTitle, titleStyle);
			// Message body
			GUI.Label(new Rect((inGameGUISize / 2) - textMessageWidth / 2, textLineHeight * 2 + textTitleHeight * 1.5f, textMessageWidth, textMessageHeight), textMessage, messageStyle);
			// Buttons
			if (GUI.Button(new Rect(inGameGUISize/3-((buttonWidth*1.2f) / 2),inGameGUISize - (buttonHeight),buttonWidth*1.2f,buttonHeight), (buttonTexts[0] as string),buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				showConfirmExitLevel = false;
				PauseMenuScript.instance.buttonsActive = true;
                // A tutorial level also calls SetInstructionSize on the MessageBox when the dialog
                // is dismissed.
                if (Board.instance.currentLevel.gameMode == GameMode.Tutorial)
                {
					MessageBox.instance.SetInstructionSize();
				}
			}
			if (GUI.Button(new Rect(inGameGUISize/3*2-((buttonWidth*1.2f) / 2),inGameGUISize - (buttonHeight),buttonWidth*1.2f,buttonHeight), (buttonTexts[1] as string),buttonStyle)) 
			{
				Sounds.instance.PlayClickSound();
				FadeScene.instance.FadeInBackToMap();
				MessageBox.instance.CloseAllPopUps();
				PauseMenuScript.instance.buttonsActive = true;
                // Leaving a level that is not a tutorial costs one life.
                if (Board.instance.currentLevel.gameMode != GameMode.Tutorial)
                {
					Game.LooseLive();
				}
			}
			GUI.EndGroup();
		}
		
		if (showConfirmRestart) {
			GUI.BeginGroup(new Rect(textIndentation + leftGroup_left, topGUIPosition, inGameGUISize, inGameGUISize), levelPopUpStyle);
			// Background
			GUI.DrawTexture(new Rect(inGameGUISize * 0.025f, inGameGUISize * 0.025f, inGameGUISize * 0.95f, inGameGUISize * 0.95f), backgroundGui);
			// Title
			GUI.Label(new Rect((inGameGUISize / 2) - textTitleWidth / 2, textLineHeight * 2, textTitleWidth, textTitleHeight), textTitle, titleStyle);
			// Message body
			GUI.Label(new Rect((inGameGUISize / 2) - textMessageWidth / 2, textLineHeight * 2 + textTitleHeight * 1.5f, textMessageWidth, textMessageHeight), textMessage, messageStyle);
			// Buttons
			if (GUI.Button(new Rect(inGameGUISize/3-((buttonWidth*1.2f) / 2),inGameGUISize - (buttonHeight),buttonWidth*1.2f,buttonHeight), (buttonTexts[0] as string),buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				showConfirmRestart = false;
				PauseMenuScript.instance.buttonsActive = true;
                if (Board.instance.currentLevel.gameMode == GameMode.Tutorial)
                {
					MessageBox.instance.SetInstructionSize();
				}
			}
			// The flag is checked again because the first button may have cleared it in this same
			// pass. In that case the second button is neither drawn nor clicked.
			if (showConfirmRestart && GUI.Button(new Rect(inGameGUISize/3*2-((buttonWidth*1.2f) / 2),inGameGUISize - (buttonHeight),buttonWidth*1.2f,buttonHeight), (buttonTexts[1] as string),buttonStyle)) {
				Sounds.instance.PlayClickSound();
				if (Board.instance.currentLevel.gameMode != GameMode.Tutorial) {
					// A restart needs at least one life. With zero lives, the dialog closes and
					// the out-of-lives pop-up opens in its place.
					if (GlobalVars.instance.livesLeft >= 1) {
						Game.LooseLive();
						MessageBox.instance.CloseAllPopUps();
						PauseMenuScript.instance.buttonsActive = true;
						FadeScene.instance.FadeInRestartLevel();
						// The restart event is tracked only when levelReached is not above the
						// current level number.
						if (GlobalVars.instance.levelReached <= Board.instance.levelNumber) {
							EventTracker.instance.TrackEvent("Restart Level", Board.instance.levelNumber);
						}
					} else {
						MessageBox.instance.CloseAllPopUps();
						PauseMenuScript.instance.buttonsActive = true;
						MessageBox.instance.ShowOutOfLives();
					}
				} else {
					MessageBox.instance.CloseAllPopUps();
					PauseMenuScript.instance.buttonsActive = true;
					FadeScene.instance.FadeInRestartLevel();
				}
				showConfirmRestart = false;
			}
			GUI.EndGroup();				
		}
		
		if (showOutOfLivesPopUp) 
		{
			GUI.BeginGroup(new Rect(textIndentation + leftGroup_left, topGUIPosition, inGameGUISize, inGameGUISize), levelPopUpStyle);
			// Background
			GUI.DrawTexture(new Rect(inGameGUISize * 0.025f, inGameGUISize * 0.025f, inGameGUISize * 0.95f, inGameGUISize * 0.95f), backgroundGui);
			// Message body
			GUI.Label(new Rect((inGameGUISize / 2)-textMessageWidth/2,textMessageHeight*2,textMessageWidth,textMessageHeight), textMessage, messageStyle);
			// Buttons
			if (GUI.Button(new Rect(inGameGUISize / 2 - ((buttonWidth / 2)),inGameGUISize - (buttonHeight),buttonWidth,buttonHeight), (buttonTexts[0] as string), buttonStyle))
			{
				Sounds.instance.PlayClickSound();
				InAppPurchases.instance.Buy5Lives();
				showOutOfLivesPopUp = false;
                // This pop-up checks that Board.instance exists before reading its level, which
                // the other two pop-ups do not do.
                if ((Board.instance) && (Board.instance.currentLevel.gameMode == GameMode.Tutorial))
                {
					MessageBox.instance.SetInstructionSize();
				}
			}
			// The close button fills the top-right corner of the panel and shows no text, so its
			// look comes only from closeButtonStyle.
			if (GUI.Button(new Rect(inGameGUISize - closeButtonSize,0,closeButtonSize, closeButtonSize),string.Empty ,closeButtonStyle))
			{
                Sounds.instance.PlayClickSound();
                showOutOfLivesPopUp = false;
                if ((Board.instance) && (Board.instance.currentLevel.gameMode == GameMode.Tutorial))
                {
					MessageBox.instance.SetInstructionSize();
				}
			}
			GUI.EndGroup();
		}
		
	}
	
	public void SetVariables(string textMessage, string textTitle, ArrayList buttonTexts, float textMessageWidth, float textMessageHeight, float textTitleWidth, float textTitleHeight, float textLineHeight, float buttonWidth, float buttonHeight, float textIndentation, float topGUIPosition, float inGameGUISize, GUIStyle levelPopUpStyle, GUIStyle titleStyle, GUIStyle messageStyle,GUIStyle buttonStyle,Texture2D backgroundFadeTexture, Texture2D backgroundGui) {
		this.textMessage = textMessage;
		this.textTitle = textTitle;
		this.buttonTexts = buttonTexts; 
			
		this.textMessageWidth = textMessageWidth;
		this.textMessageHeight = textMessageHeight;
		this.textTitleWidth = textTitleWidth;
		this.textTitleHeight = textTitleHeight;
		this.textLineHeight = textLineHeight;
		this.buttonWidth = buttonWidth;
		this.buttonHeight = buttonHeight;
		this.textIndentation = textIndentation;
		this.topGUIPosition = topGUIPosition;
		this.inGameGUISize = inGameGUISize;
		
		this.levelPopUpStyle = levelPopUpStyle;
		this.titleStyle = titleStyle;
		this.messageStyle = messageStyle;
		this.buttonStyle = buttonStyle;
		this.backgroundFadeTexture = backgroundFadeTexture;
		this.backgroundGui = backgroundGui;
		
		// These two resets restart the slide from the right edge and the fade from transparent
		// each time a pop-up is configured.
		currentTime = 0;
		leftGroup_left = Screen.width;
	}
}
