using UnityEngine;

/// <summary>
/// Layout helpers for the 1280 x 720 reference resolution the art is made for.
/// </summary>
public class Utils {
	public const float referenceWidth = 1280f;
	public const float referenceHeight = 720f;

	public static float getX (float w) {
		return w * Screen.width / referenceWidth;
	}

	public static float getY (float h) {
		return h * Screen.height / referenceHeight;
	}

	/// <summary>
	/// Scales the object by the screen's aspect against the reference's, so it keeps its place on
	/// wider or narrower screens.
	/// </summary>
	public static void makeMultiresObject (Transform t) {
		float factor = ((float)Screen.width / Screen.height) / (referenceWidth / referenceHeight);
		t.localScale = new Vector3 (t.localScale.x * factor, t.localScale.y * factor, t.localScale.z);
	}
}
