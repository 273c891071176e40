/*
 * Runs a slide-in special-offers panel over the map. Each time the component is enabled it pauses
 * and switches off MapScript, decides whether to show at all, and picks one of eight offer layouts
 * at random; disabling it switches the map back on and restarts its movement. Paid users never see
 * the panel, and on counts not divisible by three two enables out of three close it at once. OnGUI
 * redraws the panel on every GUI pass, eases it into place over about 1.1 seconds, and sends
 * button presses to InAppPurchases or to AdColony video ads, with a TapForTap interstitial as
 * fallback. A finished AdColony video adds one hint, stores it, shows HintRewardScript and closes
 * the panel.
 */
using UnityEngine;

public class OffersScript : MonoBehaviour {
	/// <summary>
	/// Set in Awake to whichever OffersScript woke last, so a second copy in the scene would
	/// replace it.
	/// </summary>
	public static OffersScript instance;
	
	/// <summary>
	/// Panel background, drawn inside the group behind the close button and offer rows.
	/// </summary>
	public Texture2D buyInfoBgGui;
	/// <summary>
	/// Full-screen backdrop, drawn as two screen-wide copies that close in from both sides during
	/// the slide-in.
	/// </summary>
	public Texture2D bgTexture;
	/// <summary>
	/// Title image that drops in from above the screen while the panel slides in.
	/// </summary>
	public Texture2D OfferOfTheDayGui;
	
	/// <summary>
	/// Style of the close button in the group's top-right corner; that button draws no text, so its
	/// font is not rescaled.
	/// </summary>
	public GUIStyle closeBtn;
	public GUIStyle buttonGui;
	/// <summary>
	/// Style shared by every wide offer button and every price tag; its font is rescaled once in
	/// Start.
	/// </summary>
	public GUIStyle buyGuiBtnConfirm;
	/// <summary>
	/// Style of the header and note labels; its font is rescaled once in Start.
	/// </summary>
	public GUIStyle textStyleGui;
	/// <summary>
	/// Slide offset in pixels. It is Screen.width when the panel opens and is eased to 0 in OnGUI.
	/// It is added to the x of the backdrop, the group and the panel background, and subtracted
	/// from the y of the title and header, so all of them drift into place together.
	/// </summary>
	private float leftGroup_left;
	/// <summary>
	/// Seconds accumulated by OnGUI since the slide began; it drives the Lerp factor and is reset
	/// in OnEnable.
	/// </summary>
	private float currentTime;
	
	/// <summary>
	/// Base unit of the whole layout, set once in Start from the screen size.
	/// </summary>
	private float mainMenuSize;
	/// <summary>
	/// Equal to mainMenuSize / 5.25; button widths and heights are multiples of it.
	/// </summary>
	private float buttonSize;
	/// <summary>
	/// Picked in OnEnable from 0 to 7. It selects the switch case in OnGUI and is printed in the
	/// note under the panel.
	/// </summary>
	private int offerID;
	/// <summary>
	/// Bounds for offerID. Random.Range excludes max, so max must stay one above the highest case
	/// number, which is 7.
	/// </summary>
	private int min;
	private int max = 8;
	/// <summary>
	/// Counts enables of this panel. Both the every-third rule in OnEnable and the table choice in
	/// OnGUI read gamesPlayed % 3.
	/// </summary>
	public int gamesPlayed = 0;
	/// <summary>
	/// Set with one chance in three on each showing; OnGUI only acts on it when the count is not a
	/// multiple of three.
	/// </summary>
	private bool IsBestOffer;
	
	//Buy prices
	public string price099;
	/// <summary>
	/// Each price field holds display text looked up by key in SetTexts. No code in this class
	/// parses or compares these strings; they only label the price tags.
	/// </summary>
	public string price199;
	public string price299;
	public string price399;
	public string price499;
	public string price599;
	
