using UnityEngine;

public class DestroyScript : MonoBehaviour {
	
	/// <summary>
	/// Removes an object once it collides with the object named Plane.
	/// </summary>
	void OnCollisionEnter(Collision cloud){
		if(cloud.collider.name == "Plane"){
			Destroy(cloud.gameObject);
		}
	}
}
