/*
 * Moves its object to a fixed world position once, at start.
 */
using UnityEngine;

public class positionLoadedLevelScrpt : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		transform.position  = new Vector3(3,5,-9);
	}
}
