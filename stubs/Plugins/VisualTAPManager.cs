// Stand-in for the in-scene ad screens plugin: prints what it is asked.
using UnityEngine;

namespace VisualTAPSDK {
	public class VisualTAPManager : MonoBehaviour {
		public void setProductID(string productId, string fallbackUrl, string platform, string category, bool showFallback) {
			Debug.Log("[ads] ad screens product: " + productId + " " + fallbackUrl + " " + platform + " " + category + " fallback " + showFallback);
		}

		public void setCamera(Camera cam) {
			Debug.Log("[ads] ad screens camera: " + (cam ? cam.name : "none"));
		}

		public void setDebug(bool debug) {
			Debug.Log("[ads] ad screens debug: " + debug);
		}

		public void setInputEnabled(bool inputEnabled) {
			Debug.Log("[ads] ad screens input: " + inputEnabled);
		}

		public void addScreen(GameObject screen) {
			Debug.Log("[ads] ad screen added: " + (screen ? screen.name : "none"));
		}
	}
}
