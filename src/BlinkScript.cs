/*
 * Makes the character blink by swapping one child mesh's material to the closed-eyes one for 0.2
 * seconds; two coroutines restart each other, and the loop starts whenever the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour {
	Transform draco;
	
    public Material PlayerMat;
    public Material PlayerMatClosedEyes;
	
	void Start () {
		MeshRenderer[] meshRendererArray = gameObject.GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer eachComponent in meshRendererArray) {
			if(eachComponent.name != "shadow") {
				draco = eachComponent.transform;
			}
		}
	}
	
	void OnEnable() {
		StartCoroutine(BlinkFunkTrigger());	
	}
	
    IEnumerator BlinkFunk(){
         draco.renderer.material = PlayerMatClosedEyes;
         yield return new WaitForSeconds(0.2f);
         draco.renderer.material = PlayerMat;
		StartCoroutine(BlinkFunkTrigger());
    }

	IEnumerator BlinkFunkTrigger() {
		// With int arguments, this waits a whole number of seconds from 3 to 7.
		yield return new WaitForSeconds(Random.Range(3, 8));
		StartCoroutine(BlinkFunk());
	}
}
