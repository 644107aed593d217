// The start: registers both scenes and the placeholder art, loads the scene named on the command
// line, then runs the typed commands of standard input, one a line, until it ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		Host.Load (args.Length > 0 ? args[0] : "MainMenu");
		Settle ();
		for (string line; (line = Console.ReadLine ()) != null;) Run (line);
		Host.Quit ();
	}

	public static void Run (string command)
	{
		string[] words = command.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "click":
			GameObject target = GameObject.Find (arg);
			if (!target) {
				Console.WriteLine ("no active object " + arg);
				return;
			}
			// A tap: the pointer down over the object's screen point for a frame, then up.
			Vector3 p = Camera.main.WorldToScreenPoint (target.transform.position);
			Press (p.x, p.y, true);
			Press (p.x, p.y, false);
			Settle ();
			break;
		case "drag":
			// Down at the centre of the screen, moved by DX, DY, then up.
			string[] d = arg.Split (' ');
			float x = Screen.width / 2 + Number (d[0]), y = Screen.height / 2 + Number (d[1]);
			Press (Screen.width / 2, Screen.height / 2, true);
			Press (x, y, true);
			Press (x, y, false);
			break;
		case "key":
			Host.Key (Enum.Parse<KeyCode> (arg));
			Host.Frame ();
			break;
		case "wait":
			Host.Run (Number (arg));
			break;
		case "load":
			Host.Load (arg);
			Settle ();
			break;
		case "show":
			foreach (GameObject root in SceneManager.GetActiveScene ().GetRootGameObjects ()) Show (root.transform, "");
			break;
		case "":
			break;
		default:
			Console.WriteLine ("commands: click NAME, drag DX DY, key NAME, wait SECONDS, load SCENE, show");
			break;
		}
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	// Two frames, for what a tap or a load starts: the scripts' Start, and what they do a frame
	// later.
	public static void Settle ()
	{
		Host.Frame ();
		Host.Frame ();
	}

	static void Press (float x, float y, bool down)
	{
		Host.Pointer (x, y, down);
		Host.Frame ();
	}

	// The screen's stand-in: each active object under its parent, with its text and image.
	static void Show (Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		TextMesh text = t.GetComponent<TextMesh> ();
		Image image = t.GetComponent<Image> ();
		Console.WriteLine (indent + t.name + (text ? " \"" + text.text + "\"" : "") + (image && image.sprite ? " [" + image.sprite.name + "]" : ""));
		for (int i = 0; i < t.childCount; i++) Show (t.GetChild (i), indent + "  ");
	}
}
