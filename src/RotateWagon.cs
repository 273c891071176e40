/*
 * Snaps the wagon to each track it touches, copying the track's rotation and height while keeping
 * its own x and z.
 */
using UnityEngine;

public class RotateWagon : MonoBehaviour {
	void OnTriggerEnter(Collider rail) {
		if (rail.name == "TrainTrack" || rail.name == "TrainTrackSmall") {
			transform.rotation = rail.transform.rotation;
			transform.position = new Vector3(transform.position.x, rail.transform.position.y, transform.position.z);
		}
	}
}