	/// <summary>
	/// Offer labels, filled by SetTexts and drawn on the wide row buttons of the three offer
	/// tables.
	/// </summary>
	public string getOneHintStr;
	public string getTwoHintStr;
	public string getThreeHintStr;
	public string getFiveHintsStr;
	public string getTenHintsStr;
	public string permanentLiveStr;
	public string two_permanentLiveStr;
	public string two_permanentLivePlusHintStr;
	/// <summary>
	/// Header text used with the best-offer table.
	/// </summary>
	public string TheBestOfferStr;
	public string RemoveAds;
	public string RemoveAdsPlusHint;
	public string RemoveAdsPlusTwoHints;
	public string removeAdsPlusFiveHints;
	/// <summary>
	/// Labels of the free video rows, whose price tags show a fixed "0.00".
	/// </summary>
	public string videoAdStr;
	public string videoAdHintStr;
	
	/// <summary>
	/// Text placed before and after offerID in the note button under the panel.
	/// </summary>
	public string noteStrOffers;
	public string noteStrOffersTextStr;
	/// <summary>
	/// Header texts for the regular table and the every-third table.
	/// </summary>
	public string buyNowAndSaveOffers;
	public string videoAdOffers;
	
	// Use this for initialization
	void Start () {				
		// On the first activation Unity calls Awake, then OnEnable, then Start, so the sizes and
		// texts set here are ready before the first OnGUI pass even though OnEnable has already
		// run. The interstitial is prepared here so the video buttons have it to fall back on when
		// neither AdColony zone has a video.
		TapForTap.PrepareInterstitial();
		
		// The panel size follows the sum of both screen sides. At 1280x720, mainMenuSize = 2000 /
		// 3.25 ≈ 615 px and buttonSize ≈ 615 / 5.25 ≈ 117 px. Every rectangle in OnGUI is built
		// from these two values, so the whole layout scales as one piece.
		mainMenuSize = (Screen.width + Screen.height)/3.25f;
		buttonSize = mainMenuSize /5.25f;
		
		// Puts the slide offset a full screen width to the right, so nothing sits in its final
		// place until OnGUI eases the offset to zero.
		leftGroup_left = Screen.width;
		
		// Each font is rescaled from its Inspector size passed to the helper. Start runs only once
		// per component, so the scaling is applied a single time.
		buttonGui.fontSize = Helper.FontSizeBasedOnScreenWidth (buttonGui.fontSize);
		buyGuiBtnConfirm.fontSize = Helper.FontSizeBasedOnScreenWidth (buyGuiBtnConfirm.fontSize);
		textStyleGui.fontSize = Helper.FontSizeBasedOnScreenWidth (textStyleGui.fontSize);

		// Labels and prices come from TextManager here, before the first OnGUI pass reads them.
		SetTexts ();
	}
	
	void Awake () {
		// Publishes this component as the shared instance. Awake runs before OnEnable and Start,
		// so the static field is set as soon as the object loads.
		instance = this;
	}
	
