// Stand-in for the rest of the Unity engine that the game calls (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): time, input, screen, camera, physics, saved prefs, assets and the
// parts with no device behind them here, which draw and sound nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, timeScale = 1, timeSinceLevelLoad;
		public const float fixedDeltaTime = 0.02f;
		internal static float now;
		internal static int frameCount;
	}

	public enum KeyCode { Escape }

	// The pointer and keys that the host feeds for the current frame.
	public static class Input
	{
		internal static Vector3 position, last;
		internal static bool held, wasHeld;
		internal static KeyCode? released;

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonUp (int button) { return !held && wasHeld; }
		public static bool GetKeyUp (KeyCode key) { return released == key; }

		// The pointer's movement this frame while it stays down.
		public static float GetAxis (string axisName)
		{
			if (!held || !wasHeld) return 0;
			return axisName == "Mouse X" ? position.x - last.x : position.y - last.y;
		}
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		// The game's target, so Escape is the phone's back key.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	// Maps the world to the screen at 100 pixels a unit around the camera's position.
	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.All<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera")); } }

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			p = p - transform.position;
			return new Vector3 (p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, p.z);
		}
	}

	public class Collider : Component { }

	// Axis-aligned; it moves with its transform.
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// Where a ray from outside the box enters it.
		internal bool Hit (Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 c = transform.position + center;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float a = (c[i] - size[i] / 2 - origin[i]) / direction[i], b = (c[i] + size[i] / 2 - origin[i]) / direction[i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			float d;
			direction = direction.normalized;
			foreach (BoxCollider box in GameObject.All<BoxCollider> ())
				if (box.Hit (origin, direction, out d) && d <= maxDistance)
					hits.Add (new RaycastHit { collider = box, distance = d });
			return hits.ToArray ();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = RaycastAll (origin, direction).OrderBy (h => h.distance).FirstOrDefault ();
			return hit.collider;
		}
	}

	// Its velocity moves the transform at each fixed step unless it is kinematic.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	// Kept in a file of the working directory, read at first use and written by Save.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (file))
						foreach (string line in File.ReadAllLines (file)) {
							int i = line.LastIndexOf ('=');
							values[line.Substring (0, i)] = int.Parse (line.Substring (i + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { int v; return Values.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void Save () { File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { Values.Clear (); }
	}

	// A blank image of a size.
	public class Sprite : Object
	{
		public Rect rect;
		public Sprite (float width, float height) { rect = new Rect (0, 0, width, height); }
	}

	public class AudioClip : Object { }
	public class Material : Object { }

	// What the host registered under a path.
	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path, Type systemTypeInstance = null)
		{
			Object o;
			assets.TryGetValue (path, out o);
			return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType (o) ? o : null;
		}
	}

	public enum AudioRolloffMode { Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop, isPlaying;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip clip) { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public void Play () { }
	}

	public class Animation : Behaviour
	{
		public void Stop () { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public void SetNativeSize () { }
	}

	// A uGUI button: a tap released over it calls what the scene wired to it.
	public class Button : MonoBehaviour
	{
		public Action onClick;

		void Update ()
		{
			Vector3 d = Camera.main.WorldToScreenPoint (transform.position) - Input.mousePosition;
			if (Input.GetMouseButtonUp (0) && Math.Abs (d.x) < 20 && Math.Abs (d.y) < 20) onClick ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public GameObject[] GetRootGameObjects () { return GameObject.roots.ToArray (); }
	}

	public static class SceneManager
	{
		internal static string active, next;

		// The scene changes at the end of the frame.
		public static void LoadScene (string sceneName) { next = sceneName; }
		public static Scene GetActiveScene () { return new Scene { name = active }; }
	}
}
