/*
 * After a 0.1 second delay, registers its game object as a screen with the object named
 * VisualTAPSDK_MANAGER. It destroys itself if that object is missing at start or after the wait.
 */
using UnityEngine;
using System.Collections;

public class VisualTAPSDKScreenScript : MonoBehaviour {
	GameObject myManager;
	
	// Use this for initialization
	void Start () {
		myManager = GameObject.Find("VisualTAPSDK_MANAGER");
		
		if(myManager == null)
		{
			Destroy(this.gameObject);
		}
		else
		{
			StartCoroutine(SendDataToMgr());
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator SendDataToMgr()
	{
		yield return new WaitForSeconds(0.1f);
		
		if(myManager)
		{
			myManager.SendMessage("addScreen", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
