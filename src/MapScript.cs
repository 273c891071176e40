/*
 * Level map controller, reachable as a singleton, that switches between an open main menu and the
 * playable map. Each time it is enabled it reads the reached level. On the first enable after the
 * game has started, MoveDracoFunc places the cart wagon at the previous platform and, after a
 * delay, lets Update glide it to the current one, then opens that level's popup. PauseMap and
 * UnPauseMap turn the touch scripts and wheel spin off and on. The isMenuOpen and pause flags gate
 * the cart's movement, the camera sway and zoom, and which GUI branch is drawn.
 */
using UnityEngine;
using System.Collections;

public class MapScript : MonoBehaviour {

	// Singleton pattern, so the script can be referenced from anywhere
	public static MapScript instance;

	public int currentLevel;
	public int livesLeft;
	public int CoinsStarsLeft;

	public GUIStyle livesLeftGui;
	public GUIStyle livesLeftBgGui;
	public GUIStyle CoinsStarsLeftGui;
	
	public GUIStyle menuButtonGui;
	public GUIStyle shopIconGui;
	public GUIStyle optionsGui;
	public GUIStyle facebookIconGui;

	public GUIStyle freePlayBtn;
	public GUIStyle arcadeBtn;
	public GUIStyle challengeBtn;
	public GUIStyle levelButton;

	public GameObject cartWagon;
	public GameObject platformsArray;
	
	/// <summary>
	/// Set by MoveDracoFunc after its delay. Update moves the cart only while this is true, the
	/// menu is closed and the map is not paused, and clears it on arrival.
	/// </summary>
	private bool moveToNextLevel;
	private Vector3 wagonTargetPosition;	

	public BubbleClick bubbleScript;
	public SideScriptScroll1 scrollScript;

	public Texture2D bottomGUIArea;
	public Texture2D topGUIArea;
	public Texture2D topGUIAreaSmall;

	public Material[] busStopMaterials;

	public float guiAreaHeight;
	public float guiCurrentPosition;
	public float mainMenuSize;
	private float btnSize;
	private Vector3 velocity = Vector3.zero;

	public int levelReached;

	private bool isLeft;
	private bool pause;
	/// <summary>
	/// Pixels per second that the menu panels slide in or out.
	/// </summary>
	private float bottomGUIFadeScale = 130f;
	private float cameraZoomScale = 1f;

	public bool isMenuOpen = true;
	public bool gameStarted;
	/// <summary>
	/// Makes sure the cart move starts only on the first enable after the game has started.
	/// </summary>
	private bool firstTime = true;

	public string challengeText;
	public string arcadeText;
	public string freePlayText;
	public string ShopStr;
	public string menuButtonText;

	void Awake () {
		instance = this;
	}

	void Start () {

		TapForTap.PrepareInterstitial ();

		// Example for a 1280x720 screen: mainMenuSize = 2000/7.5 ≈ 266.7, guiAreaHeight = 158.4
		// and btnSize = 237.6.
		mainMenuSize = (Screen.width + Screen.height)/7.5f;
		guiAreaHeight = Screen.height * 0.22f;
		btnSize = guiAreaHeight * 1.5f;

		SetTexts();

		// An open menu starts with the map paused; otherwise the panels start at their fully
		// hidden offset.
		if(isMenuOpen){
			PauseMap ();
		}else{
			guiCurrentPosition = guiAreaHeight;
		}

		if(!gameStarted){
			FacebookSNS.Instance().DetectSSOLoginStatus();
		}
	}

	public void OnEnable(){
		// OnEnable runs again whenever the shop or options screen gives control back to this
		// component.
		currentLevel = GlobalVars.instance.levelReached;
		if(gameStarted){
			FadeScene.instance.FadeOut(2.0f);
			if(firstTime){
				StartMove();
				firstTime = false;
			}
		}else{
			FadeScene.instance.FadedIn();
		}
	}

	/// <summary>
	/// UnPauseMap returns early while the menu is open, so the cart only moves once the menu is
	/// closed.
	/// </summary>
	public void StartMove(){
		StartCoroutine(MoveDracoFunc());
		UnPauseMap();
	}

