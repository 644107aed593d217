using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The gameplay HUD: the fire and pause buttons, the HUD texts, and the pause and level end
/// dialogs' buttons.
/// </summary>
public class GamePlayUIManager : MonoBehaviour {
	public delegate void ButtonDownEvent (GameObject obj);
	public delegate void ButtonUpEvent (GameObject obj);
	public delegate void PauseButtonEvent ();
	public static event ButtonDownEvent OnButtonDown;
	public static event ButtonUpEvent OnButtonUp;
	public static event PauseButtonEvent OnPauseBtnEvent;

	public Button fireButton;
	public Button pauseButton;
	public GamePauseDialog pauseDialog;
	public GameOverDialog gameOverDialog;

	void Start () {
		fireButton.TouchDown_Click_Event += FireButton_OnClick;
		pauseButton.TouchDown_Click_Event += PauseButton_OnClick;
		StartCoroutine (SetUpDialogs ());
	}

	// The dialogs find their buttons in their own Start, so they begin active and are hidden
	// here a frame later.
	IEnumerator SetUpDialogs () {
		yield return null;
		pauseDialog.pause_resume_button.TouchDown_Click_Event += ResumeButton_OnClick;
		pauseDialog.pause_restart_button.TouchDown_Click_Event += RestartButton_OnClick;
		pauseDialog.pause_quit_button.TouchDown_Click_Event += QuitButton_OnClick;
		gameOverDialog.restartButton.TouchDown_Click_Event += RestartButton_OnClick;
		gameOverDialog.nextButton.TouchDown_Click_Event += NextButton_OnClick;
		pauseDialog.Hide ();
		gameOverDialog.Hide ();
	}

	public void UpdateText (string name, string value) {
		transform.Find (name).GetComponent<TextMesh> ().text = value;
	}

	public void updateRemainingBullets (int totalBullets, int bulletsLeft) {
		UpdateText ("Bullets", bulletsLeft + "/" + totalBullets);
	}

	void FireButton_OnClick () {
		if (OnButtonDown != null)
			OnButtonDown (fireButton.gameObject);
		if (OnButtonUp != null)
			OnButtonUp (fireButton.gameObject);
	}

	void PauseButton_OnClick () {
		if (OnPauseBtnEvent != null)
			OnPauseBtnEvent ();
		GameConstants.isGamePaused = true;
		foreach (Area area in Areas ())
			area.Pause ();
		pauseDialog.Show ();
		pauseDialog.SetTargetObjectiveText (GameConstants.currentObjectiveText);
	}

	void ResumeButton_OnClick (GameObject sender) {
		pauseDialog.Hide ();
		Time.timeScale = 1;
		GameConstants.isGamePaused = false;
		foreach (Area area in Areas ())
			area.Resume ();
	}

	void RestartButton_OnClick (GameObject sender) {
		GameConstants.Reset ();
		Time.timeScale = 1;
		SceneManager.LoadScene ("GamePlay");
	}

	void QuitButton_OnClick (GameObject sender) {
		GameConstants.Reset ();
		Time.timeScale = 1;
		// Tells the consent popup that this is no fresh start.
		PlayerPrefs.SetInt ("Coming_From_OtherScene", 1);
		SceneManager.LoadScene ("MainMenu");
	}

	// The next level, back to the first after the last.
	void NextButton_OnClick (GameObject sender) {
		SessionManager.currentLevelNumber = (SessionManager.currentLevelNumber + 1) % FindObjectOfType<GamePlayManager> ()._levelsArr.Length;
		RestartButton_OnClick (sender);
	}

	// The active level's areas; the levels are children of the GamePlayManager.
	Area[] Areas () {
		return FindObjectOfType<GamePlayManager> ().GetComponentsInChildren<Area> ();
	}
}
