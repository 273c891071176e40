using UnityEngine;

public class WaypointScript : MonoBehaviour
{
	// Use this for initialization

	void Start () 
	{
	
	}
	
	void OnDrawGizmos () 
	{
		Component[] objs = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform tran in objs) 
		{
			Gizmos.DrawSphere(tran.position,0.05f);
		}
	}
	
	void Update () 
	{
	
	}
}