	public void SetTexts(){
		livesLeftGui.fontSize = Helper.FontSizeBasedOnScreenWidth(livesLeftGui.fontSize);
		livesLeftBgGui.fontSize = Helper.FontSizeBasedOnScreenWidth(livesLeftBgGui.fontSize);
		CoinsStarsLeftGui.fontSize = Helper.FontSizeBasedOnScreenWidth(CoinsStarsLeftGui.fontSize);
		
		menuButtonGui.fontSize = Helper.FontSizeBasedOnScreenWidth(menuButtonGui.fontSize);
		shopIconGui.fontSize = Helper.FontSizeBasedOnScreenWidth(shopIconGui.fontSize);
		optionsGui.fontSize = Helper.FontSizeBasedOnScreenWidth(optionsGui.fontSize);
		facebookIconGui.fontSize = Helper.FontSizeBasedOnScreenWidth(facebookIconGui.fontSize);

		freePlayBtn.fontSize = Helper.FontSizeBasedOnScreenWidth(freePlayBtn.fontSize);
		arcadeBtn.fontSize = Helper.FontSizeBasedOnScreenWidth(arcadeBtn.fontSize);
		challengeBtn.fontSize = Helper.FontSizeBasedOnScreenWidth(challengeBtn.fontSize);
		levelButton.fontSize = Helper.FontSizeBasedOnScreenWidth(levelButton.fontSize);

		challengeText = TextManager.GetText("play");
		arcadeText = TextManager.GetText("arcadeMode");
		freePlayText = TextManager.GetText("freePlay");
		ShopStr = TextManager.GetText("ShopStr");
		menuButtonText = TextManager.GetText("MainMenuStr");
	}
	
	void Update () {

		if(moveToNextLevel && !isMenuOpen && !pause){
			// SmoothDamp uses a 2-second smooth time with speed capped at 1 unit per second.
			cartWagon.transform.position = Vector3.SmoothDamp(cartWagon.transform.position, wagonTargetPosition, ref velocity, 2f, 1);
		    // Arrival counts once the damped velocity reaches zero or the cart is within 0.01
		    // units of the target.
		    if(velocity == Vector3.zero || (Vector3.Distance(cartWagon.transform.position, wagonTargetPosition) < 0.01f && Vector3.Distance(cartWagon.transform.position, wagonTargetPosition) > -0.01f)){
				moveToNextLevel = false;
				// Level 0 opens the tutorial popup. A higher level uses
				// challengeLevels[currentLevel - 1], so level 3 reads index 2, unless the trial
				// has ended without a full purchase.
				if(currentLevel > 0){
					if(GlobalVars.instance.trialPeriodEnded && !GlobalVars.instance.paidForFull){
						MessageBox.instance.ShowTrialPeriodEnded();
					}else{
						MessageBox.instance.LevelStartedPopUp(Levels.instance.challengeLevels[currentLevel - 1] as Level, currentLevel);
					}
				}else{
					MessageBox.instance.TutorialLevelPopUp();
				}
				// Also stops the wheel rotation while the popup is shown.
				DisableTouch();
			}
		}

		if(isMenuOpen){
			// rotation.y is a quaternion component, not degrees; isLeft flips direction near 0.55
			// and 0.85 so the view sways back and forth.
			if(transform.rotation.y > .5f && isLeft){
				transform.Rotate(Vector3.up * Time.deltaTime * 2f);
				if(transform.rotation.y < .55f){
					isLeft = false;
				}
			}else if(transform.rotation.y < .9f && !isLeft){
				transform.Rotate(Vector3.down * Time.deltaTime * 2f);
				if(transform.rotation.y > .85f){
				isLeft = true;
				}
			}
			// While the menu is open the camera closes in toward distance 1.5 and height 1.05;
			// otherwise it backs out toward 3 and 3.5, moving cameraZoomScale units per second.
			if(SmoothFollow.distance > 1.5f)
				SmoothFollow.distance -= Time.deltaTime * cameraZoomScale;
			if(SmoothFollow.height > 1.05f)
				SmoothFollow.height -= Time.deltaTime * cameraZoomScale;
			
		}else{
			if(SmoothFollow.distance < 3f)
				SmoothFollow.distance += Time.deltaTime * cameraZoomScale;
			if(SmoothFollow.height < 3.5f)
				SmoothFollow.height += Time.deltaTime * cameraZoomScale;
		}

	}

