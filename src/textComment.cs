/*
 * Destroys its own game object 2.5 seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class textComment : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(destroyFunc());	
	}
	
	public IEnumerator destroyFunc(){
		yield return new WaitForSeconds(2.5f);
		Destroy(gameObject);
	}


}
