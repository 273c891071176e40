// Stand-in for the standard camera-follow script: follows the target from behind at a distance and height, damped.
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public static float distance = 10f;
	public static float height = 5f;
	public static float heightDamping = 2f;
	const float rotationDamping = 3f;

	void LateUpdate() {
		if (!target) return;

		float wantedAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float angle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		angle = LerpAngle(angle, wantedAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Vector3 position = target.position - (Quaternion.Euler(0f, angle, 0f) * Vector3.forward) * distance;
		position.y = currentHeight;
		transform.position = position;

		LookAt(target.position);
	}

	// Interpolates between two angles in degrees the short way round; t is clamped to 0..1.
	static float LerpAngle(float from, float to, float t) {
		return from + Mathf.DeltaAngle(from, to) * Mathf.Clamp01(t);
	}

	// Turns this object so that its forward points at the point, with no roll (the world's up stays up).
	void LookAt(Vector3 point) {
		Vector3 d = point - transform.position;
		float length = d.magnitude;
		if (length < 1e-6f) return;
		float pitch = -(float)Math.Asin(Mathf.Clamp(d.y / length, -1f, 1f)) * Mathf.Rad2Deg;
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
	}
}
