/*
 * Handles the interstitial callbacks; only dismissal acts, adding one saved hint, enabling the
 * hint-reward script and disabling the offers script.
 */
using UnityEngine;

public class MyInterstitialListener : ITapForTapInterstitial
{
	public void OnReceive()
	{
		
	}
	
	public void OnTap()
	{
		
	}
	
	public void OnShow()
	{
		
	}
	
	public void OnFail (string failText)
	{
		
	}

    public void OnDismiss()
    {
        GlobalVars.instance.hintsLeft ++;
        PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
        HintRewardScript.instance.enabled = true;
        OffersScript.instance.enabled = false;
    }
}
