using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts a scene from the example's scene builder as a fresh install would, and runs typed
// commands through the example.
static class Play
{
	public static StringWriter Start (string scene)
	{
		PlayerPrefs.DeleteAll ();
		typeof (GameConstants).TypeInitializer.Invoke (null, null);
		SessionManager.currentLevelNumber = 0;
		Time.timeScale = 1;
		StringWriter output = new StringWriter ();
		System.Console.SetOut (output);
		Scenes.Register ();
		Host.Load (scene);
		Host.Frame ();
		return output;
	}

	public static void Do (params string[] commands)
	{
		foreach (string command in commands) Program.Run (command);
	}

	public static bool Shown (string name) { return GameObject.Find (name); }
	public static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	public static string Text (string name) { return Get<TextMesh> (name).text; }
}
