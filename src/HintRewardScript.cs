/*
 * Shows a modal panel announcing an awarded hint, drawn with immediate-mode GUI each frame while
 * the component is enabled. Enabling resets a timer, so the panel slides in from the right while
 * two background halves slide together and fade in. Either button disables the component, which
 * hides the panel. SetTexts sizes the layout from the screen width and loads localized strings,
 * and Start calls it because the sizes are zero until then.
 */
using UnityEngine;

public class HintRewardScript : MonoBehaviour
{
	public static HintRewardScript instance;

	public Texture2D bgTexture;

	public Texture2D pauseMenuBackgroundGui;

	public Texture2D HintTextureGui;

	public GUIStyle restartGui;

	public GUIStyle closeBtn;

	public GUIStyle textStyle;

	private string messageText;

	private string buttonText;

	private float leftGroup_left;

	private float currentTime;

	private float mainMenuSize;

	private float buttonSize;

	public HintRewardScript()
	{
	}

	private void Awake()
	{
		HintRewardScript.instance = this;
	}

	private void OnEnable()
	{
		// Each enable restarts the slide from a full screen width away, so every showing replays
		// the animation.
		this.leftGroup_left = Screen.width;
		this.currentTime = 0f;
	}

	private void OnGUI()
	{
		if (this.leftGroup_left > 0f)
		{
			this.currentTime += Time.deltaTime;
			// Lerp clamps its factor, so the offset reaches 0 after about 1.1 seconds (1 / 0.9)
			// and the timer then stops advancing.
			this.leftGroup_left = Mathf.Lerp(Screen.width, 0f, this.currentTime * 0.9f);
		}
		GUI.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, this.currentTime * 2f));
		// At offset 0 the right half covers x from W/2 to 3W/2 and the left half covers -W/2 to
		// W/2, so together they cover the screen; the 1.3 factor makes them travel farther than
		// the panel.
		GUI.DrawTexture(new Rect(Screen.width / 2 + this.leftGroup_left * 1.3f, 0f, Screen.width, Screen.height), this.bgTexture);
		GUI.DrawTexture(new Rect((0 - Screen.width / 2) - this.leftGroup_left * 1.3f, 0f, Screen.width, Screen.height), this.bgTexture);
		GUI.color = new Color(1f, 1f, 1f, 1f);
		// The group is 1.2 times as tall as it is wide, leaving room for the button below the
		// square background.
		GUI.BeginGroup(new Rect(Screen.width / 2 - this.mainMenuSize / 2f + this.leftGroup_left, Screen.height / 2 - this.mainMenuSize / 2f, this.mainMenuSize, this.mainMenuSize * 1.2f), string.Empty);
		GUI.DrawTexture(new Rect(this.mainMenuSize * 0.025f, this.mainMenuSize * 0.025f, this.mainMenuSize * 0.95f, this.mainMenuSize * 0.95f), this.pauseMenuBackgroundGui);
		GUI.DrawTexture(new Rect(this.mainMenuSize / 2f - this.mainMenuSize * 0.45f / 2f, this.mainMenuSize / 2f - this.mainMenuSize * 0.45f / 2f, this.mainMenuSize * 0.45f, this.mainMenuSize * 0.45f), this.HintTextureGui);
		GUI.Label(new Rect(this.mainMenuSize / 2f - this.buttonSize / 2f, this.mainMenuSize * 0.1f, this.buttonSize, this.buttonSize), this.messageText, this.textStyle);
		if (GUI.Button(new Rect(this.mainMenuSize / 2f - this.buttonSize * 1.59f / 2f, this.mainMenuSize - this.buttonSize * 1.2f / 2f, this.buttonSize * 1.59f, this.buttonSize * 0.8f), this.buttonText, this.restartGui))
		{
			// Disabling stops OnGUI, which closes the panel; the next enable restarts the
			// animation.
			base.enabled = false;
		}
		if (GUI.Button(new Rect(this.mainMenuSize - this.buttonSize * 0.75f, 0f, this.buttonSize * 0.75f, this.buttonSize * 0.75f), string.Empty, this.closeBtn))
		{
			base.enabled = false;
		}
		GUI.EndGroup();
	}

	public void SetTexts()
	{
		// On a 1000-pixel-wide screen the panel is 800 pixels wide and a button unit is about 178.
		this.mainMenuSize = Screen.width * 0.8f;
		this.buttonSize = this.mainMenuSize / 4.5f;
		// The current fontSize is fed back in, so each further call scales the already scaled size
		// again.
		this.textStyle.fontSize = Helper.FontSizeBasedOnScreenWidth(this.textStyle.fontSize);
		this.messageText = TextManager.GetText("hintAwarded");
		this.buttonText = TextManager.GetText("okay");
	}

	private void Start()
	{
		this.SetTexts();
	}
}
