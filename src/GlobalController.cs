/*
 * On Escape it closes a closable popup, or else toggles pause in a level, leaves the shop or
 * options for the map, or asks to exit.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour 
{	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// A true result means a popup closed, and then the map is re-enabled and unpaused.
			if(!MessageBox.instance.CloseClosablePopUps())
			{
				GameObject gameSceneObj = GameObject.Find("GameSceneRootObject");
				if(gameSceneObj)
				{
					// Pause does not toggle while the out-of-moves game over popup is showing.
					if(!MessageBox.instance.showGameOverOutOfMoves)
					{
						MessageBox.instance.CloseAllPopUps();
						if(InGameGUI.instance.pauseScript.enabled)
						{
							InGameGUI.instance.pauseScript.enabled = false;
						}
						else
						{
							InGameGUI.instance.pauseScript.enabled = true;
						}
					}
				}
				else if(ShopMenuScript.instance.enabled || optionsScript.instance.enabled)
				{
					ShopMenuScript.instance.enabled = false;
					optionsScript.instance.enabled = false;
					MapScript.instance.enabled = true;
				}
				else
				{
					MessageBox.instance.ShowExitGamePopUp();
				}
			}
			else
			{
				MapScript.instance.enabled = true;
				MapScript.instance.UnPauseMap();
			}
		}
	}
}
