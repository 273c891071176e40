using UnityEngine;

public class Rotate : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 1000 degrees per second. The two named propellers turn on world axes,
		// everything else on its own axis.
		if (gameObject.name == "backPropeler") {
			transform.Rotate (Vector3.forward * Time.deltaTime * -1000, Space.World);
		}else if (gameObject.name == "backPropelerBig") {
			transform.Rotate (Vector3.back * Time.deltaTime * -1000, Space.World);
		} else {
			transform.Rotate (Vector3.forward * Time.deltaTime * -1000, Space.Self);
		}
	}
}
