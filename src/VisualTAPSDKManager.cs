/*
 * Keeps one persistent game object that hosts the SDK manager component. It sets that component up
 * with the product ID through an Android Java call. It keeps the component's camera set to the
 * current main camera.
 */
using UnityEngine;

public class VisualTAPSDKManager : MonoBehaviour {
	public static VisualTAPSDK.VisualTAPManager mgr;
	public Camera mainCamera;
	public bool isDebugMode;
	public string productID = "PLEASE ENTER PRODUCT ID HERE";
	public string myFallbackURL = "http://www.visualtap.com";
	public bool showFallback = true;
	
	void Start () 
	{		
		if(string.IsNullOrEmpty(productID))
		{
			Debug.Log("PRODUCT ID MISSING - DESTROY MANAGER AND SCREENS");
			Destroy(this.gameObject);
			return;
		}
		// The object is renamed first so the search below can only find a different object that
		// already has the manager name. A later copy then destroys itself, and the first one
		// survives.
		this.gameObject.name = "MGR2";
		if(GameObject.Find("VisualTAPSDK_MANAGER"))
		{
			Destroy(this.gameObject);
			return;
		}


		
		this.gameObject.name = "VisualTAPSDK_MANAGER";
		DontDestroyOnLoad(this);
		mgr = this.gameObject.AddComponent<VisualTAPSDK.VisualTAPManager>();
		
		if(productID.Length > 0)
		{
			mgr.setProductID(productID, myFallbackURL, "ANDROID", "All", showFallback);
			AndroidJavaClass myJavaClass = new AndroidJavaClass("com.NEONFIVE.VisualTAPSDK.VisualTAPActivity");
			
			
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			// Starts the Java side with Unity's current activity and the product ID.
			myJavaClass.CallStatic("VisualTAPInit", currentActivity, productID);
			
			mgr.setDebug(isDebugMode);
		}
	}
	void Update()
	{
		// Each frame until a camera is set, it adopts the main camera through a name lookup and
		// SendMessage, which reaches setCamera on this object.
		if(mainCamera == null && Camera.mainCamera)
		{
			setStaticCamera(Camera.mainCamera);
		}
	}
	
	public void setCamera(Camera cam)
	{
		mainCamera = cam;
		if(mgr)
		{
			mgr.setCamera( cam );
		}
	}
	public static void setStaticCamera(Camera cam)
	{
		GameObject myMgr = GameObject.Find("VisualTAPSDK_MANAGER");
		if(myMgr)
		{
			myMgr.SendMessage("setCamera", cam, SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public void setInputEnabled(bool enabled)
	{
		if(mgr)
		{
			mgr.setInputEnabled(enabled);
		}
	}
}
