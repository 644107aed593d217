using System.Linq;
using UnityEngine;

/// <summary>
/// The player's sniper, on each weapon object. A pointer drag turns the view within the limits
/// GamePlay gives; a shot at a deer in the crosshair sends the slow-motion bullet to its head, and
/// a shot at nothing alerts the herd.
/// </summary>
public class FPS : MonoBehaviour {
	public GameObject bulletPrefab;
	public GameOverDialog gameOverDialog;
	// Degrees turned for each pixel dragged.
	public float sensitivity = 0.1f;

	// X limits the turn about the vertical axis in euler degrees from 0 to 360, Y the signed tilt
	// up.
	private float minX, maxX, minY, maxY;
	private bool isEnemyDetected;

	void OnEnable () {
		foreach (Area area in FindObjectOfType<GamePlayManager> ().GetComponentsInChildren<Area> (true))
			area.SetPlayer (this);
		ChangeCrossHair.OnChangeCrossHair += ChangeCrossHair_OnChangeCrossHair;
		WeaponBehavior.onFireOneShot += WeaponBehavior_onFireOneShot;
	}

	void OnDisable () {
		ChangeCrossHair.OnChangeCrossHair -= ChangeCrossHair_OnChangeCrossHair;
		WeaponBehavior.onFireOneShot -= WeaponBehavior_onFireOneShot;
	}

	public void SetPlayerLimits (float minX, float maxX, float minY, float maxY) {
		this.minX = minX;
		this.maxX = maxX;
		this.minY = minY;
		this.maxY = maxY;
	}

	void Update () {
		if (!Input.GetMouseButton (0))
			return;
		Vector3 angles = transform.localRotation.eulerAngles;
		float x = Mathf.Clamp (angles.y + Input.GetAxis ("Mouse X") * sensitivity, minX, maxX);
		float y = Mathf.Clamp ((angles.x > 180 ? 360 - angles.x : -angles.x) + Input.GetAxis ("Mouse Y") * sensitivity, minY, maxY);
		transform.localRotation = Quaternion.Euler (-y, x, 0);
	}

	void ChangeCrossHair_OnChangeCrossHair (bool isTarget) {
		isEnemyDetected = isTarget;
	}

	void WeaponBehavior_onFireOneShot () {
		if (!GameConstants.isFireEnabled)
			return;
		if (!isEnemyDetected) {
			FindObjectOfType<DeerMovementScript> ().SendMessage ("startDeerRunning");
			return;
		}
		// The nearest deer head on the ray from the centre of the view.
		RaycastHit hit = Physics.RaycastAll (transform.position, transform.forward).OrderBy (h => h.distance).First (h => h.collider.CompareTag ("DeerCollider"));
		SetFireEnable (false);
		Bullet bullet = ((GameObject)Instantiate (bulletPrefab, transform.position, transform.rotation)).GetComponent<Bullet> ();
		bullet.setTargetObject (hit.collider.gameObject);
		bullet.showCamera ();
	}

	public void SetFireEnable (bool isEnabled) {
		GameConstants.isFireEnabled = isEnabled;
	}

	/// <summary>
	/// Counts the kill, pays the weapon's reward into the saved cash and shows the completed level.
	/// </summary>
	public void MissionSuccessfull () {
		GameConstants.totalKills++;
		GameConstants.totalHeadshots++;
		GameConstants.TotalDeerKilled++;
		int cash = PlayerPrefs.GetInt ("totalcash") + GameConstants.selectedPrice;
		PlayerPrefs.SetInt ("totalcash", cash);
		PlayerPrefs.Save ();
		GameConstants.totalCash = cash;
		GameConstants.isGameOver = true;

		gameOverDialog.SetHeadshotText (GameConstants.totalHeadshots);
		gameOverDialog.SetRewardValue ("" + GameConstants.selectedPrice);
		gameOverDialog.SetTotalPoints ("" + cash);
		gameOverDialog.SetTargetObjectiveText (GameConstants.currentObjectiveText);
		gameOverDialog.Show (true);
	}
}
