// Stand-in for the first-person controller package that the gameplay builds on: the player, its
// weapon list, a weapon's ammunition and firing, and the HUD's input.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public PlayerWeapons PlayerWeaponsComponent;
}

public class PlayerWeapons : MonoBehaviour
{
	// An index into weaponOrder, where 0 is no weapon.
	public int firstWeapon;
	public GameObject[] weaponOrder;

	public WeaponBehavior CurrentWeaponBehaviorComponent { get { return weaponOrder[firstWeapon].GetComponent<WeaponBehavior> (); } }
}

public class InputControl : MonoBehaviour
{
	// A press of the HUD's Fire button, held until the weapon takes it.
	internal bool firePress;

	public void ButtonDown (GameObject button) { if (button.name == "Fire") firePress = true; }
	public void ButtonUp (GameObject button) { }
}

public class WeaponBehavior : MonoBehaviour
{
	public delegate void WBFireOneShot ();
	public delegate void WBBulletsUpdate (int totalBullets, int bulletsLeft);
	public static event WBFireOneShot onFireOneShot;
	public static event WBBulletsUpdate onBulletsUpdate;

	public int bulletsPerClip = 5, bulletsLeft = 5;

	// An active weapon takes each fire press and, with bullets left, fires one shot.
	void Update ()
	{
		InputControl input = FindObjectOfType<InputControl> ();
		if (!input.firePress) return;
		input.firePress = false;
		if (bulletsLeft == 0) return;
		bulletsLeft--;
		if (onFireOneShot != null) onFireOneShot ();
		if (onBulletsUpdate != null) onBulletsUpdate (bulletsPerClip, bulletsLeft);
	}
}
