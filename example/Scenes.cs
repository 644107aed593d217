// The two scenes as their Unity scene files would hold them, built on the engine stand-in: what
// the scripts find by name or tag and what their public fields need, with blank placeholder art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	static readonly string[] weaponNames = Enum.GetNames (typeof (WeaponSelectionScript.WeaponType));
	// The next free place for a button; no two buttons overlap.
	static int slot;

	public static void Register ()
	{
		Host.AddScene ("MainMenu", MainMenu);
		Host.AddScene ("GamePlay", GamePlay);
		foreach (string clip in new[] { "Sound/head hit", "Sound/EnemyDeathSound1", "Sound/EnemyDeathSound2", "Sound/Button Click2" })
			Host.AddResource (clip, new AudioClip { name = clip });
	}

	static void MainMenu ()
	{
		slot = 0;
		New ("Main Camera").AddComponent<Camera> ().tag = "MainCamera";
		New ("HUDCamera").AddComponent<Camera> ().tag = "HUDCamera";
		GameObject menu = New ("MainMenu"), scoreHUD = New ("ScoreHUD"), shopScreen = New ("WeaponSelection", active: false);
		aboutUsScript about = New ("AboutUs", active: false).AddComponent<aboutUsScript> ();
		UiButton ("Weapons", menu, () => {
			menu.SetActive (false);
			shopScreen.SetActive (true);
		});
		UiButton ("About", menu, () => {
			menu.SetActive (false);
			scoreHUD.SetActive (false);
			about.gameObject.SetActive (true);
		});
		UiButton ("Play", menu, () => SceneManager.LoadScene ("GamePlay"));

		about.mainMenuData = menu;
		about.scoreHUDData = scoreHUD;
		about.audio_button = about.gameObject.AddComponent<AudioSource> ();
		UiButton ("Cross", about.gameObject, about.crossButtonClicked);
		foreach (string method in new[] { "facebookButtonClicked", "twitterButtonClicked", "gPlusButtonClicked", "youtubeButtonClicked", "moreButtonClicked", "subwayVendetta", "trainSniper", "policeBus", "cityHeli", "armyTank", "PrivacyPolicy" })
			UiButton (method.Replace ("ButtonClicked", ""), about.gameObject, () => about.SendMessage (method));

		ConsentScript consent = New ("Consent").AddComponent<ConsentScript> ();
		consent.privacyPolicyLink = new[] { "https://example.com/privacy" };
		foreach (FieldInfo field in typeof (ConsentScript).GetFields ().Where (f => f.FieldType == typeof (Sprite)))
			field.SetValue (consent, new Sprite (400, 300) { name = field.Name });
		consent.dialog = New ("ConsentDialog", active: false);
		consent.NoDialog = New ("NoDialog", active: false);
		consent.bg = consent.dialog.AddComponent<Image> ();
		consent.okButton = UiButton ("Yes", consent.dialog, consent.Yes).AddComponent<Image> ();
		consent.noButton = UiButton ("No", consent.dialog, consent.No).AddComponent<Image> ();
		consent.noButton.gameObject.SetActive (false);
		consent.privacyButton = UiButton ("Privacy", consent.dialog, consent.openPrivacyPolicy).AddComponent<Image> ();
		UiButton ("Decline", consent.NoDialog, consent.Decline);

		SceneSwitcher switcher = New ("SceneSwitcher").AddComponent<SceneSwitcher> ();
		switcher.mainMenu = menu;
		switcher.weaponSelectionScene = shopScreen;

		WeaponSelectionScript shop = shopScreen.AddComponent<WeaponSelectionScript> ();
		shop.audio_button = shopScreen.AddComponent<AudioSource> ();
		shop.scoreHUD = scoreHUD;
		shop.moreGUI = New ("MoreGUI", active: false);
		shop.weaponsArray = weaponNames.Select (name => New (name, shopScreen)).ToArray ();
		shop.weaponsLabelButtons = weaponNames.Select ((name, i) => {
			DialogButton label = GameButton<DialogButton> (name + "Button", shopScreen);
			label.Tagging = i;
			Text ("Label", label.gameObject, name).gameObject.SetActive (false);
			return label.gameObject;
		}).ToArray ();
		shop.powerBarsArray = weaponNames.Select (name => New (name + "Power", shopScreen, active: false)).ToArray ();
		shop.obj_Buy = New ("Buy", shopScreen);
		New ("Locked", shopScreen);
		New ("UnlockAll", shopScreen);
		shop.GunPassButton = GameButton<DialogButton> ("GunPass", shopScreen).gameObject;
		shop.extraGUI = new[] { shop.GunPassButton };
		foreach (string name in new[] { "GunpassBuyButton", "BuyButton", "BackButton", "SelectedButton" })
			GameButton<DialogButton> (name, shopScreen);
		GameButton<DialogButton> ("RestoreButton", shopScreen).TouchDown_Click_Event += shop.RestorButton_OnClick;
		GameButton<DialogButton> ("NextButton", shopScreen).TouchDown_Click_Event += shop.nextButton_OnClickListener;
		GameButton<DialogButton> ("PreviousButton", shopScreen).TouchDown_Click_Event += shop.previousButton_OnClickListener;
		GameButton<DialogButton> ("PlayButton", shopScreen).TouchDown_Click_Event += shop.playButton_OnClickListener;
		GameButton<DialogButton> ("SelectButton", shopScreen).TouchDown_Click_Event += sender => shop.selectButton_OnClickListener ();
		GameButton<DialogButton> ("MoreCash", shopScreen).TouchDown_Click_Event += shop.MoreCashButton_OnClickListener;
		foreach (string name in new[] { "text_Cost", "text_total_cash", "text_total_rank" })
			Text (name, shopScreen);
		shop.notEnoughCoinsDialog = New ("NotEnoughCoins", shopScreen);
		GameButton<DialogButton> ("CloseButton", shop.notEnoughCoinsDialog);
		GameButton<DialogButton> ("MoreCashButton", shop.notEnoughCoinsDialog).TouchDown_Click_Event += shop.MoreCashNotEnoughCoinsButton_OnClickListener;
	}

	static void GamePlay ()
	{
		slot = 0;
		GameObject effect = Host.Prefab (New ("impactBlood"));
		effect.AddComponent<ParticleSystem> ();
		New ("Drops", effect).AddComponent<ParticleSystem> ();
		Host.AddResource ("Models/BulletImpacts/Resources/effects/impactBlood", effect);

		GamePlayUIManager hud = New ("GamePlayUIManager").AddComponent<GamePlayUIManager> ();
		hud.fireButton = GameButton<Button> ("Fire", hud.gameObject);
		hud.pauseButton = GameButton<Button> ("Pause", hud.gameObject);
		Text ("Bullets", hud.gameObject);
		Text ("HeadshotText", null, "HEADSHOT").color = new Color (1, 1, 1, 0);
		foreach (string sound in new[] { "CompleteSound", "FailSound", "CoinSound" })
			New (sound).AddComponent<AudioSource> ();
		GameOverDialog gameOver = hud.gameOverDialog = New ("GameOverDialog").AddComponent<GameOverDialog> ();
		New ("gameover_failed_bg", gameOver.gameObject);
		New ("gameover_complete_bg", gameOver.gameObject);
		GameButton<DialogButton> ("gameover_button_next", gameOver.gameObject);
		GameButton<DialogButton> ("gameover_button_restart", gameOver.gameObject);
		foreach (string name in new[] { "text_headshot_value", "text_reward_value", "text_target_objective", "text_total_points_value" })
			Text (name, gameOver.gameObject);
		hud.pauseDialog = New ("GamePauseDialog").AddComponent<GamePauseDialog> ();
		foreach (string name in new[] { "pause_resume_button", "pause_quit_button", "pause_restart_button" })
			GameButton<DialogButton> (name, hud.pauseDialog.gameObject);
		Text ("pause_objective_text", hud.pauseDialog.gameObject);

		GameObject bullet = Host.Prefab (New ("Bullet"));
		bullet.AddComponent<Rigidbody> ();
		bullet.AddComponent<Bullet> ();
		New ("Mesh", bullet).AddComponent<MeshRenderer> ();
		New ("Camera", bullet, active: false).AddComponent<Camera> ();
		New ("Trail", bullet, active: false);

		FPSPlayer player = New ("FPSPlayer").AddComponent<FPSPlayer> ();
		player.PlayerWeaponsComponent = player.gameObject.AddComponent<PlayerWeapons> ();
		GamePlay gamePlay = New ("GamePlay").AddComponent<GamePlay> ();
		gamePlay.playerWeaponsArray = weaponNames.Select (name => {
			GameObject weapon = New (name, gamePlay.gameObject, active: false);
			weapon.transform.localRotation = Quaternion.Euler (0, sightYaw, 0);
			FPS fps = weapon.AddComponent<FPS> ();
			fps.bulletPrefab = bullet;
			fps.gameOverDialog = gameOver;
			weapon.AddComponent<WeaponBehavior> ();
			Camera view = New ("View", weapon).AddComponent<Camera> ();
			view.tag = "MainCamera";
			New ("Crosshair", weapon).AddComponent<ChangeCrossHair> ().myCamera = view;
			return weapon;
		}).ToArray ();
		player.PlayerWeaponsComponent.weaponOrder = new GameObject[] { null }.Concat (gamePlay.playerWeaponsArray).ToArray ();

		GamePlayManager manager = New ("GamePlayManager").AddComponent<GamePlayManager> ();
		manager._gamePlayUIManager = hud;
		manager.playerWeapons = player.PlayerWeaponsComponent;
		manager.inputControlHandler = player.gameObject.AddComponent<InputControl> ();
		manager.fpsPlayerScript = player;
		GameObject deer = Host.Prefab (Deer ("Deer"));
		manager._levelsArr = new[] { Level ("Level1", manager.gameObject, deer, 40, -20, 60, 20), Level ("Level2", manager.gameObject, deer, 35, 25, 55, -25) };
		New ("Timer").AddComponent<Timer> ().tag = "Timer";

		DeerMovementScript herd = New ("Herd").AddComponent<DeerMovementScript> ();
		herd.transform.position = OnSight (95, 45);
		herd.deers = new Transform[3];
		herd.movePos = new Vector3[3];
		herd.fleePoint = new Transform[3];
		for (int i = 0; i < 3; i++) {
			herd.deers[i] = Deer ("HerdDeer" + i).transform;
			herd.deers[i].tag = "Deer";
			herd.deers[i].GetComponent<Enemy> ().tag = i;
			herd.deers[i].position = OnSight (95, 45 + 3 * i);
			herd.movePos[i] = OnSight (88, 36 + 3 * i);
			herd.fleePoint[i] = New ("FleePoint" + i, herd.gameObject).transform;
			herd.fleePoint[i].position = OnSight (130, 90 + 5 * i);
		}
	}

	// The player's view at the start looks along this turn, within GamePlay's aim limits.
	const float sightYaw = 325;

	// A point on the ground, distance ahead on the starting sight line and side to its right.
	static Vector3 OnSight (float distance, float side)
	{
		return Quaternion.Euler (0, sightYaw, 0) * new Vector3 (side, -1.5f, distance);
	}

	// A level's area with its paths, given as pairs of distance and side. Each path comes in from
	// the side and ends on the sight line, so that a deer that has walked it stands in the
	// crosshair at the start.
	static GameObject Level (string name, GameObject parent, GameObject deer, params float[] paths)
	{
		GameObject level = New (name, parent, active: false);
		Area area = level.AddComponent<Area> ();
		area.enemy_prefab = deer;
		area.maxEnemyCount = area.maxEnemy_at_a_Time = 2;
		GameObject pathList = New ("Paths", level);
		New ("EnemyObject", level);
		for (int i = 0; i < paths.Length; i += 2)
			New ("Path" + i / 2, pathList).AddComponent<iTweenPath> ().nodes = new[] { OnSight (paths[i] + 10, paths[i + 1]), OnSight (paths[i] + 5, paths[i + 1] / 2), OnSight (paths[i], 0) };
		return level;
	}

	// A deer: the walking script, an animated body, and the head with the collider that is shot.
	static GameObject Deer (string name)
	{
		GameObject deer = New (name);
		deer.AddComponent<Enemy> ();
		New ("Body", deer).AddComponent<Animation> ();
		New ("Head", deer, 0, 1.5f).AddComponent<BoxCollider> ().tag = "DeerCollider";
		return deer;
	}

	static GameObject New (string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject (name);
		g.transform.localPosition = new Vector3 (x, y);
		if (parent) g.transform.SetParent (parent.transform, false);
		g.SetActive (active);
		return g;
	}

	static TextMesh Text (string name, GameObject parent, string text = "")
	{
		TextMesh mesh = New (name, parent).AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	// An object at the next free place for a button.
	static GameObject Slot (string name, GameObject parent)
	{
		return New (name, parent, -6 + slot % 12 * 1.05f, -3 + slot++ / 12 * 0.6f);
	}

	// The game's own button, with a blank sprite.
	static T GameButton<T> (string name, GameObject parent) where T : Button, new ()
	{
		GameObject g = Slot (name, parent);
		g.AddComponent<SpriteRenderer> ().sprite = new Sprite (80, 40) { name = "blank" };
		return g.AddComponent<T> ();
	}

	// A uGUI button wired to a method with no argument, as a Unity scene wires it.
	static GameObject UiButton (string name, GameObject parent, Action onClick)
	{
		GameObject g = Slot (name, parent);
		g.AddComponent<UnityEngine.UI.Button> ().onClick = onClick;
		return g;
	}
}
