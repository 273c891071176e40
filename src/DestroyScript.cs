using UnityEngine;

public class DestroyScript : MonoBehaviour {
	
	/// <summary>
	/// Removes the object named Plane once it collides with this one.
	/// </summary>
	void OnCollisionEnter(Collision cloud){
		if(cloud.collider.name == "Plane"){
			Destroy(cloud.gameObject);
		}
	}
}
