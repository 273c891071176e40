/*
 * Each frame after updates, eases the camera toward the target's position plus a per-axis offset.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Transform target;
	
	public float damping = 2;
	
	private Vector3 targetPosition;
	
	private float distance;
	private float lastDistance;
	
	public float distanceX;
	public float distanceY;
	public float distanceZ;
	
	void LateUpdate() {
		targetPosition = target.position;
		
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		
		float targetX = targetPosition.x + distanceX;
		float targetY = targetPosition.y + distanceY;
		float targetZ = targetPosition.z + distanceZ;
		
		// Each axis closes damping*deltaTime of its gap: damping 2 at 60 fps closes about 3.3% per
		// frame; Lerp clamps the fraction at 1.
		x = Mathf.Lerp(x, targetX, damping * Time.deltaTime);
		y = Mathf.Lerp(y, targetY, damping * Time.deltaTime);
		z = Mathf.Lerp(z, targetZ, damping * Time.deltaTime);
		
		transform.position = new Vector3(x, y, z);
	}
}