	void OnGUI(){

		GUI.depth = 5;

		// guiCurrentPosition is the slide offset, where 0 means the panels are fully shown. After
		// the menu closes it keeps growing until it passes guiAreaHeight, and from then on the
		// in-game HUD branch is drawn instead.
		if(isMenuOpen || guiCurrentPosition <= guiAreaHeight){

			if(!isMenuOpen){
				guiCurrentPosition += (Time.deltaTime * bottomGUIFadeScale);
			}else{
				if(guiCurrentPosition > 0){
					guiCurrentPosition -= (Time.deltaTime * bottomGUIFadeScale);
				}else if(guiCurrentPosition < 0){
					guiCurrentPosition = 0;
				}
			}
            
			// The top group is shifted up by the offset and the bottom group below is shifted down
			// by it.
			GUI.BeginGroup(new Rect(0,-guiCurrentPosition,Screen.width,guiAreaHeight));
			GUI.DrawTextureWithTexCoords(new Rect(0,0,Screen.width,guiAreaHeight),topGUIArea,new Rect(0,0,1,1));
			GUI.EndGroup();
			GUI.BeginGroup(new Rect(0,Screen.height-guiAreaHeight*1.8f + guiCurrentPosition,Screen.width,guiAreaHeight * 1.8f));
				// The play button adds the offset again inside a group that is already shifted by
				// it, so it slides out twice as far; its size is btnSize*0.975 by btnSize*0.325.
				if(GUI.Button(new Rect(Screen.width/2-((btnSize*1.5f*0.65f)*0.5f),guiAreaHeight * 0.25f + guiCurrentPosition,(btnSize*1.5f*0.65f),(btnSize/2)*0.65f),challengeText,challengeBtn)){
				Sounds.instance.PlayClickSound();
					isMenuOpen = false;
					UnPauseMap();
				}

				// A login button shows while there is no user; after login, the profile picture is
				// drawn once its texture exists.
				if(FacebookDriver.instance.user == null){
					if(GUI.Button(new Rect(Screen.width/3-Screen.width/7,guiAreaHeight * 1.35f, Screen.width/7, Screen.width/7),string.Empty, facebookIconGui)){
						Sounds.instance.PlayClickSound();
						FacebookDriver.instance.LogIn();
					}
				}else{
					if(FacebookDriver.instance.user.profilePictureTexture){
						GUI.Label(new Rect(Screen.width/3-Screen.width/7,guiAreaHeight * 1.3f, Screen.width/7, Screen.width/7),FacebookDriver.instance.user.profilePictureTexture);
					}
				}

				// The shop and options buttons hand over by enabling their own script and
				// disabling this one, which stops this Update and OnGUI until OnEnable runs again.
				if(GUI.Button(new Rect(Screen.width/2-mainMenuSize/2,guiAreaHeight * 1.02f,mainMenuSize,mainMenuSize),ShopStr,shopIconGui)){
				Sounds.instance.PlayClickSound();
					ShopMenuScript.instance.enabled = true;
					this.enabled = false;
				}
				if(GUI.Button(new Rect(Screen.width/3*2,guiAreaHeight * 1.355f,Screen.width/7,Screen.width/7),string.Empty, optionsGui)){
				Sounds.instance.PlayClickSound();
					optionsScript.instance.enabled = true;
					this.enabled = false;
				}
				GUI.DrawTextureWithTexCoords(new Rect(0,guiAreaHeight * 1.8f-Screen.height * 0.15f,Screen.width,Screen.height * 0.15f),bottomGUIArea,new Rect(0,0,1,1));
			GUI.EndGroup();
			
		}else{
			// The life timer shows only below the life cap; lifeCounter seconds are formatted as
			// m:ss, so 125 becomes "2:05", and clicking it starts a lives purchase.
			if(GlobalVars.instance.livesLeft < GlobalVars.instance.maxLives){
				if(GUI.Button(new Rect(Screen.width/2-Screen.width/2.5f/2f,(Screen.height-(Screen.width/3)),Screen.width/2.5f,Screen.width/7.5f),string.Format("{0:0}:{1:00}", (int)(GlobalVars.instance.lifeCounter/60f), (int)(GlobalVars.instance.lifeCounter%60f)),livesLeftGui)){
					Sounds.instance.PlayClickSound();
					InAppPurchases.instance.Buy5Lives();
				}
				GUI.Label(new Rect(Screen.width/2-Screen.width/2.4f/2f,(Screen.height-(Screen.width/3)),Screen.width/7.5f,Screen.width/7.5f),string.Empty + GlobalVars.instance.livesLeft,arcadeBtn);
			}
			GUI.DrawTextureWithTexCoords(new Rect(0,Screen.height-Screen.height * 0.15f,Screen.width,Screen.height * 0.15f),bottomGUIArea,new Rect(0,0,1,1));
			GUI.DrawTextureWithTexCoords(new Rect(0,0,Screen.width,guiAreaHeight *0.75f),topGUIAreaSmall,new Rect(0,0,1,1));
			if(GUI.Button(new Rect(Screen.width/2-mainMenuSize/2,Screen.height-Screen.width/5,mainMenuSize,mainMenuSize),menuButtonText,menuButtonGui)){
				Sounds.instance.PlayClickSound();
				PauseMap();
				isMenuOpen = true;
			}
		}

	}

