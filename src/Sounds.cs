/*
 * Singleton that plays each of its assigned clips once through this object's AudioSource, so
 * overlapping sounds do not cut each other off.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
	
	public static Sounds instance;
	
	public AudioClip clickSound;
	public AudioClip sliderSound;
	public AudioClip winLevelSound;
	public AudioClip loseLevelSound;
	public AudioClip ballsHitSound;
	
	void Awake()
	{
		instance=this;
	}
	
	public void PlayClickSound()
	{
		// Each method does nothing if the AudioSource or its clip is missing.
		if (audio && clickSound) 
		{
			audio.PlayOneShot (clickSound);
		}
	}
	
	public void PlaySliderSound()
	{
		if (audio && sliderSound) 
		{
			audio.PlayOneShot (sliderSound);
		}
	}
	
	
	public void PlayWinLevelSound()
	{
		if (audio && winLevelSound) 
		{
			audio.PlayOneShot (winLevelSound);
		}
	}
	public void PlayLoseLevelSound()
	{
		if (audio && loseLevelSound) 
		{
			audio.PlayOneShot (loseLevelSound);
		}
	}
	
	public void PlayBallsHitSound()
	{
		if (audio && ballsHitSound) 
		{
			audio.PlayOneShot (ballsHitSound);
		}
	}
	
}
