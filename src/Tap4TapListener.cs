/*
 * Writes a debug log line whenever its onDismiss method is called.
 */
using UnityEngine;

public class Tap4TapListener : MonoBehaviour 
{
	public void onDismiss()
	{
		Debug.Log("Called my interstitial listener OnDismiss");
	}
}
