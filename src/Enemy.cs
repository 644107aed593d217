using UnityEngine;

/// <summary>
/// A deer. It walks its path from the first node to the last at speed units a second, then
/// stands. Its head child holds the collider tagged "DeerCollider".
/// </summary>
public class Enemy : MonoBehaviour {
	public float speed = 4f;
	// Index of this deer's flee point in DeerMovementScript, set in the scene.
	public new int tag;
	public bool isHit;
	public bool isHitInHead;

	private Area area;
	private Area.AreaType type;
	private int pathNo;
	// The path's nodes with both ends doubled, so that the spline starts and stops on them.
	private Vector3[] points;
	private float pathLength;
	private float progress;
	private bool isPaused;

	public void SetArea (Area a) {
		area = a;
	}

	public void SetType (Area.AreaType t) {
		type = t;
	}

	public void SetPathPoints (Vector3[] nodes) {
		points = new Vector3[nodes.Length + 2];
		nodes.CopyTo (points, 1);
		points [0] = nodes [0];
		points [points.Length - 1] = nodes [nodes.Length - 1];
		pathLength = 0;
		for (int i = 1; i < nodes.Length; i++)
			pathLength += Vector3.Distance (nodes [i - 1], nodes [i]);
		transform.position = nodes [0];
	}

	public void SetPathNo (int n) {
		pathNo = n;
	}

	public int GetPathNo () {
		return pathNo;
	}

	public void HitMe () {
		isHit = true;
	}

	public void Pause () {
		isPaused = true;
	}

	public void Resume () {
		isPaused = false;
	}

	void Update () {
		if (points == null || isHit || isPaused || progress >= 1)
			return;
		progress = Mathf.Min (1, progress + speed * Time.deltaTime / pathLength);
		transform.position = CRSpline.InterpConstantSpeed (points, progress);
	}
}
