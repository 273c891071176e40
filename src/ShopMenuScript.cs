/*
 * Shows a shop screen that slides in from the right and offers a horizontally scrollable strip of
 * nine cards: remove ads, four hint packs and four life packs. Update turns single-finger drags
 * into scrollOffset and sets isSliding, and OnGUI reads both every frame to place the cards and to
 * ignore taps that were really drags. OnEnable restarts the slide-in and fade each time the shop
 * is shown. The main menu button disables this component and enables MapScript. Purchases are
 * handed to InAppPurchases and AndroidPurchases.
 */
using UnityEngine;

public class ShopMenuScript : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake so other scripts can reach the shop; if several instances exist, the last
	/// one to wake is kept.
	/// </summary>
	public static ShopMenuScript instance;
	
	public Texture2D buyInfoBgGui;
	
	public float speed = 0.01f;
	
	public Texture2D bgTexture;
	public Texture2D bgTextureBottom;
	public Texture2D bgTextureBottomLogo;
	public Texture2D bgTextureTopLogo;
	public Texture2D blackBacground;
	public Texture2D buyBgGui;
	public Texture2D shopLogoTexture;
	
	public Texture2D shop_Item_1_pack_01HintsGui;
	public Texture2D shop_Item_1_pack_3Hints;
	public Texture2D shop_Item_1_pack_5Hints;
	public Texture2D shop_Item_1_pack_10HintsGui;
	public Texture2D shop_Item_1_pack_BuyGame;
	
	public Texture2D shop_Item_1_lifeGui;
	public Texture2D shop_Item_2_livesGui;
	public Texture2D shop_Item_3_livesGui;
	public Texture2D shop_Item_5_livesGui;
	
	public GUIStyle restartGui;
	public GUIStyle homeGui;
	public GUIStyle textStyle;
	public GUIStyle menuButtonGui;
	
	public GUIStyle buyGuiBtn;
	public GUIStyle buy20MovesGui;
	public GUIStyle closeBtn;
	public GUIStyle buyGuiBtnConfirm;
	
	public GUIStyle shopItemTexture;
	
	public GUIStyle buy1LifeGui;
	public GUIStyle buy5LivesGui;
	
	public GUIStyle guiButton;
	public GUIStyle guiButtonText;
	
	/// <summary>
	/// Slide-in offset in pixels. OnEnable sets it to Screen.width and OnGUI eases it down to 0,
	/// where it stays.
	/// </summary>
	private float leftGroup_left;
	/// <summary>
	/// Seconds since the shop was enabled. It drives both the slide and the background fade, and
	/// stops growing once the slide has finished.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Base layout unit, 80% of the screen width. Each card is 0.75 of it wide and tall.
	/// </summary>
	private float mainMenuSize;
	private float buttonSize;
	
	/// <summary>
	/// Horizontal pixel offset of the whole card strip. Touch drags change it, and it springs back
	/// by 1 per frame when it goes out of range.
	/// </summary>
	private float scrollOffset;
	/// <summary>
	/// Scroll position at the start of the current drag, used to tell a drag from a tap.
	/// </summary>
	private float scrollOffsetStart;
	
	private int shopItem;
	
	public string price099;
	public string price199;
	public string price299;
	public string price399;
	public string price499;
	public string price599;
	public string price999;
	
	public string getOneHintStr;
	public string getTwoHintStr;
	public string getThreeHintStr;
	public string getFiveHintsStr;
	public string getTenHintsStr;
	public string menuButtonText;
	
	public string RemoveAdsText;
	
	public string getOneLifeStr;
	public string getTwoLivesStr;
	public string getThreeLivesStr;
	public string get_05_lives_str;
	
	/// <summary>
	/// Lives state used to dim the life cards. It is set in the inspector, while the remove-ads
	/// card reads GlobalVars.instance instead.
	/// </summary>
	public GlobalVars maxLivesVar;
	
	public void Awake()
	{
		instance=this;
	}
	
	/// <summary>
	/// Layout sizes come from Screen.width here, so they are not recomputed if the screen size
	/// changes later.
	/// </summary>
	void Start () {
		guiButton.fontSize = Helper.FontSizeBasedOnScreenWidth (guiButton.fontSize);
		
		// With Screen.width 1000, mainMenuSize is 800 and buttonSize is about 177.8.
		mainMenuSize = Screen.width * .8f;
		buttonSize = mainMenuSize/4.5f;
		
		textStyle.fontSize = Helper.FontSizeBasedOnScreenWidth (textStyle.fontSize);
		
		homeGui.fontSize = Helper.FontSizeBasedOnScreenWidth (homeGui.fontSize);
		restartGui.fontSize = Helper.FontSizeBasedOnScreenWidth (restartGui.fontSize);
		
		guiButtonText.fontSize = Helper.FontSizeBasedOnScreenWidth (guiButtonText.fontSize);
		menuButtonGui.fontSize = Helper.FontSizeBasedOnScreenWidth (menuButtonGui.fontSize);
		
		SetTexts ();
	}
	
	/// <summary>
	/// Runs on every enable, so each time the shop is opened it slides in and fades in again from
	/// the right edge.
	/// </summary>
	void OnEnable()
	{
		buttonsActive = true;
		leftGroup_left = Screen.width;
		currentTime = 0;
	}
	
	/// <summary>
	/// True while the current touch has moved the strip more than 3 pixels from where the drag
	/// began. OnGUI then ignores card taps.
	/// </summary>
	public bool isSliding=false;

	
	/// <summary>
	/// Overwrites the public text fields, including any inspector values, with localized strings
	/// looked up by key. It runs once, from Start.
	/// </summary>
	void SetTexts()
	{
		getOneHintStr = TextManager.GetText ("getOneHint");
		getThreeHintStr = TextManager.GetText ("getThreeHints");
		getFiveHintsStr = TextManager.GetText ("getFiveHints");
		getTenHintsStr = TextManager.GetText ("getTenHints");
		
		menuButtonText = TextManager.GetText ("MainMenuStr");
		
		RemoveAdsText = TextManager.GetText ("RemoveAds");
		
		getOneLifeStr = TextManager.GetText ("getOneLife");
		getTwoLivesStr = TextManager.GetText ("getTwoLives");
		getThreeLivesStr = TextManager.GetText ("getThreeLives");
		get_05_lives_str = TextManager.GetText ("get05livesstr");
		
		price099 = TextManager.GetText ("price099");
		price199 = TextManager.GetText ("price199");
		price299 = TextManager.GetText ("price299");
		price399 = TextManager.GetText ("price399");
		price499 = TextManager.GetText ("price499");
		price599 = TextManager.GetText ("price599");
		price999 = TextManager.GetText ("price999");
	}
	
	void Update()
	{
		// A new touch clears isSliding, so a fresh tap can buy again after a drag.
		if(Input.touchCount==1 && Input.GetTouch(0).phase==TouchPhase.Began)
		{
			isSliding=false;
		}
		else if(Input.touchCount==1 && Input.GetTouch(0).phase==TouchPhase.Moved)
		{
			// scrollOffset is the horizontal offset of the card strip. It stays
			// between 0 and -(8 card widths), because cards sit at indices 0..8. For example,
			// Screen.width 1000 gives mainMenuSize 800, a card width of 600 and a limit of -4800.
			Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
			
			// Dragging only works while the offset is inside its range. Once it overshoots, drags
			// are ignored until the spring-back below brings it back inside.
			if(scrollOffset<=0 && scrollOffset>-mainMenuSize*.75f*8 )
			{
				// The delta is scaled by frame time. For example, deltaPos.x 20 at deltaTime 0.016
				// moves the strip by 32 pixels.
				float newScrollOffset = scrollOffset + deltaPos.x*Time.deltaTime*100;
				
				// The distance is measured from the start of the drag, not per frame, so slow
				// drags still become slides once they pass 3 pixels in total.
				if(Mathf.Abs(scrollOffsetStart-newScrollOffset)>3)
				{
					isSliding=true;
				}
				else
				{
					isSliding=false;
				}
				scrollOffset = newScrollOffset;
			}
		}
		else
		{
			// Any frame that is not a single moving touch (no touch, a stationary or ended touch,
			// or several fingers) resets the drag origin.
			scrollOffsetStart = scrollOffset;
		}
		
		// Overshoot is undone at 1 pixel per frame whatever the frame rate, so an overshoot of 30
		// takes 30 frames to undo.
		if(scrollOffset>0)
		{
			scrollOffset --;
		}
		else if(scrollOffset<-mainMenuSize*.75f*8)
		{
			scrollOffset ++;
		}
	}
	
	private float inGameGUISize;
	public bool buttonsActive = true;
	
	void OnGUI()
	{
		GUI.depth=2;
		
		// Mathf.Lerp clamps its t value, so the offset reaches 0 after about 1.11 seconds (0.9 ×
		// 1.11 ≈ 1). The guard then stops currentTime from growing.
		if(leftGroup_left>0)
		{
			currentTime += Time.deltaTime;
			leftGroup_left = Mathf.Lerp(Screen.width, 0, currentTime*.9f);
		}
		
		// Fades from transparent to opaque over the first 0.5 seconds. The color is reset to
		// opaque right after so that later controls are not faded.
		GUI.color = new Color(1,1,1,Mathf.Lerp(0,1,currentTime*2));
		// The two full-width background halves start off-screen on either side and meet in the
		// middle. At offset 0 they cover -W/2..W/2 and W/2..3W/2.
		GUI.DrawTexture (new Rect(Screen.width/2 +leftGroup_left, 0, Screen.width, Screen.height), bgTexture);
		GUI.DrawTexture (new Rect(0-Screen.width/2 -leftGroup_left, 0, Screen.width, Screen.height), bgTexture);
		GUI.color = new Color(1,1,1,1);
		
		// The logo keeps a 512:290 aspect ratio based on buttonSize and drops into place from
		// above. It is raised by leftGroup_left/5, which is 200 pixels at the start on a
		// 1000-pixel screen.
		GUI.DrawTexture (new Rect(Screen.width/2 - buttonSize*512/200/2, Screen.height*.225f - buttonSize/2 -leftGroup_left/5, buttonSize*512/200, buttonSize*290/200), shopLogoTexture);
		
		
		GUI.DrawTexture (new Rect(0, Screen.height-Screen.height*.15f, Screen.width, Screen.height*.15f), bgTextureBottom);
		
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height*.22f), bgTextureTopLogo);
		
		// The square is Screen.width/3 on each side but its top is only Screen.width/5 above the
		// bottom edge, so part of it hangs below the screen.
		if (GUI.Button (new Rect(Screen.width/2 - Screen.width/3/2, Screen.height - Screen.width/5, Screen.width/3, Screen.width/3), menuButtonText, menuButtonGui)) 
		{
			
			enabled = false;
			MapScript.instance.enabled=true;
			
			Sounds.instance.PlayClickSound();
		}
		
		// Outer group that holds the card strip, shifted by both the slide and the scroll. It is 7
		// × mainMenuSize wide, about 9.33 card widths, enough for cards at indices 0..8. Groups
		// clip what lies outside them.
		GUI.BeginGroup(new Rect(Screen.width/2 - mainMenuSize/2 + leftGroup_left + scrollOffset, Screen.height/2 - mainMenuSize/2.3f, mainMenuSize*7, mainMenuSize*1.2f), string.Empty);
			
			// Each card is its own group at x = index × 0.75 × mainMenuSize. leftGroup_left is
			// added again here and to each control, so during the slide-in inner parts trail
			// further right and close up as it reaches 0.
			GUI.BeginGroup(new Rect(0 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
			
			// Short-circuit order matters. When paidForFull is true the card button is not drawn
			// at all. In the other checks GUI.Button comes first, so the button is drawn before
			// isSliding is tested, and a drag shows the button but buys nothing.
			if (!GlobalVars.instance.paidForFull && GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.BuyFullGame();

				AndroidPurchases.RestoreTransactions();
			}
			
			
			// Small centered price button, 0.35 by 0.15 of mainMenuSize, placed at 0.6 ×
			// mainMenuSize from the top of the card. On this card it only calls
			// RestoreTransactions.
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price499, guiButton)) 
			{
				AndroidPurchases.RestoreTransactions();
			}
			
			
			// The title label covers the whole card and the icon is centered in a 0.4 square near
			// the top. Every card repeats these offsets.
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), RemoveAdsText, guiButtonText);
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_pack_BuyGame);
			
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(mainMenuSize*.75f + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
			
			// Hint card 1 can be bought through both the card-wide button and its price button.
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.Buy1Hints ();
			}
			
			
			
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price099, guiButton)) 
			{
				InAppPurchases.instance.Buy1Hints ();
			}
			
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getOneHintStr, guiButtonText);
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_pack_01HintsGui);
			
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(mainMenuSize*.75f*2 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
			
			// On hint cards 3, 5 and 10 the purchase is reached only through the card-wide button.
			// Their price buttons show price199, price299 and price499.
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture) && !isSliding) 
			{
				InAppPurchases.instance.Buy3Hints ();
				
			}
			
			
			
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price199, guiButton)) 
			{
				
			}
			
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getThreeHintStr, guiButtonText);
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_pack_3Hints);
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(mainMenuSize*.75f*3 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
		
		
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.Buy5Hints ();
				
				
			}
			
			
			
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price299, guiButton)) 
			{
				
			}
			
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getFiveHintsStr, guiButtonText);
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_pack_5Hints);
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(mainMenuSize*.75f*4 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
			
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.Buy10Hints ();
				
			}
			
			
			
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price499, guiButton)) 
			{
				
			}
			
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getTenHintsStr, guiButtonText);
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_pack_10HintsGui);
		
		GUI.EndGroup();
		
		
			GUI.BeginGroup(new Rect(mainMenuSize*.75f*5 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
		
				// A life card is dimmed and gives no purchase when the pack would go past
				// maxLives. This card is blocked only when livesLeft equals maxLives.
				if(maxLivesVar.livesLeft == maxLivesVar.maxLives)
				{
					// The alpha of 0.2 applies to every control drawn until the color is reset, so
					// the reset must stay at the end of this branch.
					GUI.color = new Color(1,1,1,.2f);
					
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
					}
					
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_lifeGui);
					GUI.color = new Color(1,1,1,1);
				}
				else
				{
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
						InAppPurchases.instance.Buy1Live ();
					}
					
					if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price299, guiButton)) 
			{
				
			}
					
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_1_lifeGui);
				}
			// The label is drawn after the branch, once the color is back to opaque, so titles
			// stay fully visible on dimmed cards too.
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getOneLifeStr, guiButtonText);
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(mainMenuSize*.75f*6 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
		
			// Two lives are blocked when livesLeft + 2 would exceed maxLives. With maxLives 5 and
			// livesLeft 3 this card stays active, since 3 ≥ 4 is false.
			if(maxLivesVar.livesLeft >= maxLivesVar.maxLives-1)
			{
			GUI.color = new Color(1,1,1,.2f);
					
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
					}
					
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_2_livesGui);
			GUI.color = new Color(1,1,1,1);
			}
			else
			{
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.Buy2Live ();
			}
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price399, guiButton)) 
			{
				
			}
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_2_livesGui);
			}
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getTwoLivesStr, guiButtonText);
			
			
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(mainMenuSize*.75f*7 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
		
		// Three lives are blocked when livesLeft ≥ maxLives - 2. With maxLives 5 and livesLeft 3
		// this card is dimmed.
		if(maxLivesVar.livesLeft >= maxLivesVar.maxLives-2)
				{
					GUI.color = new Color(1,1,1,.2f);
					
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
					}
					
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_3_livesGui);
					GUI.color = new Color(1,1,1,1);
				}
				else
				{
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
						InAppPurchases.instance.Buy3Live ();
					}
					
					
					if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price599, guiButton)) 
			{
				
			}
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_3_livesGui);
					
				}
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), getThreeLivesStr, guiButtonText);
			
			
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(mainMenuSize*.75f*8 + leftGroup_left, mainMenuSize/6, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty);
		
		// Five lives are active only while livesLeft ≤ maxLives - 5. With maxLives 5 this means no
		// lives left at all.
		if(maxLivesVar.livesLeft >= maxLivesVar.maxLives-4)
				{
					GUI.color = new Color(1,1,1,.2f);
					
					if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
					{
					}
					
					
					GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_5_livesGui);
			GUI.color = new Color(1,1,1,1);
		}
		else
		{
			if (GUI.Button (new Rect(0 + leftGroup_left, mainMenuSize - mainMenuSize*1.025f, mainMenuSize*.75f, mainMenuSize*.75f), string.Empty, shopItemTexture)  && !isSliding) 
			{
				InAppPurchases.instance.Buy5Lives ();
			}
			
			
			if (GUI.Button (new Rect(mainMenuSize*.75f/2-mainMenuSize*.35f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.40f, mainMenuSize*.35f, mainMenuSize*.15f), price999, guiButton)) 
			{
				
			}
			
			
			GUI.DrawTexture (new Rect(mainMenuSize*.75f/2-mainMenuSize*.4f/2 + leftGroup_left, mainMenuSize - mainMenuSize*.85f, mainMenuSize*.4f, mainMenuSize*.4f), shop_Item_5_livesGui);
		}
			
			GUI.Label (new Rect(0+ leftGroup_left, mainMenuSize - mainMenuSize*.95f, mainMenuSize*.75f, mainMenuSize*.75f), get_05_lives_str, guiButtonText);
			
		
		GUI.EndGroup();
		
		// Closes the outer strip group. Every BeginGroup above must be matched by an EndGroup, or
		// the IMGUI layout breaks.
		GUI.EndGroup();
		
	}
}
