/*
 * Holds game-wide settings and progress in one scene object that publishes itself as a static
 * instance in Awake. Awake restores the purchase, sound, music and level flags from PlayerPrefs.
 * Start then loads maxLives before the lives state, because the lives state is compared against
 * and clamped to maxLives. Update regenerates one life per 600 seconds while below the maximum and
 * counts play time toward the trial limit. Pausing or quitting saves lives, hints, timers and
 * sound flags with a timestamp, and resuming credits lives for the time spent away.
 */
using System;
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake and read by other scripts; if several instances awake, the last one wins.
	/// </summary>
	public static GlobalVars instance;

	private bool _soundOn = true;

	private bool _musicOn = true;

	public float totalPlayTime = 0f;

	public bool trialPeriodEnded = false;

	public bool paidForFull = false;

	public int levelReached = 0;

	public int hintsLeft = 0;

	/// <summary>
	/// Seconds of totalPlayTime after which Update sets trialPeriodEnded.
	/// </summary>
	public int trialPeriodTime = 3600;

	/// <summary>
	/// Seconds left until the next life; it only counts down while livesLeft is below maxLives.
	/// </summary>
	public float lifeCounter = 600f;

	public float lifeCounterFull = 600f;

	public int livesLeft = 5;

	public int maxLives = 5;

	public bool soundOn
	{
		get
		{
			return this._soundOn;
		}
		set
		{
			if (this._soundOn != value)
			{
				// Only AudioSources that exist at the moment of the change are affected; sources
				// created later keep their own volume.
				AudioSource[] audioSourceArray = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
				for (int i = 0; i < audioSourceArray.Length; i++)
				{
					AudioSource audioSource = audioSourceArray[i];
					if (audioSource.name != "SoundMusic")
					{
						// Volume is forced to 0 or 1, so any other volume set on a source is
						// replaced.
						audioSource.volume = !value ? 0 : 1;
					}
				}
			}
			// Because the field starts true, a stored false in Awake mutes the sources, while a
			// stored true leaves them untouched.
			this._soundOn = value;
		}
	}

	public bool musicOn
	{
		get
		{
			return this._musicOn;
		}
		set
		{
			if (this._musicOn != value)
			{
				// Needs an object named "SoundMusic" carrying an AudioSource whenever the value
				// actually changes.
				GameObject.Find("SoundMusic").GetComponent<AudioSource>().volume = !value ? 0 : 1;
			}
			this._musicOn = value;
		}
	}

	public GlobalVars()
	{
	}

	private void Awake()
	{
		GlobalVars.instance = this;
		// A stored 1 means true; any other value, including the missing-key default of 0, means
		// false.
		this.paidForFull = (PlayerPrefs.GetInt("paidForFull", 0) != 1 ? false : true);
		this.soundOn = (PlayerPrefs.GetInt("soundOn", 1) != 1 ? false : true);
		this.musicOn = (PlayerPrefs.GetInt("musicOn", 1) != 1 ? false : true);
		this.levelReached = PlayerPrefs.GetInt("levelReached", 0);
		// Pushes the loaded level to the StarCount and RemoveCloudScript objects already in the
		// scene.
		this.CheckLevelReached();
	}

	public void CheckLevelReached()
	{
		StarCount[] starCountArray = UnityEngine.Object.FindObjectsOfType(typeof(StarCount)) as StarCount[];
		for (int i = 0; i < starCountArray.Length; i++)
		{
			starCountArray[i].OnEnable();
		}
		RemoveCloudScript[] removeCloudScriptArray = UnityEngine.Object.FindObjectsOfType(typeof(RemoveCloudScript)) as RemoveCloudScript[];
		for (int j = 0; j < removeCloudScriptArray.Length; j++)
		{
			removeCloudScriptArray[j].CheckLevelReached();
		}
	}

	private void Start()
	{
		AndroidPurchases.Load();
		this.maxLives = PlayerPrefs.GetInt("maxLives", 5);
		// Writing the value back makes sure the key exists, with 5 as the first value.
		PlayerPrefs.SetInt("maxLives", this.maxLives);
		this.LoadApplicationState();
		FacebookDriver.instance.SetTexts();
	}

	private void Update()
	{
		if (this.livesLeft < this.maxLives)
		{
			this.lifeCounter -= Time.deltaTime;
			if (this.lifeCounter <= 0f)
			{
				Game.AddLive();
				this.lifeCounter = 600f;
			}
		}
		this.totalPlayTime += Time.deltaTime;
		// The flag is only ever set here, never cleared.
		if (this.totalPlayTime >= (float)this.trialPeriodTime && !this.trialPeriodEnded)
		{
			this.trialPeriodEnded = true;
		}
	}

	private void OnApplicationQuit()
	{
		this.SaveApplicationState();
	}

	public void SetAllTexts()
	{
		if (MapScript.instance)
		{
			MapScript.instance.SetTexts();
		}
		if (Board.instance)
		{
			Board.instance.SetTexts();
		}
		if (InGameGUI.instance)
		{
			InGameGUI.instance.SetTexts();
		}
		if (PauseMenuScript.instance)
		{
			PauseMenuScript.instance.SetTexts();
		}
	}

	private void OnDestroy()
	{
		AndroidPurchases.StopInAppBilling();
	}

	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// Pausing saves the state with a timestamp, and resuming reloads it, so lives
			// regenerate while the app is in the background.
			this.SaveApplicationState();
		}
		else
		{
			this.LoadApplicationState();
		}
	}

	private void SaveApplicationState()
	{
		// Read back in LoadApplicationState to measure how long the app was away.
		PlayerPrefs.SetString("quitTime", DateTime.Now.ToString());
		PlayerPrefs.SetFloat("totalPlayTime", this.totalPlayTime);
		PlayerPrefs.SetInt("hintsLeft", this.hintsLeft);
		PlayerPrefs.SetInt("livesLeft", this.livesLeft);
		PlayerPrefs.SetFloat("lifeCounter", this.lifeCounter);
		PlayerPrefs.SetInt("soundOn", (!this.soundOn ? 0 : 1));
		PlayerPrefs.SetInt("musicOn", (!this.musicOn ? 0 : 1));
	}

	private void LoadApplicationState()
	{
		this.totalPlayTime = PlayerPrefs.GetFloat("totalPlayTime", 0f);
		this.livesLeft = PlayerPrefs.GetInt("livesLeft", 5);
		string savedQuitTime = PlayerPrefs.GetString("quitTime", string.Empty);
		// Lives are credited only when a quit time was saved and lives are below the maximum.
		if (savedQuitTime != string.Empty && this.livesLeft < this.maxLives)
		{
			this.lifeCounter = PlayerPrefs.GetFloat("lifeCounter", this.lifeCounterFull);
			DateTime quitTime = Convert.ToDateTime(savedQuitTime);
			float totalSeconds = (float)DateTime.Now.Subtract(quitTime).TotalSeconds;
			// Example with lifeCounterFull 600, saved lifeCounter 200 and 1500 seconds away: 1300
			// seconds remain after the first life, the counter becomes 600 - 1300 % 600 = 500, and
			// extraLives adds 1300 / 600 = 2, giving 3 lives before the clamp.
			if (totalSeconds >= this.lifeCounter)
			{
				totalSeconds -= this.lifeCounter;
				this.livesLeft++;
				this.lifeCounter = this.lifeCounterFull - totalSeconds % this.lifeCounterFull;
			}
			else
			{
				// Example: 50 seconds away with 200 left leaves 150, and extraLives is then 0.
				this.lifeCounter -= totalSeconds;
			}
			int extraLives = (int)(totalSeconds / this.lifeCounterFull);
			this.livesLeft += extraLives;
			this.livesLeft = Mathf.Clamp(this.livesLeft, 0, this.maxLives);
		}
		// Clearing the timestamp stops a second load without a save from crediting the same time
		// again.
		PlayerPrefs.SetString("quitTime", string.Empty);
		PlayerPrefs.SetInt("livesLeft", this.livesLeft);
		this.hintsLeft = PlayerPrefs.GetInt("hintsLeft", 0);
	}
}
