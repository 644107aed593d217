using UnityEngine;

/// <summary>
/// Switches between the screens of the main menu.
/// </summary>
public class SceneSwitcher : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject weaponSelectionScene;

	public GameObject GetWeaponSelectionScene () {
		return weaponSelectionScene;
	}

	/// <summary>
	/// Hides the given screen and shows the main menu.
	/// </summary>
	public void LoadMainMenuScene (GameObject screen) {
		screen.SetActive (false);
		mainMenu.SetActive (true);
	}
}
