// The host program's part, not Unity's API: what the Unity player does around the scripts. It
// registers scenes and assets, keeps prefabs out of the scene, runs frames at 60 a second and
// feeds the pointer and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>> ();
		internal static bool loading;
		static float fixedTime;

		public static void AddScene (string name, Action build) { scenes[name] = build; }
		public static void AddResource (string path, Object asset) { Resources.assets[path] = asset; }

		// Keeps the object out of the scene: it is never updated or found, and Instantiate of it
		// gives an active copy.
		public static GameObject Prefab (GameObject prefab)
		{
			GameObject.roots.Remove (prefab);
			prefab.prefab = true;
			return prefab;
		}

		// Destroys all but the kept objects and builds the scene; its scripts wake once it stands.
		public static void Load (string name)
		{
			SceneManager.next = null;
			foreach (GameObject g in GameObject.roots.ToArray ()) if (!g.kept) DestroyNow (g);
			List<GameObject> kept = GameObject.roots.ToList ();
			SceneManager.active = name;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			scenes[name] ();
			loading = false;
			foreach (GameObject g in GameObject.roots.Except (kept).ToArray ()) if (g.active) g.Notify (true);
		}

		public static void Pointer (float x, float y, bool down)
		{
			Input.position = new Vector3 (x, y);
			Input.held = down;
		}

		// Pressed and released in the next frame.
		public static void Key (KeyCode key) { Input.released = key; }

		public static void Run (float seconds) { for (int i = 0; i < Math.Round (seconds * 60); i++) Frame (); }

		public static void Frame ()
		{
			Time.deltaTime = Time.timeScale / 60;
			Time.now += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;
			MonoBehaviour[] waiting;
			while ((waiting = Scripts ().Where (s => !s.started).ToArray ()).Length > 0)
				foreach (MonoBehaviour s in waiting)
					if (s && s.gameObject.activeInHierarchy && !s.started) {
						s.started = true;
						s.Call ("Start");
					}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				foreach (MonoBehaviour s in Scripts ()) if (Live (s)) s.Call ("FixedUpdate");
				foreach (Rigidbody body in GameObject.All<Rigidbody> ().ToArray ())
					if (!body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			foreach (MonoBehaviour s in Scripts ()) if (Live (s)) s.Call ("Update");
			foreach (MonoBehaviour s in Scripts ())
				foreach (MonoBehaviour.Routine r in s.routines.ToArray ())
					if (Live (s) && s.routines.Contains (r) && Time.frameCount >= r.frame && Time.now >= r.time) s.Step (r);
			Input.wasHeld = Input.held;
			Input.last = Input.position;
			Input.released = null;
			foreach (Tuple<Object, float> d in destroys.ToArray ())
				if (Time.now >= d.Item2) {
					destroys.Remove (d);
					DestroyNow (d.Item1);
				}
			if (SceneManager.next != null) Load (SceneManager.next);
		}

		// The player closes: OnApplicationQuit on the scripts, then the prefs are saved.
		public static void Quit ()
		{
			foreach (MonoBehaviour s in Scripts ()) s.Call ("OnApplicationQuit");
			PlayerPrefs.Save ();
		}

		static MonoBehaviour[] Scripts () { return GameObject.All<MonoBehaviour> ().ToArray (); }
		static bool Live (MonoBehaviour s) { return s && s.started && s.gameObject.activeInHierarchy; }

		static void DestroyNow (Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy) ((MonoBehaviour)c).Enable (false);
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			if (g.activeInHierarchy) g.Notify (false);
			foreach (GameObject d in g.Tree (true).ToArray ()) {
				d.destroyed = true;
				foreach (Component c in d.components) c.destroyed = true;
			}
			if (g.transform.parent) g.transform.parent.children.Remove (g.transform); else GameObject.roots.Remove (g);
		}
	}
}
