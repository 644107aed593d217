// Stand-in for iTween, the tweening library, and its iTweenPath component: each tween is a
// component on the tweened object that runs in its Update, all easing linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic, easeOutQuad }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool loop, stopped;
	float[] from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Only position, x and y set the target here; iTween's MoveTo also takes z, a path and
	/// islocal, which this stub ignores.
	/// </summary>
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch (target, "fade", args); }
	/// <summary>
	/// Only the object's own TextMesh or SpriteRenderer is coloured here, while iTween also tweens
	/// the children unless includechildren is false.
	/// </summary>
	public static void ColorTo (GameObject target, Hashtable args) { Launch (target, "color", args); }
	// A shake on x that returns to the start.
	public static void PunchPosition (GameObject target, Hashtable args) { Launch (target, "punch", args); }

	public static void StopByName (string name)
	{
		foreach (iTween t in GameObject.All<iTween> ().Where (t => name.Equals (t.args["name"]))) t.Stop ();
	}

	static void Launch (GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
		tween.time = Convert.ToSingle (args["time"] ?? 1);
		tween.delay = Convert.ToSingle (args["delay"] ?? 0);
		tween.loop = "loop".Equals (args["looptype"]);
	}

	void Stop ()
	{
		stopped = true;
		Destroy (this);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (stopped || elapsed < delay) return;
		if (from == null) {
			// Once it starts, a tween replaces the earlier ones of its kind on the object.
			foreach (iTween t in gameObject.components.OfType<iTween> ().TakeWhile (t => t != this).Where (t => t.kind == kind).ToArray ())
				t.Stop ();
			from = Read ();
			to = (float[])from.Clone ();
			if (args["position"] is Vector3 v) to = new[] { v.x, v.y, v.z };
			if (args["color"] is Color c) to = new[] { c.r, c.g, c.b, c.a };
			if (args["alpha"] != null) to[3] = Convert.ToSingle (args["alpha"]);
			if (args["x"] != null) to[0] = Convert.ToSingle (args["x"]);
			if (args["y"] != null && kind != "punch") to[1] = Convert.ToSingle (args["y"]);
		}
		float p = time > 0 ? Mathf.Clamp01 ((elapsed - delay) / time) : 1;
		float[] now = from.Select ((f, i) => f + (to[i] - f) * p).ToArray ();
		if (kind == "punch") now[0] = from[0] + to[0] * MathF.Sin (p * 2 * Mathf.PI) * (1 - p);
		Write (now);
		if (p < 1) return;
		if (loop) {
			elapsed = delay;
			return;
		}
		Stop ();
		// iTween sends the message to oncompletetarget with oncompleteparams when they are given;
		// this stub ignores both.
		if (args["oncomplete"] != null) gameObject.SendMessage ((string)args["oncomplete"]);
	}

	float[] Read ()
	{
		Vector3 v = kind == "scale" ? transform.localScale : transform.position;
		TextMesh text = GetComponent<TextMesh> ();
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		Color c = text ? text.color : sprite ? sprite.color : Color.white;
		return kind == "fade" || kind == "color" ? new[] { c.r, c.g, c.b, c.a } : new[] { v.x, v.y, v.z };
	}

	void Write (float[] v)
	{
		if (v.Length == 3) {
			if (kind == "scale") transform.localScale = new Vector3 (v[0], v[1], v[2]);
			else transform.position = new Vector3 (v[0], v[1], v[2]);
		} else if (GetComponent<TextMesh> ()) GetComponent<TextMesh> ().color = new Color (v[0], v[1], v[2], v[3]);
		else if (GetComponent<SpriteRenderer> ()) GetComponent<SpriteRenderer> ().color = new Color (v[0], v[1], v[2], v[3]);
	}
}

public class iTweenPath : MonoBehaviour
{
	public Vector3[] nodes;

	// The nodes of the active path whose object has that name.
	public static Vector3[] GetPath (string requestedName)
	{
		iTweenPath path = GameObject.All<iTweenPath> ().FirstOrDefault (p => p.name == requestedName);
		return path ? path.nodes : null;
	}
}
