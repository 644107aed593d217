using UnityEngine;
using System.Collections;

public class Area : MonoBehaviour {
	public enum AreaType
	{
		EnemyWithGUN,
		EnemyWithBazzuka,
	}
	public AreaType areaType;
	// Get the player object to be passed to the below enemy script file.
	private FPS player;
	// No of paths through which to enemies will come.
	private iTweenPath[] paths;
	private Transform enemyGameObject;
	private Transform pathGameObject;
	// timer prefab used to time the enemy generation.
	private GameObject prefab_timer;
	// enemy collection.
	private ArrayList enemyArray;
	// enemy prefab , please assign it in project setup or from unity engine.
	public GameObject enemy_prefab;
	public GameObject previous_enemy_prefab;
	public int maxEnemyCount = 1;
	public int maxEnemy_at_a_Time = 1;
	private int random;
	private float time;
	private Timer enemyGenerationTimer;
	public float timerValueMin = 5;
	public float timerValueMax = 10;
	// collection of busy path (which are having enemy at this time)
	private ArrayList busyPathArray;

	// Use this for initialization
	void Start () {
		pathGameObject = transform.Find ("Paths");
		enemyGameObject = transform.Find ("EnemyObject");
		enemyArray = new ArrayList ();
		busyPathArray = new ArrayList ();
		prefab_timer = GameObject.FindGameObjectWithTag ("Timer");
		int pathCount = pathGameObject.childCount;
		paths = new iTweenPath[pathCount];
		for(int i=0; i<pathCount; i++)
		{
			iTweenPath path = pathGameObject.GetChild (i).GetComponent<iTweenPath>();
			paths [i] = path;
		}
		// prefab_timer must be set first; the first wave waits 2, later waves a random time.
		enemyGenerationTimer = CreateTimer (2);
		enemyGenerationTimer.StartTimer ();
	}

	public void SetPlayer(FPS p){
		player = p;
	}

	public void ClearArea()
	{
		// Walking backwards keeps indices not yet visited valid while entries are removed.
		for (int i = enemyArray.Count - 1; i >= 0; i--) {
			GameObject obj = (GameObject)enemyArray[i];
			Enemy enemy = (Enemy)obj.GetComponent("Enemy");
			enemy.HitMe();
			enemyArray.Remove(obj);
			Destroy(obj,4f);
		}
	}

	public void Pause()
	{
		enemyGenerationTimer.pause ();
		for (int i = 0; i < enemyArray.Count; i++) {
			GameObject obj = (GameObject)enemyArray[i];
			Enemy enemy = (Enemy)obj.GetComponent("Enemy");
			enemy.Pause();
		}
	}
	public void Resume()
	{
		enemyGenerationTimer.resume ();
		for (int i = 0; i < enemyArray.Count; i++) {
			GameObject obj = (GameObject)enemyArray[i];
			Enemy enemy = (Enemy)obj.GetComponent("Enemy");
			enemy.Resume();
		}
	}
	// Instantiate the enemy acc to time duration.
	void Update () {
		if (!GameConstants.isGameOver) {
			// Nothing spawns until SetPlayer has been called.
			if (enemyGenerationTimer.Toggle () && player != null) {
				// Cleared each wave, so the duplicate check below only keeps two enemies of this
				// wave off the same path.
				busyPathArray.Clear ();
				// Counts attempts, not spawns: a repeated path pick uses up an attempt, so a wave
				// can add fewer than maxEnemy_at_a_Time. maxEnemyCount caps enemies alive at once.
				for (int count = 0; count < maxEnemy_at_a_Time && enemyArray.Count < maxEnemyCount; count ++) {
					// The integer range excludes the top, giving 0 to paths.Length - 1; at least
					// one path child is required.
					random = Random.Range (0, paths.Length);
					if (!busyPathArray.Contains (random)) {
						// Adding instance to the world.
						GameObject enemyGo = Instantiate (enemy_prefab, enemy_prefab.transform.position, Quaternion.identity) as GameObject;
						// Handle the enemy script, setting time to live etc.
						Enemy enemy = (Enemy)enemyGo.GetComponent ("Enemy");
						enemy.SetArea (this);
						enemy.SetType (areaType);
						enemy.SetPathPoints (iTweenPath.GetPath (paths [random].name));
						enemy.SetPathNo (random);
						// adding enemy object in a collection.
						enemyArray.Add (enemyGo);
						// adding path in busy path collection.
						busyPathArray.Add (enemy.GetPathNo ());
					}
				}
				// A float pick between the limits, for example 5 to 10 by default.
				enemyGenerationTimer.SetTimeDuration (Random.Range (timerValueMin, timerValueMax));
			}
			// Removing inside this forward loop shifts the next enemy into index i, so it is
			// skipped and handled next frame.
			for (int i = 0; i < enemyArray.Count; i++) {
				GameObject obj = (GameObject)enemyArray [i];
				Enemy enemy = (Enemy)obj.GetComponent ("Enemy");
				// check if the enemy if fullfil collision criteria.
				if (enemy.isHit) {
					// remove path from busy array
					busyPathArray.Remove(enemy.GetPathNo());
					// remove from enemy array
					enemyArray.Remove (obj);
					// destroy body after a delay
					if (enemy.isHitInHead) {
						Destroy (obj, 6f);
					} else {
						Destroy (obj, 2f);
					}
				}
			}
		}
	}

	// timer prefab which instantiate the enemy game object waiting till time duration.
	private Timer CreateTimer(int delay)
	{
		GameObject timerObject = Instantiate (prefab_timer, Vector3.zero, Quaternion.identity) as GameObject;
		Timer timer = (Timer)timerObject.GetComponent ("Timer");
		timer.SetTimeDuration (delay);
		return timer;
	}
}
