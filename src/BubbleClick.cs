/*
 * Opens a level pop-up when a touch begins on a Bubble-tagged collider while no GUI control holds
 * input, taking the level number from the bubble's text mesh, then pauses the map.
 */
using UnityEngine;

public class BubbleClick : MonoBehaviour {
	void Update(){
		for (int i = 0; i < Input.touchCount; i ++) {
			if (Input.GetTouch(i).phase == TouchPhase.Began && GUIUtility.hotControl == 0) {
				Ray rayPoint = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit hit;
				if(Physics.Raycast(rayPoint, out hit) && hit.collider.tag == "Bubble"){					
					int levelNumber = System.Convert.ToInt32(hit.collider.transform.parent.GetComponentInChildren<TextMesh>().text);
					// Zero or less opens the tutorial; positive numbers are one-based, so bubble 3
					// uses challengeLevels[2].
					if (levelNumber > 0) {
						if (GlobalVars.instance.trialPeriodEnded && !GlobalVars.instance.paidForFull) {
							MessageBox.instance.ShowTrialPeriodEnded();
						}
						else {
							MessageBox.instance.LevelStartedPopUp(Levels.instance.challengeLevels[levelNumber - 1] as Level, levelNumber);
						}
						MapScript.instance.PauseMap();
					}
					else {
						MessageBox.instance.TutorialLevelPopUp();
						MapScript.instance.PauseMap();
					}
				}
			}
		}
	}
}
