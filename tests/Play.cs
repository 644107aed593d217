using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts a scene from the example's scene builder as a fresh install would, and runs typed
// commands through the example.
static class Play
{
	static readonly FieldInfo[] constants = typeof (GameConstants).GetFields ();
	static object[] initial;

	// GameConstants as a new process has them, before any test runs.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RememberConstants () { initial = constants.Select (f => f.GetValue (null)).ToArray (); }

	// setUp runs on the fresh install before the scene loads.
	public static StringWriter Start (string scene, System.Action setUp = null)
	{
		PlayerPrefs.DeleteAll ();
		for (int i = 0; i < constants.Length; i++) constants[i].SetValue (null, initial[i]);
		SessionManager.currentLevelNumber = 0;
		Time.timeScale = 1;
		StringWriter output = new StringWriter ();
		System.Console.SetOut (output);
		if (setUp != null) setUp ();
		Scenes.Register ();
		Host.Load (scene);
		Program.Settle ();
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
