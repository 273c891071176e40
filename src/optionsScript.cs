/*
 * Shows the options panel as an immediate-mode GUI overlay. A dark background fades in, a panel
 * slides in from the right, and buttons toggle sound, music and FacebookDriver login. Each enable
 * resets the sizes and restarts the slide. The close button disables this component and enables
 * MapScript, so the two take turns. The sound and music buttons only flip flags on
 * GlobalVars.instance.
 */
using UnityEngine;

public class optionsScript : MonoBehaviour 
{
	public static optionsScript instance;

	/// <summary>
	/// The panel's horizontal offset. It starts at Screen.width, off screen to the right, and eases
	/// down to 0.
	/// </summary>
	float leftGroup_left;

	
	/// <summary>
	/// Animation progress. It advances at twice real time, so the slide and the fade take half a
	/// second.
	/// </summary>
	float currentTime = 0;
	
	
	
	//textures---
	public Texture2D blackBacground;
	public Texture2D buyInfoBgGui;
	public Texture2D volumeControlBg;
	

	//custom styles---
	public GUIStyle soundOn;
	public GUIStyle soundOff;
	public GUIStyle musicOn;
	public GUIStyle musicOff;
	public GUIStyle facebookLogin;
	public GUIStyle facebookLogout;
	public GUIStyle closeBtn;
	public GUIStyle optionsGuiText;
	public GUIStyle facebookButtonStyle;
	
	//sizes---
	float mainMenuSize;
	float buttonSize;
	
	//textStrings---
	string optionsText;
	
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		SetTexts();
	}
	
	void OnEnable()
	{
	
		
		// Sizes are recomputed on every enable, so a changed screen size is picked up. The panel
		// is 80% of the screen width.
		mainMenuSize = Screen.width * 0.8f;
		buttonSize = mainMenuSize / 4.5f;
	
		leftGroup_left = Screen.width;



		currentTime = 0;
		
	}


	// Update is called once per frame
	void Update () 
	{
		if(leftGroup_left > 0)
		{
			
			currentTime += Time.deltaTime * 2;

			// Lerp clamps progress at 1, so after 0.5 seconds the offset is exactly 0 and this
			// block stops. For example, at 0.25 seconds progress is 0.5 and the panel sits half a
			// screen width to the right.
			leftGroup_left =  Mathf.Lerp(Screen.width, 0, currentTime);



		}
	}
	void SetTexts()
	{
		optionsText = TextManager.GetText("options");
	}
	void OnGUI()
	{
		// Sets where this overlay draws relative to other OnGUI scripts.
		GUI.depth = 4;
		// Background alpha follows the same progress and stays at 0.95 once progress passes 1.
		GUI.color = new Color(1,1,1, Mathf.Lerp(0f, 0.95f, currentTime));
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackBacground);
		GUI.color = new Color(1,1,1,1f);
		// The outer area is centred and then shifted right by the slide offset.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - mainMenuSize / 2 + leftGroup_left , Screen.height / 2 - (mainMenuSize/2), mainMenuSize, mainMenuSize * 1.2f));
		GUI.DrawTexture(new Rect(mainMenuSize * 0.025f, mainMenuSize * 0.025f, mainMenuSize * 0.95f, mainMenuSize * 0.95f), buyInfoBgGui);
		// The close button sits in the outer area's top-right corner, outside the inset layout
		// area.
		if(GUI.Button(new Rect(mainMenuSize - (buttonSize * 0.75f),0, buttonSize * 0.75f, buttonSize * 0.75f), "", closeBtn))
		{
			this.enabled = false;
			MapScript.instance.enabled = true;
			Sounds.instance.PlayClickSound();
		}
		// The inner area is inset by 2.5% of the panel size, so the layout stays inside the
		// background texture.
		GUILayout.BeginArea(new Rect(mainMenuSize * 0.025f, mainMenuSize * 0.025f, mainMenuSize * 0.95f, mainMenuSize * 0.95f));
		
		GUILayout.BeginVertical();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		
		GUILayout.Label(optionsText, optionsGuiText);
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		if(GUILayout.Button("", GlobalVars.instance.soundOn ? soundOn : soundOff, GUILayout.Width(mainMenuSize * 0.2f), GUILayout.Height(mainMenuSize * 0.2f)))
		{
			GlobalVars.instance.soundOn = !GlobalVars.instance.soundOn;
		
			Sounds.instance.PlayClickSound();

		}
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("", GlobalVars.instance.musicOn ? musicOn : musicOff, GUILayout.Width(mainMenuSize * 0.2f), GUILayout.Height(mainMenuSize * 0.2f)))
		{
			GlobalVars.instance.musicOn = !GlobalVars.instance.musicOn;
			Sounds.instance.PlayClickSound();
		}
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Both the style and the action depend on whether a user is currently logged in.
		if(GUILayout.Button("", FacebookDriver.instance.user == null ? facebookLogin : facebookLogout, GUILayout.Width(mainMenuSize * 0.2f), GUILayout.Height(mainMenuSize * 0.2f)))
		{
			if(FacebookDriver.instance.user == null)
			{
				FacebookDriver.instance.LogIn();
			}
			else
			{
				FacebookDriver.instance.LogOut();
			}
			Sounds.instance.PlayClickSound();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
		GUILayout.EndArea();

		GUILayout.EndArea();

		
	}


	
	
}
