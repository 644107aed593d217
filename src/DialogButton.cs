using UnityEngine;

/// <summary>
/// Button of the menus and dialogs. Its click hands on the clicked GameObject.
/// </summary>
public class DialogButton : Button {
	// Set in the scene; the weapon label buttons hold their weapon index here.
	public int Tagging;

	public new event System.Action<GameObject> TouchDown_Click_Event;

	void Awake () {
		base.TouchDown_Click_Event += () => {
			if (TouchDown_Click_Event != null)
				TouchDown_Click_Event (gameObject);
		};
	}
}
