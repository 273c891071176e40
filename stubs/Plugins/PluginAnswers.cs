// Stand-in for the way native plugins answer the game: a delayed SendMessage to a named object.
using System.Collections;
using UnityEngine;

internal sealed class PluginAnswers : MonoBehaviour {
	static PluginAnswers runner;

	// After delay seconds of game time, sends method(arg) to the active object named target, if there is one.
	internal static void Send(float delay, string target, string method, object arg) {
		if (!runner) {
			GameObject holder = new GameObject("PluginAnswers");
			Object.DontDestroyOnLoad(holder);
			runner = holder.AddComponent<PluginAnswers>();
		}
		runner.StartCoroutine(runner.Deliver(delay, target, method, arg));
	}

	IEnumerator Deliver(float delay, string target, string method, object arg) {
		yield return new WaitForSeconds(delay);
		GameObject receiver = GameObject.Find(target);
		if (receiver) receiver.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}
