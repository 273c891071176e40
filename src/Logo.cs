/*
 * Splash screen: Start configures two ad libraries and starts a coroutine that loads the next
 * scene in build order after 3.5 seconds, while OnGUI fades a full-screen background in and draws
 * the logo over it.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour {
	
	public Texture logo;
	public Texture logo2;
	public Texture logoLoadingTexture;
	public bool isPressed;
	private float loaderVar;
	private float currentTime;
	public GUIStyle loadingGui;

	void Start(){
		AdColony.Configure("version:1.0,store:google", // Arbitrary app version and the store your app is hosted by  
		                   "YOUR_ADCOLONY_APP_ID",          // Adcolony app ID
		                   "YOUR_ADCOLONY_ZONE_ID");      // Zone ID
		TapForTap.initialize ("YOUR_TAPFORTAP_API_KEY");

       StartCoroutine(WaitThenLoadNextScene());

	isPressed = false;
}

void Update() {
      currentTime += Time.deltaTime * 0.5f;
    }

   void OnGUI() {
      // currentTime grows by 0.5 per second and alpha is half of it, so full opacity would come at
      // 4 seconds; when the scene changes at 3.5 seconds, alpha is about 0.875.
      GUI.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(0,1,currentTime * 0.5f));
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),logo2);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1);
				if(Screen.width/2 > 256){
				GUI.DrawTexture(new Rect(Screen.width/2-128,Screen.height/2-128,256,256),logo);
				}else{
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.width/4,Screen.height/2-Screen.width/4,Screen.width/2,Screen.width/2),logo);
				}
    }


// COROUTINE to wait and change scene
	IEnumerator WaitThenLoadNextScene(){
		
		yield return new WaitForSeconds(3.5f);
   
	    Application.LoadLevel(Application.loadedLevel + 1);
	}



}
