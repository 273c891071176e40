/*
 * In the editor, draws a small sphere gizmo at its own position and at each active child
 * transform.
 */
using UnityEngine;

public class WaypointScript : MonoBehaviour
{
	// Use this for initialization

	void Start () 
	{
	
	}
	
	void OnDrawGizmos () 
	{
		Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform tran in transforms) 
		{
			Gizmos.DrawSphere(tran.position,0.05f);
		}
	}
	
	void Update () 
	{
	
	}
}
