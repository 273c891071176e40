/*
 * Covers the screen with four strips that slide in from the right. While the screen is covered it
 * loads or swaps content, and on FadeOut it slides the strips off to the right. Each of the three
 * FadeIn methods picks what happens under the cover: load a named scene additively and hide the
 * map, reload GameScene, or show the map again. FadeOut does nothing until the cover is complete.
 */
using UnityEngine;

public class FadeScene : MonoBehaviour
{
	public static FadeScene instance;
	public GameObject mapRootObject;
	public Texture2D fadeTexture;
	public Texture2D loadbgTexture;
	private float timer = 0f;
	/// <summary>
	/// Used for both directions. Only FadeOut changes it, so later fade-ins reuse the last fade-out
	/// time.
	/// </summary>
	private float fadeTime = 1f;
	private float fadeDelay = 0.25f;
	private string levelToLoad = string.Empty;
	private float fadeTextureHeight;
	private int numOfTextures = 4;
	private bool fadeIn = false;
	private bool fadeOut = false;
	public bool fadedIn = false;
	private bool restartLevel = false;
	private bool backToMap = false;
	private bool isLoaded = false;

	void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// On a 1000 pixel high screen each of the four strips is 250 pixels; a height that four
		// does not divide gives fractional strips that still cover the screen.
		fadeTextureHeight = Screen.height / (float)numOfTextures;
	}

	public void FadeInLevel(string levelToLoad)
	{
		timer = 0f;
		fadeIn = true;
		fadeOut = false;
		fadedIn = false;
		isLoaded = false;
		this.levelToLoad = levelToLoad;
	}

	public void FadeInBackToMap()
	{
		timer = 0f;
		fadeIn = true;
		fadeOut = false;
		fadedIn = false;
		backToMap = true;
		isLoaded = false;
	}

	public void FadeInRestartLevel()
	{
		timer = 0f;
		fadeIn = true;
		fadeOut = false;
		fadedIn = false;
		restartLevel = true;
		isLoaded = false;
	}

	public void FadeOut(float timeToFade)
	{
		if(!fadedIn)
		{
			return;
		}
		fadeTime = timeToFade;
		timer = 0f;
		fadeOut = true;
		fadeIn = false;
		fadedIn = false;
		isLoaded = false;
	}

	public void FadedIn()
	{
		fadeOut = false;
		fadeIn = false;
		fadedIn = true;
		isLoaded = true;
	}

	public void NotFadedIn()
	{
		fadeOut = false;
		fadeIn = false;
		fadedIn = false;
		isLoaded = false;
	}

	void OnGUI()
	{
		GUI.depth = 0;
		if(fadeIn)
		{
			for(int i = 0; i < numOfTextures; i++)
			{
				// Each strip starts fadeDelay later than the one above, because Lerp clamps a
				// negative factor to 0. With the defaults, strip 1 at timer 0.3 gets 0.05 / 0.25 +
				// 0.05 = 0.25, so it sits three quarters across; it is fully in at timer 0.45.
				GUI.DrawTexture(new Rect(Mathf.Lerp(Screen.width, 0f, ((timer - i * fadeDelay) / (fadeTime - ((numOfTextures - i) * fadeDelay))) + (timer - i * fadeDelay)), fadeTextureHeight * i, Screen.width, fadeTextureHeight), fadeTexture);
			}
			timer += Time.deltaTime;
			if(timer > fadeTime)
			{
				fadeIn = false;
				fadedIn = true;
			}
			GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.width / 3) / 2), (Screen.height / 2) - (Screen.width / 4), Screen.width / 3, Screen.width / 3), loadbgTexture);
		}
		else if(fadedIn)
		{
			for(int i = 0; i < numOfTextures; i++)
			{
				GUI.DrawTexture(new Rect(0f, fadeTextureHeight * i, Screen.width, fadeTextureHeight), fadeTexture);
			}
			GUI.DrawTexture(new Rect((Screen.width / 2) - ((Screen.width / 3) / 2), (Screen.height / 2) - (Screen.width / 4), Screen.width / 3, Screen.width / 3), loadbgTexture);
			// Runs on the first covered frame only. The old GameSceneRootObject is destroyed
			// before new content loads, then isLoaded blocks repeats. FadedIn sets isLoaded
			// itself, so calling it skips loading.
			if(!isLoaded)
			{
				GameObject gameSceneObj = GameObject.Find("GameSceneRootObject");
				if(gameSceneObj)
				{
					Destroy(gameSceneObj);
				}
				if(restartLevel)
				{
					Application.LoadLevelAdditive("GameScene");
					restartLevel = false;
				}
				else if(backToMap)
				{
					mapRootObject.SetActive(true);
				}
				else
				{
					Application.LoadLevelAdditive(levelToLoad);
					mapRootObject.SetActive(false);
				}
				isLoaded = true;
			}
		}
		else if(fadeOut)
		{
			for(int i = 0; i < numOfTextures; i++)
			{
				GUI.DrawTexture(new Rect(Mathf.Lerp(0f, Screen.width, ((timer - i * fadeDelay) / (fadeTime - ((numOfTextures - i) * fadeDelay))) + (timer - i * fadeDelay)), fadeTextureHeight * i, Screen.width, fadeTextureHeight), fadeTexture);
			}
			timer += Time.deltaTime;
			// backToMap is cleared only here, after the strips have left, and the offers script is
			// then enabled.
			if(timer > fadeTime)
			{
				if(backToMap)
				{
					OffersScript.instance.enabled = true;
					backToMap = false;
				}
				fadeOut = false;
			}
		}
	}
}
