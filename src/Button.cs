/*
 * Runs a sprite button that tests the mouse position against a screen rect built from the sprite's
 * size. While pressed it grows slightly and, when hasTexture is set, swaps to the pressed sprite.
 * On release it shrinks back, and it raises TouchDown_Click_Event only when the press began inside
 * the rect. SetActive gates all of this, and Start also forces landscape orientation.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	

	public Sprite texture1;
	public Sprite texture2;
	public bool hasTexture;
	private bool isTouchDown = false;
	private SpriteRenderer render;
	/// <summary>
	/// Captured after Utils.makeMultiresObject has run, so the press animations return to the
	/// adjusted scale rather than the authored one.
	/// </summary>
	private float px, py;
	private bool isActive = true;

	public event System.Action TouchDown_Click_Event; 

	void Start ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Utils.makeMultiresObject (transform);
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer> ();
		
	}

	public void SetActive (bool s)
	{
		isActive = s;
	}

	public bool GetActive ()
	{
		return isActive;
	}

	void Update ()
	{
		if (isActive) {
			// The y value is flipped because Input.mousePosition starts at the bottom left, while
			// createRect builds a rect with its origin at the top.
			Vector2 mousePosition = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButtonDown (0)) {
				if (createRect ().Contains (mousePosition)) {
					isTouchDown = true;
					if (hasTexture)
						render.sprite = texture2;
					iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px + 0.05f, "y", py + 0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));				
				}
			}
			// While the button is held, dragging off the rect shrinks it back, and it grows again
			// only if the press started on this button.
			if (Input.GetMouseButton (0)) {
				if (createRect ().Contains (mousePosition) && isTouchDown) {
					if (hasTexture)
						render.sprite = texture2;
					iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px + 0.05f, "y", py + 0.05f, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));				
				} else {
					iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			} else if (Input.GetMouseButtonUp (0)) {
				bool wasTouchDown = isTouchDown;
				if (hasTexture)
					render.sprite = texture1;
				if (isTouchDown) {
					isTouchDown = false;
					iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));				
				}
				// The click fires when the press began on this button, the release lands inside the
				// rect and a handler is subscribed.
				if (wasTouchDown && createRect ().Contains (mousePosition) && TouchDown_Click_Event != null) {
					TouchDown_Click_Event ();
				}
			}	
		}
			
	}

	private Rect createRect ()
	{
		// Centres the rect on the object's screen point; for a center x of 400 and a width w, the
		// left edge is 400 - w/2, and y is flipped the same way as the mouse position.
		return new Rect (
			Camera.main.WorldToScreenPoint (this.transform.position).x - Utils.getX (render.sprite.rect.width) / 2,
			Screen.height - Camera.main.WorldToScreenPoint (this.transform.position).y - Utils.getY (render.sprite.rect.height) / 2,
			Utils.getX (render.sprite.rect.width),
			Utils.getY (render.sprite.rect.height)
		);
	}
}
