using UnityEngine;


// *** This is only an example class file - pull your code out like this to work with ***
// *** mobile and iOS devices                                                         ***
public class Example : MonoBehaviour
{
	public FlurryAgent _FlurryAgent = null;


    void Start()
    {
		_FlurryAgent = new FlurryAgent();

    	// The placeholder key must be replaced with a real Flurry API key for sessions to be
    	// recorded.
    	_FlurryAgent.onStartSession( "YOUR_FLURRY_API_KEY" );

		_FlurryAgent.logEvent( "Application is opened" );

        _FlurryAgent.onPageView();
    }

    public void OnApplicationQuit()
    {
		// Ends the Flurry session opened in Start.
		_FlurryAgent.onEndSession();
    }
}
