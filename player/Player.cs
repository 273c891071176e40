// The host's part of the example: starts the game at scene 0 and runs the player loop on typed
// commands (tap, swipe, back, wait, screen, pause, resume, quit), printing the screen as text.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Player {
	readonly TextWriter output;

	/// <summary>
	/// Output is given to Host right after Host.Reset. Scenes are registered before scene 0 loads,
	/// and one frame runs before any command, so an early screen command has a drawn frame to list.
	/// </summary>
	public Player(TextWriter output) {
		this.output = output;
		Host.Reset();
		Host.output = output;
		Scenes.Register();
		Host.LoadScene(0);
		Host.Frame();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same everywhere; text that is no number throws
	/// FormatException, which Run answers with the usage line.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// Runs one command; false once the game has quit.
	public bool Run(string line) {
		// A null separator array splits on any whitespace and RemoveEmptyEntries drops the runs,
		// so "tap  10   20" gives three words.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || Host.quit) return !Host.quit;
		// A missing argument indexes past words and a bad number fails to parse; only these two
		// are caught here, and any other exception leaves Run.
		try {
			switch (words[0]) {
				// After tap, swipe or back, Play runs the frames that apply the input.
				case "tap": Input.Tap(Number(words[1]), Number(words[2])); Play(); break;
				case "swipe": Input.Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); Play(); break;
				case "back": Input.PressBack(); Play(); break;
				case "wait": Host.Run(Number(words[1])); break;
				case "screen": output.Write(Screen()); break;
				case "pause": Host.SendToAll("OnApplicationPause", true); Host.Frame(); break;
				case "resume": Host.SendToAll("OnApplicationPause", false); Host.Frame(); break;
				case "quit": Application.Quit(); break;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			output.WriteLine("usage: tap X Y | swipe X Y DX DY | back | wait S | screen | pause | resume | quit");
		}
		output.Flush();
		return !Host.quit;
	}

	/// <summary>
	/// Steps frames while Input.busy stays set, then one more, and stops early if the game quits.
	/// </summary>
	static void Play() {
		while (Input.busy && !Host.quit) Host.Frame();
		if (!Host.quit) Host.Frame();
	}

	// What the last frame shows: GUI controls, then balls, bubbles and texts in GUI pixels.
	public static string Screen() {
		StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
		foreach (GUI.Drawn d in GUI.drawn)
			text.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" {2:0} {3:0} {4:0} {5:0}", d.kind, d.text, d.rect.x, d.rect.y, d.rect.width, d.rect.height));
		Camera camera = Camera.main;
		if (camera == null) return text.ToString();
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			if (c.enabled && (c.tag == "Ball" || c.tag == "Bubble")) Point(text, camera, c.tag, c.tag == "Bubble" ? c.transform.parent.GetComponentInChildren<TextMesh>().text : "", c.bounds.center);
		// A Bubble takes its label from the first TextMesh under its parent, and a ball gets an
		// empty label.
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			Point(text, camera, "Text", mesh.text, mesh.transform.position);
		return text.ToString();
	}

	static void Point(TextWriter text, Camera camera, string kind, string label, Vector3 world) {
		Vector3 p = camera.WorldToScreenPoint(world);
		// Points at or behind the camera (z <= 0) are dropped. y is flipped because screen pixels
		// count up from the bottom and GUI pixels count down from the top: y 100 on a 480-high
		// screen prints 380.
		if (p.z <= 0) return;
		text.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" {2:0} {3:0}", kind, label, p.x, UnityEngine.Screen.height - p.y));
	}
}

public static class Program {
	public static int Main() {
		Player player = new Player(Console.Out);
		string line;
		while ((line = Console.In.ReadLine()) != null)
			if (!player.Run(line)) break;
		// If input ends without a quit command, the game still ends with Application.Quit.
		Application.Quit();
		return 0;
	}
}
