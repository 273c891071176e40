/*
 * Draws the pause overlay with immediate-mode GUI: enabling the component pauses the board and
 * restarts a slide-in animation, and disabling it unpauses. Each OnGUI frame advances the slide,
 * draws the panels and the centred menu, and hands give-up and restart to MessageBox
 * confirmations, setting exit so that OnDisable leaves the tutorial finger alone.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
	public static PauseMenuScript instance;
	public Texture2D bgTexture;
	public Texture2D bgTextureBottom;
	public Texture2D bgTextureBottomLogo;
	public Texture2D bgTextureTopLogo;
	public Texture2D dracoSleepingGui;
	public Texture pauseMenuBackgroundGui;
	public GUIStyle restartGui;
	public GUIStyle closeBtn;
	public GUIStyle homeGui;
	public GUIStyle rateGui;
	public GUIStyle textStyle;
	/// <summary>
	/// Tested after each button is drawn, so the buttons still render and take clicks but do
	/// nothing while this is false; every enable resets it to true.
	/// </summary>
	public bool buttonsActive = true;
	
	private float leftGroup_left;
	private float currentTime;
	private float mainMenuSize;
	private float buttonSize;
	private string messageText = string.Empty;
	public string giveUp;
	public string restart;
	bool exit;
	
	public void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// On a 1000-pixel-wide screen the menu square is 800 pixels and buttonSize is about 178.
		mainMenuSize = Screen.width *0.8f;
		buttonSize = mainMenuSize/4.5f;
		// Start runs once per instance, so the styles are rescaled only once even though the menu
		// is enabled many times.
		textStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(textStyle.fontSize);
		homeGui.fontSize = Helper.FontSizeBasedOnScreenWidth(homeGui.fontSize);
		restartGui.fontSize = Helper.FontSizeBasedOnScreenWidth(restartGui.fontSize);
		rateGui.fontSize = Helper.FontSizeBasedOnScreenWidth(rateGui.fontSize);
		SetTexts ();
	}

	public void SetTexts() {
		messageText = TextManager.GetText("pause");
		giveUp = TextManager.GetText("giveUp");
		restart = TextManager.GetText("restart");
	}
	
	void OnEnable() {
		exit = false;
		buttonsActive = true;
		Board.instance.paused = true;
		leftGroup_left = Screen.width;
		currentTime = 0;
		//Borra letrero de movimiento si estaba
		if (Controller.instance.tutorialState == (int)TutorialState.ExplainGrid) {
			GameObject tutorialFinger = GameObject.Find("TutorialFinger(Clone)");
			if (tutorialFinger) {
				Destroy(tutorialFinger);
			}
		}
	}
	
	void OnDisable() {
		Board.instance.paused = false;
		// exit is true after give-up or restart is chosen, so the finger is not restored in those
		// cases.
		if (!exit && Controller.instance.tutorialState == (int)TutorialState.ExplainGrid && Board.instance.moves.Count == 0) {
			//Reescructura de mensaje antes de moverse
			Instantiate(MessageBox.instance.tutorialFinger);
     	}	
	}
	
	void OnGUI() {
		GUI.depth = 2;
		// Mathf.Lerp clamps its factor, so the offset reaches 0 after about 1.11 seconds (0.9 × t
		// = 1), and then the timer stops.
		if (leftGroup_left > 0) {
		    currentTime += Time.deltaTime;
		    leftGroup_left = Mathf.Lerp(Screen.width, 0, currentTime * 0.9f);
		}
		// Fades in over 0.5 seconds, so the alpha is already 1 by the time the timer stops.
		GUI.color= new Color(1,1,1,Mathf.Lerp(0, 1, currentTime * 2));
		
		// Two full-width backgrounds meet at the screen centre; on a 1000-pixel screen they start
		// at x 1800 and -1800, outside the view, and slide inward.
		GUI.DrawTexture(new Rect(Screen.width/2 + leftGroup_left * 1.3f, 0, Screen.width, Screen.height), bgTexture);
		GUI.DrawTexture(new Rect(0 - Screen.width/2 - leftGroup_left * 1.3f, 0, Screen.width, Screen.height), bgTexture);
		GUI.color= new Color(1,1,1,1);
		GUI.DrawTexture(new Rect(0, Screen.height - (Screen.height * 0.15f), Screen.width, Screen.height * 0.15f), bgTextureBottom);
		GUI.DrawTexture(new Rect(Screen.width/2 - (Screen.height * 0.12f)/2, Screen.height - (Screen.height * 0.135f), (Screen.height * 0.12f), Screen.height * 0.12f), bgTextureBottomLogo);
		GUI.DrawTexture(new Rect(0, 0 - leftGroup_left/4, Screen.width, Screen.height * 0.22f), bgTextureTopLogo);
		//Menu interno
		GUI.BeginGroup (new Rect(Screen.width/2 - mainMenuSize/2 + leftGroup_left, Screen.height/2 - mainMenuSize/2, mainMenuSize, mainMenuSize * 1.2f), string.Empty);
			GUI.DrawTexture(new Rect(mainMenuSize*0.025f, mainMenuSize*0.025f, mainMenuSize*0.95f, mainMenuSize*0.95f), pauseMenuBackgroundGui);		
			GUI.DrawTexture(new Rect((mainMenuSize /2 - (mainMenuSize * 0.7f/2)), (mainMenuSize /2 - (mainMenuSize * 0.7f/2)), mainMenuSize * 0.7f, mainMenuSize * 0.7f), dracoSleepingGui);		
			//Mensaje
			GUI.Label (new Rect((mainMenuSize / 2 - buttonSize / 2), mainMenuSize * 0.1f, buttonSize, buttonSize), messageText, textStyle);
			//Para abandonar
			if (GUI.Button (new Rect((mainMenuSize / 2 - buttonSize * 1.59f), mainMenuSize - buttonSize * 1.2f/2, buttonSize * 1.59f, buttonSize * 0.8f), giveUp, rateGui) && buttonsActive) {
				Sounds.instance.PlayClickSound();
				exit = true;
				MessageBox.instance.HideHintText();
				MessageBox.instance.ShowConfirmExitLevel();
			}
			//Para reiniciar
			if (GUI.Button (new Rect((mainMenuSize / 2), mainMenuSize - buttonSize * 1.2f/2, buttonSize * 1.59f, buttonSize* 0.8f), restart, rateGui) && buttonsActive) {
				Sounds.instance.PlayClickSound();
				exit = true;
				MessageBox.instance.HideHintText();
				MessageBox.instance.ShowConfirmRestart();
			}
			//Cerrar menu pausa
			if (GUI.Button (new Rect((mainMenuSize - buttonSize*0.75f), 0, buttonSize * 0.75f, buttonSize * 0.75f), string.Empty, closeBtn) && buttonsActive) {
				Sounds.instance.PlayClickSound();
				// Disabling the component runs OnDisable with exit still false, which unpauses the
				// board and may restore the tutorial finger.
				this.gameObject.GetComponent<PauseMenuScript> ().enabled = false;
			}
	    GUI.EndGroup ();
	}
}
