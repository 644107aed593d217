/*
 * Drives the GamePlay scene through the Play helper and checks what a player sees and what the
 * game records. The areas covered are the chosen weapon and level at the start, drag-limited
 * aiming, the crosshair's raycast, deer waves on their paths, hit and missed shots, the herd,
 * pause, and the game-over dialog. Each test starts the scene with Play.Start, sometimes setting
 * static state first in the callback. It then advances time with Play.Do commands such as wait,
 * click and drag, and inspects objects found by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 10-17: a level of the gameplay, from the start.
public class GamePlayTests
{
	/// <summary>
	/// Only root objects of the active scene named Deer(Clone) count, so a deer placed under a
	/// parent would be missed.
	/// </summary>
	static Enemy[] WalkingDeer ()
	{
		return SceneManager.GetActiveScene ().GetRootGameObjects ().Where (g => g.name == "Deer(Clone)").Select (g => g.GetComponent<Enemy> ()).ToArray ();
	}

	/// <summary>
	/// The index wraps, so -1 means the last node: with 5 nodes, (-1 + 5) % 5 gives 4. This works
	/// for indices from minus the node count upward.
	/// </summary>
	static Vector3 Node (Enemy deer, int index)
	{
		Vector3[] nodes = iTweenPath.GetPath ("Path" + deer.GetPathNo ());
		return nodes[(index + nodes.Length) % nodes.Length];
	}

	/// <summary>
	/// Compares by distance rather than per component, with a tolerance of 0.01 by default; a
	/// failure message shows both vectors.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True ((expected - actual).magnitude < within, expected + " != " + actual);
	}

	// Every path ends on the sight line at the start: fire once a deer has walked its path.
	static void KillShot ()
	{
		Play.Do ("wait 10", "click Fire", "wait 6");
	}

	[Fact]
	public void LevelStartsWithTheChosenWeapon ()
	{
		Play.Start ("GamePlay", () => GameConstants.SelectedWeaponName = "Hawk");
		Assert.True (Play.Shown ("Hawk"));
		Assert.False (Play.Shown ("Rifle") || Play.Shown ("Mini"));
		Assert.Equal (3, Play.Get<PlayerWeapons> ("FPSPlayer").firstWeapon);
		Assert.True (Play.Shown ("Level1"));
		Assert.False (Play.Shown ("Level2"));
		Play.Do ("wait 0.2");
		Assert.Equal ("5/5", Play.Text ("Bullets"));
	}

	[Fact]
	public void DragTurnsTheViewWithinTheLimits ()
	{
		Play.Start ("GamePlay");
		Transform rifle = Play.Get<Transform> ("Rifle");
		Play.Do ("drag 100 0");
		// A 100-pixel drag to the right gives a yaw of 335, which is -25 in the 0-360 range that
		// eulerAngles returns, checked to one decimal place.
		Assert.Equal (335, rifle.localRotation.eulerAngles.y, 1);
		Play.Do ("drag -5000 5000");
		// A drag far past the limits stops at 290 on x and y (-70 each); the reverse drag stops at
		// 80 on x and 359 on y.
		Near (new Vector3 (290, 290, 0), rifle.localRotation.eulerAngles, 0.1f);
		Play.Do ("drag 5000 -5000");
		Near (new Vector3 (80, 359, 0), rifle.localRotation.eulerAngles, 0.1f);
	}

	[Fact]
	public void CrosshairSeesADeerThroughLayer17Only ()
	{
		Play.Start ("GamePlay");
		ChangeCrossHair crosshair = Play.Get<ChangeCrossHair> ("Crosshair");
		Assert.False (crosshair.isEnemyDetected);
		Play.Do ("wait 10");
		Assert.True (crosshair.isEnemyDetected);

		// A box straight ahead on layer 17 leaves the deer detected, but moved to layer 0 it hides
		// the deer.
		GameObject bush = new GameObject ("Bush") { layer = 17 };
		bush.AddComponent<BoxCollider> ();
		bush.transform.position = crosshair.transform.forward * 10;
		Play.Do ("wait 0.1");
		Assert.True (crosshair.isEnemyDetected);
		bush.layer = 0;
		Play.Do ("wait 0.1");
		Assert.False (crosshair.isEnemyDetected);
	}

	[Fact]
	public void DeerComeInWavesAndWalkTheirPaths ()
	{
		Play.Start ("GamePlay");
		// No deer exist at 1.8 seconds, and the first wave of one or two is out by 2.1 seconds.
		Play.Do ("wait 1.8");
		Assert.Empty (WalkingDeer ());
		Play.Do ("wait 0.3");
		Enemy[] wave = WalkingDeer ();
		Assert.InRange (wave.Length, 1, 2);
		// Each deer in a wave walks its own path.
		Assert.Equal (wave.Length, wave.Select (d => d.GetPathNo ()).Distinct ().Count ());
		foreach (Enemy deer in wave) Near (Node (deer, 0), deer.transform.position, 1.5f);
		Play.Do ("wait 8");
		// After 8 more seconds, each deer stands on its path's last node.
		foreach (Enemy deer in wave) Near (Node (deer, -1), deer.transform.position);

		for (int i = 0; i < 20; i++) {
			Play.Do ("wait 1");
			Assert.InRange (WalkingDeer ().Count (d => !d.isHit), 1, 2);
		}

		// A hit deer leaves the area and goes later.
		Enemy hit = WalkingDeer ()[0];
		hit.HitMe ();
		Play.Do ("wait 2.1");
		// Uses Object's bool conversion, which turns false once the deer's object is destroyed.
		Assert.False (hit);
	}

	[Fact]
	public void KillShotFliesToTheHeadAndCompletesTheLevel ()
	{
		Play.Start ("GamePlay");
		Play.Do ("wait 10", "click Fire");
		// The shot spends one of the five bullets, a bullet object flies, and firing stays off
		// while it flies.
		Assert.Equal ("4/5", Play.Text ("Bullets"));
		Assert.True (Play.Shown ("Bullet(Clone)"));
		Assert.False (GameConstants.isFireEnabled);
		Play.Do ("wait 2");
		Assert.True (WalkingDeer ().Any (d => d.isHitInHead));
		// The headshot text has become visible, since its alpha is above zero.
		Assert.True (Play.Get<TextMesh> ("HeadshotText").color.a > 0);
		Play.Do ("wait 4");
		Assert.True (GameConstants.isFireEnabled && GameConstants.isGameOver);
		Assert.True (Play.Shown ("gameover_complete_bg"));
		Assert.False (Play.Shown ("gameover_failed_bg"));
		Assert.Equal ("200", Play.Text ("text_reward_value"));
		Assert.Equal ("200", Play.Text ("text_total_points_value"));
		Assert.Equal ("1", Play.Text ("text_headshot_value"));
		// The saved cash equals the reward, which holds only if totalcash was zero when the level
		// began.
		Assert.Equal (200, PlayerPrefs.GetInt ("totalcash"));
	}

	[Fact]
	public void MissedShotSendsTheHerdToItsFleePoints ()
	{
		Play.Start ("GamePlay");
		DeerMovementScript herd = Play.Get<DeerMovementScript> ("Herd");
		// Dragging 300 pixels right turns the aim off the deer, so a bullet is spent but no
		// Bullet(Clone) appears.
		Play.Do ("wait 10", "drag 300 0", "click Fire");
		Assert.Equal ("4/5", Play.Text ("Bullets"));
		Assert.False (Play.Shown ("Bullet(Clone)"));
		Play.Do ("wait 12");
		for (int i = 0; i < herd.deers.Length; i++) Near (herd.fleePoint[i].position, herd.deers[i].position);
	}

	[Fact]
	public void NoBulletsNoShot ()
	{
		Play.Start ("GamePlay");
		// With no bullets, WeaponBehavior.Update consumes the press and returns before firing, so
		// there is no shot, no bullet and no flight.
		Play.Get<WeaponBehavior> ("Rifle").bulletsLeft = 0;
		Play.Do ("wait 10", "click Fire", "wait 12");
		Assert.Equal ("0/5", Play.Text ("Bullets"));
		Assert.False (Play.Shown ("Bullet(Clone)"));
		DeerMovementScript herd = Play.Get<DeerMovementScript> ("Herd");
		Near (herd.movePos[0], herd.deers[0].position);
	}

	[Fact]
	public void HerdWalksToItsPlacesAtTwoUnitsASecond ()
	{
		Play.Start ("GamePlay");
		DeerMovementScript herd = Play.Get<DeerMovementScript> ("Herd");
		// Walking time at 2 units a second: at 10 units away that is 5 seconds, so at 4.5 seconds
		// a deer is still 1 unit short and at 5.1 seconds it has arrived.
		float time = Vector3.Distance (herd.transform.position, herd.movePos[0]) / 2;
		Play.Do ("wait " + (time - 0.5f));
		Assert.True (Vector3.Distance (herd.movePos[0], herd.deers[0].position) > 0.5f);
		Play.Do ("wait 0.6");
		Near (herd.movePos[0], herd.deers[0].position);
	}

	[Fact]
	public void PauseStopsTheLevelAndResumeGoesOn ()
	{
		Play.Start ("GamePlay");
		// A timeScale of 0 makes Host.Frame's deltaTime 0, so game time stops and the deer stays
		// where it is.
		Play.Do ("wait 3", "click Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (GameConstants.isGamePaused);
		Assert.Equal (GameConstants.currentObjectiveText, Play.Text ("pause_objective_text"));
		Enemy deer = WalkingDeer ()[0];
		Vector3 at = deer.transform.position;
		Play.Do ("wait 2");
		Assert.Equal (at, deer.transform.position);
		Play.Do ("click pause_resume_button");
		Assert.False (Play.Shown ("GamePauseDialog") || GameConstants.isGamePaused);
		Play.Do ("wait 1");
		Assert.NotEqual (at, deer.transform.position);
	}

	[Fact]
	public void PauseRestartReloadsAndQuitGoesToTheMenu ()
	{
		Play.Start ("GamePlay");
		// Restart reloads the level with no deer yet, an unpaused game and a timeScale of 1.
		Play.Do ("wait 3", "click Pause", "click pause_restart_button");
		Assert.Empty (WalkingDeer ());
		Assert.Equal (1, Time.timeScale);
		Assert.False (GameConstants.isGamePaused);
		// Quit goes to MainMenu without the consent dialog and leaves Coming_From_OtherScene at 0.
		Play.Do ("click Pause", "click pause_quit_button");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.False (Play.Shown ("ConsentDialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Coming_From_OtherScene"));
	}

	[Fact]
	public void NextAfterTheLastLevelGoesBackToTheFirst ()
	{
		// With level index 1, the last level, Level2 is shown; Next then wraps to index 0 and
		// Level1 starts afresh.
		Play.Start ("GamePlay", () => SessionManager.currentLevelNumber = 1);
		Assert.True (Play.Shown ("Level2"));
		KillShot ();
		Play.Do ("click gameover_button_next");
		Assert.Equal (0, SessionManager.currentLevelNumber);
		Assert.True (Play.Shown ("Level1"));
		Assert.False (GameConstants.isGameOver);
		Play.Do ("wait 10");
		Assert.NotEmpty (WalkingDeer ());
	}

	[Fact]
	public void FailedLevelShowsTheTotalAtOnceAndRestartReplaysIt ()
	{
		Play.Start ("GamePlay");
		GameOverDialog dialog = Object.FindObjectOfType<GamePlayUIManager> ().gameOverDialog;
		// The dialog is driven directly, and the failed screen shows the total of 750 at once,
		// with no frames run.
		dialog.SetTotalPoints ("750");
		dialog.Show (false);
		Assert.True (Play.Shown ("gameover_failed_bg"));
		Assert.False (Play.Shown ("gameover_complete_bg"));
		Assert.Equal ("750", Play.Text ("text_total_points_value"));
		// Restart closes the dialog and replays the same level, Level1.
		Play.Do ("click gameover_button_restart");
		Assert.False (Play.Shown ("GameOverDialog"));
		Assert.True (Play.Shown ("Level1"));
	}
}
