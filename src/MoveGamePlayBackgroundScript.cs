using UnityEngine;

public class MoveGamePlayBackgroundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Y stays fixed; only X and Z are randomized, once at start.
		transform.position = new Vector3(UnityEngine.Random.Range(-5.5f,13f), -4.253985f, UnityEngine.Random.Range(-1.15f, 8.2f));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