	/// <summary>
	/// Copies each localized string from TextManager into its public field, one key per field. It
	/// is called only from Start, so later changes to TextManager's text are not copied into these
	/// fields unless this method runs again.
	/// </summary>
	void SetTexts () {
		getOneHintStr = TextManager.GetText ("getOneHint");
		getTwoHintStr = TextManager.GetText ("getTwoHints");
		getThreeHintStr = TextManager.GetText ("getThreeHints");
		getFiveHintsStr = TextManager.GetText ("getFiveHints");
		getTenHintsStr = TextManager.GetText ("getTenHints");
		
		price099 = TextManager.GetText ("price099");
		price199 = TextManager.GetText ("price199");
		price299 = TextManager.GetText ("price299");
		price399 = TextManager.GetText ("price399");
		price499 = TextManager.GetText ("price499");
		price599 = TextManager.GetText ("price599");
		
		permanentLiveStr = TextManager.GetText ("PermanentLive");
		two_permanentLiveStr = TextManager.GetText ("two_permanentLives");
		two_permanentLivePlusHintStr = TextManager.GetText ("two_permanentLivesPlusHint");
		
		RemoveAds = TextManager.GetText ("RemoveAds");
		RemoveAdsPlusHint = TextManager.GetText ("RemoveAdsPlusHint");
		RemoveAdsPlusTwoHints = TextManager.GetText ("RemoveAdsPlusTwoHints");
		removeAdsPlusFiveHints = TextManager.GetText ("RemoveAdsPlusFiveHints");
		
		// Both video labels share the same fallback chain of ad sources in OnGUI.
		videoAdStr = TextManager.GetText ("videoAd");
		videoAdHintStr = TextManager.GetText ("videoAdHint");
		
		// Shown with offerID between them in the note button under the panel.
		noteStrOffers = TextManager.GetText ("noteSpecialOffers");
		noteStrOffersTextStr = TextManager.GetText ("noteSpecialOffersText");
		
		// One header text for each of the three header branches in OnGUI.
		buyNowAndSaveOffers = TextManager.GetText ("buyNowAndSaveOffers");
		videoAdOffers = TextManager.GetText ("videoAdOffers");
		TheBestOfferStr = TextManager.GetText ("TheBestOffer");
	}
	
	/// <summary>
	/// Runs every time the panel is switched on and decides whether it stays on. Callbacks are
	/// attached and the map is paused before the decision, because the early return below disables
	/// the component. That runs OnDisable, which switches the map back on and restarts its
	/// movement, so each enable leaves the map in a consistent state.
	/// </summary>
	void OnEnable(){
		// Called when this script object is made enabled	
		AdColony.OnVideoFinished = OnVideoFinished;
	
		// A new MyInterstitialListener is created and given to TapForTap on every enable. The
		// video-finished handler set just above is a plain assignment, so it replaces any handler
		// registered before.
		MyInterstitialListener listener = new MyInterstitialListener();
 		TapForTap.setInterstitiallListener(listener);
		
		// The map is paused and its component switched off while the panel is up; OnDisable undoes
		// both.
		MapScript.instance.PauseMap ();
		MapScript.instance.enabled = false;
		
		// gamesPlayed starts at 0, so the first enable makes it 1. Nothing in this class saves it.
		gamesPlayed++;
		
		// The TapForTap banner is created for non-paying users on every enable, before the
		// decision below, so it is created even when the panel then closes at once.
		if(!GlobalVars.instance.paidForFull) {
			TapForTap.CreateAdView(TapForTapVerticalAlignment.Bottom, TapForTapHorizontalAlignment.Center);
		}
		// && binds tighter than ||. The panel closes if the user has paid, or if the count is not
		// a multiple of three and Random.Range(0, 3), which returns 0, 1 or 2, gave 1 or 2.
		// Traced: counts 1 and 2 each stay open one time in three, count 3 always stays open, and
		// the cycle repeats at 4, 5 and 6.
		if(GlobalVars.instance.paidForFull || Random.Range (0, 3) >= 1 && gamesPlayed%3 !=0) {
			this.enabled = false;
			return;
		}
		// The integer overload of Random.Range excludes max. With min at its default 0 and max at
		// 8, offerID runs from 0 to 7, one value for each case in the three switch blocks of
		// OnGUI.
		offerID = Random.Range (min, max);
		// On a count not divisible by 3, a one-in-three chance that the header button shows the
		// best-offer text, and that the best-offer table is drawn.
		if(Random.Range (0, 3) == 0) {
			// This is also set on multiples of three, but there the every-third branches in OnGUI
			// take priority and the flag has no effect.
			IsBestOffer = true;
		} else {
			IsBestOffer = false;
		}
		// Restarts the slide-in from one screen width to the right, as on the first showing.
		leftGroup_left = Screen.width;
		// currentTime is the clock for the Lerp in OnGUI; zeroing it together with the offset
		// starts the easing from the beginning.
		currentTime = 0;
	}
	
