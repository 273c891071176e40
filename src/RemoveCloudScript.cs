/*
 * Marks one numbered level cube on the map. When a collider named Plane and tagged Egg touches it,
 * it spawns a numbered, coloured stop and destroys that plane. It also reveals PlaneTree
 * renderers, and it stretches itself once its level is reached.
 */
using UnityEngine;

public class RemoveCloudScript : MonoBehaviour {
	public GameObject levelNumberBubble;
	public GameObject starsParticles;

    /// <summary>
    /// Stays -1 until CheckLevelReached parses it from the name: "Cube12" becomes 12 after the
    /// first four characters are dropped, and any other name makes Convert throw.
    /// </summary>
    private int cubeNumber = -1;
    private bool firstEnable = true;
    private void OnEnable()
    {
        // The first enable is skipped, so CheckLevelReached must be called once from outside;
        // after that, every re-enable rechecks the level.
        if (!firstEnable)
        {
            CheckLevelReached();
        }
    }

    public void CheckLevelReached()
    {
        firstEnable = false;
        if (cubeNumber < 0)
        {

            cubeNumber = System.Convert.ToInt32(name.Remove(0, 4));
        }

        if(GlobalVars.instance.levelReached >= cubeNumber)
        {
            transform.localScale = new Vector3(0.3f, 15, 0.3f);
        }
    }
	void OnTriggerEnter(Collider cloud) {
		if (cloud.name == "Plane") {
            
            if (cloud.tag == "Egg") {
				GameObject tmpNumberBubble = Instantiate(levelNumberBubble, transform.position + Vector3.up * -0.05f, transform.rotation * Quaternion.Euler(0, 90, 0)) as GameObject;
                tmpNumberBubble.GetComponentInChildren<TextMesh>().text = cubeNumber.ToString();
                //Star count
				tmpNumberBubble.GetComponentInChildren<StarCount>().CheckStarCount();
				//Color depends on block number
				tmpNumberBubble.transform.Find ("busStop02").Find("polySurface6").Find("polySurface7").renderer.material = MapScript.instance.busStopMaterials[Mathf.Clamp(Mathf.CeilToInt(cubeNumber / 5.0f) - 1, 0, MapScript.instance.busStopMaterials.Length - 1)];
				tmpNumberBubble.transform.Find ("busStop02").Find("bottom").renderer.material = MapScript.instance.busStopMaterials[Mathf.Clamp(Mathf.CeilToInt(cubeNumber / 5.0f) - 1, 0, MapScript.instance.busStopMaterials.Length - 1)];
				tmpNumberBubble.transform.parent = GameObject.Find ("busStops").transform;
			}
			cloud.transform.position = new Vector3(cloud.transform.position.x, cloud.transform.position.y + 0.2f, cloud.transform.position.z);
			Destroy(cloud.gameObject);
		}

        if (cloud.name == "PlaneTree")
        {
            cloud.transform.renderer.enabled = true;
        }
	}
}