	/// <summary>
	/// Platforms are children named "Cube" plus their index. If the current platform is missing, or
	/// the target already equals it, the cart snaps straight there (or to the previous platform)
	/// and no move follows.
	/// </summary>
	IEnumerator MoveDracoFunc(){
		
		Transform lastTransform = platformsArray.transform.Find("Cube" + (currentLevel - 1).ToString());
		Transform currentTransform = platformsArray.transform.Find("Cube" + currentLevel.ToString());
		
		if(currentTransform == null || wagonTargetPosition == currentTransform.position){
			
			if(currentTransform == null){
				cartWagon.transform.position = lastTransform.position;
			}else{
				cartWagon.transform.position = currentTransform.position;
			}
			
			// The map pivot sits 0.09 units above the cart.
			transform.position = new Vector3(cartWagon.transform.position.x, cartWagon.transform.position.y + 0.09f, cartWagon.transform.position.z);
			wagonTargetPosition = cartWagon.transform.position;
			moveToNextLevel = false;
			
			yield break;
		}

		if(lastTransform != null){
			cartWagon.transform.position = lastTransform.position;
		}else{
			// When there is no previous platform, as at level 0, the cart starts on the current
			// one.
			cartWagon.transform.position = currentTransform.position;
		}
		
		transform.position = new Vector3(cartWagon.transform.position.x, cartWagon.transform.position.y + 0.09f, cartWagon.transform.position.z);
		wagonTargetPosition = currentTransform.position;
		// Only after this wait does the cart begin moving.
		yield return new WaitForSeconds(2.1f);
		moveToNextLevel = true;
		// While paused, the wheels are started later by UnPauseMap through EnableTouch.
		if(!pause){
			StartWheelRotation();
		}
		
	}

	public void DisableTouch(){
		scrollScript.enabled = false;
		bubbleScript.enabled = false;	
		StopWheelRotation();
	}

	public void EnableTouch(){
		// Touch and the wheels stay off while the menu is open.
		if(isMenuOpen){
			return;
		}
		scrollScript.enabled = true;
		bubbleScript.enabled = true;
		StartWheelRotation();
	}

	public void PauseMap(){
		pause = true;
		transform.position = new Vector3(cartWagon.transform.position.x, cartWagon.transform.position.y + 0.09f,cartWagon.transform.position.z);
		transform.rotation = Quaternion.Euler(0,270,0);
		// A lower height damping while paused makes the camera follow height more slowly.
		SmoothFollow.heightDamping = 0.4f;
		DisableTouch();
	}

	public void UnPauseMap(){
		if(isMenuOpen){
			return;
		}
		pause = false;
		transform.rotation = Quaternion.Euler(0,270,0);
		SmoothFollow.heightDamping = 3f;
		EnableTouch();
	}

	private void StartWheelRotation(){
		// The wheels spin only while a move is pending or under way; this enables every Rotate
		// component under the cart.
		if(!moveToNextLevel){
			return;
		}
		Rotate[] rotateScripts = cartWagon.transform.GetComponentsInChildren<Rotate>();
		foreach(Rotate currentScript in rotateScripts){
			currentScript.enabled = true;
		}
	}

	private void StopWheelRotation(){
		Rotate[] rotateScripts = cartWagon.transform.GetComponentsInChildren<Rotate>();
		foreach(Rotate currentScript in rotateScripts){
			currentScript.enabled = false;
		}
	}

}