	/// <summary>
	/// Runs whenever the panel is switched off, whether by the close button, Escape, a finished
	/// video or the early return in OnEnable, and gives control back to the map.
	/// </summary>
	void OnDisable () {
		MapScript.instance.enabled = true;	
		MapScript.instance.StartMove ();
	}
	
	/// <summary>
	/// IMGUI calls this once per GUI event, often several times a frame. Every rectangle and button
	/// is rebuilt on each call, and a button returns true only on the call that handles the click.
	/// Draw order sets stacking: backdrop first, then title and header, then the group with the
	/// panel background, close button and offer rows on top.
	/// </summary>
	void OnGUI(){
		// Escape closes the panel the same way the close button does, through OnDisable.
		if(Input.GetKeyDown (KeyCode.Escape)) {
			this.enabled = false;	
		}
		
        // While the offset is above zero, time accumulates and Mathf.Lerp, which clamps its factor
        // to 0..1, eases the offset from Screen.width to 0. The factor reaches 1 once currentTime
        // * 0.9 reaches 1, after about 1.11 s. Example at width 1280: currentTime 0.5 gives factor
        // 0.45 and offset 1280 - 1280 × 0.45 = 704.
        if(leftGroup_left > 0) {
			currentTime += Time.deltaTime;
            leftGroup_left = Mathf.Lerp(Screen.width, 0, currentTime * 0.9f);
        }
		
		// The two screen-wide backdrop copies close in like doors. The right one starts at x =
		// width/2 + offset and the left one ends at width/2 - offset, so at offset 0 they meet in
		// the middle and together cover 0 to width.
		GUI.DrawTexture(new Rect(Screen.width/2+leftGroup_left, 0, Screen.width, Screen.height), bgTexture);
		GUI.DrawTexture(new Rect(0- Screen.width/2-leftGroup_left, 0, Screen.width, Screen.height), bgTexture);
		
		// The title is centred horizontally and drops in from above. Its y is mainMenuSize × 0.13
		// minus the offset, so at mainMenuSize 615 it rests about 80 px from the top once the
		// slide ends.
		GUI.DrawTexture(new Rect(Screen.width / 2 - mainMenuSize*0.9f*0.5f,  mainMenuSize - mainMenuSize*0.87f - leftGroup_left,  mainMenuSize*0.9f, mainMenuSize/3.25f), OfferOfTheDayGui);
		
		
		// The header buttons have empty bodies and work as labels. Their three conditions match
		// the three offer tables below: regular, best offer, and every-third, which uses the video
		// text.
		if(!IsBestOffer && gamesPlayed%3 !=0) {
				if(GUI.Button(new Rect(mainMenuSize/1.8f, mainMenuSize - mainMenuSize*0.825f - leftGroup_left, buttonSize*0.75f, buttonSize*0.75f), buyNowAndSaveOffers, textStyleGui)) {
				
				}
		} else if(IsBestOffer && gamesPlayed%3 !=0) {
				if(GUI.Button(new Rect(mainMenuSize/1.8f, mainMenuSize - mainMenuSize*0.825f - leftGroup_left, buttonSize*0.75f, buttonSize*0.75f), TheBestOfferStr, textStyleGui)) {
				
				}
		} else {
				if(GUI.Button(new Rect(mainMenuSize/1.8f, mainMenuSize - mainMenuSize*0.825f - leftGroup_left, buttonSize*0.75f, buttonSize*0.75f), videoAdOffers, textStyleGui)) {

				}
		}
		
		
		// Everything up to EndGroup is placed relative to this group. The group is centred on
		// screen, shifted right by the slide offset, and is mainMenuSize wide by 1.5 ×
		// mainMenuSize tall. BeginGroup and EndGroup must stay paired on every pass.
		GUI.BeginGroup(new Rect(Screen.width / 2 - mainMenuSize/2 + leftGroup_left, Screen.height/2 - mainMenuSize/1.8f, mainMenuSize, mainMenuSize*1.5f), string.Empty);
		
	        // The note concatenates the two note strings around offerID, so it shows a number from
	        // 0 to 7. It sits at 1.2 × mainMenuSize, just below the panel background, and its
	        // empty body makes it a label.
	        if(GUI.Button(new Rect(mainMenuSize - mainMenuSize*0.935f, mainMenuSize * 1.2f, buttonSize*0.75f, buttonSize*0.75f), noteStrOffers+offerID+noteStrOffersTextStr , textStyleGui)) {
			
			}
		
		// The panel background adds the slide offset again on top of the group's own shift. It
		// therefore travels twice as far as the buttons and lines up with them only when the
		// offset reaches 0. It is drawn before the close button and offer rows so they stack above
		// it.
		GUI.DrawTexture(new Rect(mainMenuSize*0.025f+leftGroup_left, mainMenuSize*0.025f, mainMenuSize*0.95f, mainMenuSize*1.15f), buyInfoBgGui);
	
		//Close btn
	    if(GUI.Button(new Rect(mainMenuSize-buttonSize*0.75f, 0, buttonSize*0.75f, buttonSize*0.75f), string.Empty, closeBtn)) {
			// Closing runs OnDisable, which resumes the map; the rest of this pass still draws,
			// because nothing returns here.
			this.enabled = false;
		}
		
		// Regular table, used when the count is not a multiple of three and IsBestOffer is false.
		// Each case draws three rows, each a wide label button with a narrow price tag at the same
		// x. At mainMenuSize 615 and buttonSize 117 the wide buttons start at y ≈ 141, 316 and 475
		// and the tags at y ≈ 114, 292 and 454. Each tag overlaps the top of its row and, being
		// drawn later, stays visible above it.
		if(!IsBestOffer && gamesPlayed%3 !=0) {
			switch (offerID) {
				// One hint at price099 calls Buy1Hints, five hints at price299 calls Buy5Hints,
				// and getTenHintsStr at price399 calls Buy_five_hints_one_live.
				case 0:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getOneHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buy5Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buy5Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTenHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buy_five_hints_one_live ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buy_five_hints_one_live ();
			}
				break;
				
				
				// permanentLiveStr calls Buyone_permanent. two_permanentLiveStr with price599
				// calls Buytwo_permanent, and two_permanentLivePlusHintStr with price599 calls
				// Buytwo_permanent_hint.
				case 1:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), permanentLiveStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buyone_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
				
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), two_permanentLiveStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buytwo_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price599, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buytwo_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), two_permanentLivePlusHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buytwo_permanent_hint ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price599, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buytwo_permanent_hint ();
			}
				break;
				
				// The first row sells one hint at price099 through Buy1Hints. The two remove-ads
				// rows call BuyFullGame and BuyFullGameHint, both at price399.
				case 2:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getOneHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			// Because of short-circuiting, GUI.Button is not called at all while paidForFull is
			// true, so the row is neither drawn nor clickable. If the flag becomes true while the
			// panel is open, the row disappears on the next pass.
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
						InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
						InAppPurchases.instance.BuyFullGameHint ();
			}
				break;
				
				// All three rows are guarded by paidForFull. RemoveAdsPlusHint at price499 calls
				// BuyFullGameHint, RemoveAdsPlusHint at price399 calls BuyFullGameHint399, and
				// RemoveAds at price499 calls BuyFullGame.
				case 3:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price499, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price499, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGame ();
			}
				break;
				
				// Hint bundles: getTwoHintStr at price099 calls buy_two_hints099, getThreeHintStr
				// at price199 calls buy_three_hints199, and getFiveHintsStr at price199 calls
				// buy_five_hints199.
				case 4:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getThreeHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
				break;
				
				// All rows are guarded by paidForFull and priced at price399. They call
				// BuyFullGame, BuyFullGameHint399 and buy_full_game_two_hint399, in that order.
				case 5:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusTwoHints, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_full_game_two_hint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_full_game_two_hint399 ();
			}
				break;
				
				// A guarded remove-ads row at price399 calls BuyFullGameHint399, followed by two
				// free video rows labelled videoAdStr and videoAdHintStr.
				case 6:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdStr, buyGuiBtnConfirm)) {
				// Zone 1 is tried first, then zone 2, and the TapForTap interstitial prepared in
				// Start comes last. Only the AdColony paths lead to OnVideoFinished through the
				// handler set in OnEnable.
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			// A fixed "0.00" text fills the price slot of the video row; with an empty body it
			// acts as a label.
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
					break;
				
				// One hint at price099 calls Buy1Hints, two hints at price099 calls
				// buy_two_hints099, and five hints at price199 calls buy_five_hints199.
				case 7:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getOneHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
				break;
			}
		} else if(gamesPlayed%3 ==0) {
			switch (offerID) {
				// RemoveAds at price499 calls BuyFullGame. Below it come a videoAdHintStr video
				// row and a second RemoveAds row at price399 that calls BuyFullGameHint399. Both
				// remove-ads rows are guarded by paidForFull.
				case 0:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGame ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price499, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGame ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
				break;
				
				// The RemoveAds and RemoveAdsPlusHint rows, both guarded and priced at price399,
				// call BuyFullGameHint399 around a videoAdStr video row.
				case 1:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.BuyFullGameHint399 ();
			}
				break;
				
				// A guarded RemoveAdsPlusHint row at price399 calls BuyFullGameHint399, followed
				// by videoAdStr and videoAdHintStr video rows.
				case 2:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
				break;
				
				// A removeAdsPlusFiveHints row with a price599 tag, followed by videoAdHintStr and
				// videoAdStr video rows.
				case 3:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), removeAdsPlusFiveHints, buyGuiBtnConfirm)) {
				
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price599, buyGuiBtnConfirm)) {
				
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
				break;
				
				// A guarded RemoveAds row at price399 calls BuyFullGameHint399. It is followed by
				// a videoAdHintStr video row and a RemoveAdsPlusTwoHints row with a price399 tag.
				case 4:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusTwoHints, buyGuiBtnConfirm)) {
				
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
			}
				break;
				
				// A removeAdsPlusFiveHints row with a price399 tag, a videoAdHintStr video row,
				// and a RemoveAdsPlusHint row that calls BuyFullGameHint399 while paidForFull is
				// false.
				case 5:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), removeAdsPlusFiveHints, buyGuiBtnConfirm)) {

			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
			}
				break;
				
				// A guarded RemoveAdsPlusHint row with a price499 tag calls BuyFullGameHint399,
				// followed by videoAdHintStr and videoAdStr video rows.
				case 6:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusHint, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price499, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
				break;
				
				// A guarded RemoveAds row at price399 calls BuyFullGameHint399, followed by two
				// video rows that both use videoAdHintStr.
				case 7:
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAds, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
				InAppPurchases.instance.BuyFullGameHint399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), videoAdHintStr, buyGuiBtnConfirm)) {
				if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_1")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_1");
				} else if(AdColony.IsVideoAvailable("ADCOLONY_ZONE_ID_2")) {
					AdColony.ShowVideoAd("ADCOLONY_ZONE_ID_2");
				} else {
					TapForTap.ShowInterstitial();
				}
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), "0.00", buyGuiBtnConfirm)) {
			}
			break;
			}
		} else {
						// Best-offer table, reached only when IsBestOffer is true and the count is
						// not a multiple of three. It has no video rows; its layouts sell hint and
						// permanent-life bundles, with removeAdsPlusFiveHints in cases 3 and 5 and
						// RemoveAdsPlusTwoHints in case 7.
						switch (offerID) {
				// Two hints at price099 calls buy_two_hints099, five hints at price199 calls
				// buy_five_hints199, and ten hints at price299 calls buy_ten_hints299.
				case 0:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTenHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
				break;
				
				// permanentLiveStr at price299 calls Buyone_permanent, two_permanentLiveStr at
				// price599 calls Buytwo_permanent, and two_permanentLivePlusHintStr calls
				// Buytwo_permanent_hint.
				case 1:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), permanentLiveStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buyone_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buyone_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), two_permanentLiveStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buytwo_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price599, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buytwo_permanent ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), two_permanentLivePlusHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.Buytwo_permanent_hint ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price599, buyGuiBtnConfirm)) {
			}
				break;
				
				// Two hints at price099, three hints at price199 and five hints at price199,
				// through buy_two_hints099, buy_three_hints199 and buy_five_hints199.
				case 2:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getThreeHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
				break;
				
				// Two hints at price099 and five hints at price199, then removeAdsPlusFiveHints at
				// price399 through remove_ads_plus_five_hints399. That last row has no paidForFull
				// guard.
				case 3:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), removeAdsPlusFiveHints, buyGuiBtnConfirm)) {
					InAppPurchases.instance.remove_ads_plus_five_hints399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.remove_ads_plus_five_hints399 ();
			}
				break;
				
				// Same rows as case 0 of this table: two, five and ten hints at price099, price199
				// and price299.
				case 4:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTenHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
				break;
				
				// Three hints at price199 and ten hints at price299, then removeAdsPlusFiveHints
				// at price399 through remove_ads_plus_five_hints399.
				case 5:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getThreeHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getTenHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price299, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_ten_hints299 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), removeAdsPlusFiveHints, buyGuiBtnConfirm)) {
					InAppPurchases.instance.remove_ads_plus_five_hints399 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.remove_ads_plus_five_hints399 ();
			}
				break;
				
				// Same rows as case 2 of this table: two, three and five hints.
				case 6:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getTwoHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.buy_two_hints099 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getThreeHintStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_three_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
				break;
				
				// One hint at price099 calls Buy1Hints and five hints at price199 calls
				// buy_five_hints199. A RemoveAdsPlusTwoHints row at price399, guarded by
				// paidForFull, calls buy_full_game_two_hint399.
				case 7:
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), getOneHintStr, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/3 - buttonSize)*1.3f, buttonSize, buttonSize*0.45f), price099, buyGuiBtnConfirm)) {
				InAppPurchases.instance.Buy1Hints ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.75f/2)*1.2f, buttonSize*3, buttonSize*0.95f), getFiveHintsStr, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2-buttonSize*0.55f)*1.2f, buttonSize, buttonSize*0.45f), price199, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_five_hints199 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.75f)*1.2f, buttonSize*3, buttonSize*0.95f), RemoveAdsPlusTwoHints, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_full_game_two_hint399 ();
			}
			if(!GlobalVars.instance.paidForFull && GUI.Button(new Rect(mainMenuSize/2-buttonSize*3*0.5f, (mainMenuSize/2+buttonSize*0.6f)*1.2f, buttonSize, buttonSize*0.45f), price399, buyGuiBtnConfirm)) {
					InAppPurchases.instance.buy_full_game_two_hint399 ();
			}
				break;
			}
		}
		
		// Closes the group opened before the note button. It runs on every pass because no branch
		// above returns early.
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Handler given to AdColony in OnEnable. It increments the hint count and writes it straight
	/// to PlayerPrefs under "hintsLeft", so the stored value matches the new count. It then
	/// switches on HintRewardScript before disabling this panel, whose OnDisable resumes the map.
	/// </summary>
	void OnVideoFinished ()
	{
		GlobalVars.instance.hintsLeft++;
		PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
		HintRewardScript.instance.enabled = true;
		this.enabled = false;
    }
			
}
