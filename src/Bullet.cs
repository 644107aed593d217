/*
 * Steers a homing bullet at its target on each physics step, speeding it up every step, and
 * triggers a head hit when a forward raycast finds a DeerCollider-tagged collider within about a
 * unit. On that hit it flags the enemy as hit in the head, plays sounds, spawns a blood effect,
 * animates the headshot text and destroys the bullet's visible parts. It then pulls the camera
 * back onto the target. Two seconds later it re-enables the player's firing, reports mission
 * success and destroys itself. setTargetObject supplies the target and the player, and showCamera
 * records the rotation restored at impact.
 */
using UnityEngine;
using System.Collections;
using System;

public class Bullet : MonoBehaviour
{
	private Camera cam;
	public GameObject targetEnemy;
	/// <summary>
	/// Set once on impact; it stops the steering in FixedUpdate and blocks a second
	/// CollisionDetected.
	/// </summary>
	public bool isDestroyMe = false;
	private AudioSource audio_fire;
	private AudioClip sound_headHit;
	private GameObject headHit;
	private Quaternion bulletPreviousRotation;

	/// <summary>
	/// Grows by 0.8 per unpaused physics step, so forward velocity runs 2, 2.8, 3.6 and so on.
	/// </summary>
	private float speed = 2f;
	private Component[] components;
	private int totalComponents = 0;
	private FPS player;

	void Start ()
	{
		// Child 1 holds the camera; child 2 is shown with it in showCamera and destroyed on
		// impact.
		cam = transform.GetChild(1).GetComponent<Camera>();
		sound_headHit = (AudioClip)Resources.Load("Sound/head hit", typeof(AudioClip));
		audio_fire = gameObject.AddComponent<AudioSource>();
		audio_fire.clip = sound_headHit;
		audio_fire.playOnAwake = false;
		audio_fire.Stop();
		audio_fire.loop = false;
		audio_fire.volume = 1;
		audio_fire.rolloffMode = AudioRolloffMode.Linear;
		
	}

	private RaycastHit hit;
	void FixedUpdate ()
	{      
		if (!isDestroyMe && targetEnemy) {
			transform.LookAt (targetEnemy.transform);
			if (GameConstants.isGamePaused || GameConstants.isGameOver) {
				// While paused, speed is left unchanged, so the bullet resumes at the speed it
				// had.
				GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, 0));
				return;
			}
			
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, speed));
			speed+=0.8f;
			// The hit distance is truncated to an int, so any distance below 2 passes the `<= 1`
			// test, for example 1.9 becomes 1.
			if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit)) {
				int distance = (int)hit.distance;
				if (hit.collider.CompareTag ("DeerCollider") && distance <= 1 && !isDestroyMe) {
					CollisionDetected ();
				}
			}
		}
	}


	public void showCamera ()
	{
		transform.GetChild (2).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (true);
		// Restored in CollisionDetected, where it overrides the LookAt made just before.
		bulletPreviousRotation = transform.rotation;		
	}

	public void setTargetObject (GameObject obj)
	{
		targetEnemy = obj;
		player = FindObjectOfType<FPS> ();	
	}


	void CollisionDetected ()
	{
		isDestroyMe = true;
		
		// Sound plays only when the stored value is 0, which is also the default when the key is
		// unset.
		if (PlayerPrefs.GetInt (myPlayerPrefs.isSound, 0) == 0) {
			GetComponent<AudioSource>().PlayOneShot(sound_headHit);
		}
		GetComponent<Rigidbody>().isKinematic = true;
		if (targetEnemy) {
			transform.LookAt (targetEnemy.transform);	
			transform.rotation = bulletPreviousRotation;
			// After the saved rotation is restored, the bullet steps back 4 units along its own
			// forward axis.
			transform.Translate (0, 0, -4);
			Enemy enemy = targetEnemy.transform.root.GetComponent<Enemy> ();
			enemy.isHitInHead = true;
			enemy.HitMe ();
			// Random.Range with int bounds excludes the maximum, so this loads clip 1 or 2.
			AudioClip deathSound = (AudioClip)Resources.Load ("Sound/EnemyDeathSound" + UnityEngine.Random.Range (1, 3), typeof(AudioClip));
			if (PlayerPrefs.GetInt (myPlayerPrefs.isSound, 0) == 0) {
				GetComponent<AudioSource>().PlayOneShot(deathSound);
			}
			
			GameObject effect = (GameObject)Instantiate (Resources.Load ("Models/BulletImpacts/Resources/effects/impactBlood"), targetEnemy.transform.position, Quaternion.identity);
			effect.transform.GetChild (0).GetComponent<ParticleSystem> ().playbackSpeed = 0.4f;
			effect.transform.LookAt (transform);
			effect.GetComponent<ParticleSystem> ().Play ();
			Destroy (effect, 3);

			headHit = GameObject.Find("HeadshotText");
			iTween.FadeTo(headHit, iTween.Hash("alpha", 0, "amount", 1));
			// After a 0.1 s delay the text rises 2 units over 3 seconds, with one fade queued on
			// each side of the move.
			iTween.MoveTo(headHit, iTween.Hash(  "delay", 0.1f,"y", headHit.transform.position.y + 2, "time", 3));
			iTween.FadeTo(headHit, iTween.Hash("delay", 0f, "alpha",1,"amount", 0));
		}
		// Child 2 and every object in the hierarchy that has a MeshRenderer are destroyed to hide
		// the bullet.
		Destroy (transform.GetChild (2).gameObject);
		MeshRenderer[] childrens = transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in childrens) {
			Destroy (child.gameObject);
		}
		StartCoroutine (EnableFiring ());
		// Moves the camera back 25 units along its own forward axis and turns it onto the target
		// for the kill view.
		cam.transform.Translate (0, 0, -25);
		cam.transform.LookAt (targetEnemy.transform);
	}

	IEnumerator EnableFiring ()
	{
		// The two-second wait holds the kill view before control returns to the player.
		yield return new WaitForSeconds (2);
		if (player) {
			player.SetFireEnable (true);
			player.MissionSuccessfull ();
		}
		Destroy (transform.gameObject);
	}



}
