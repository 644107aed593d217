/*
 * Scene controller for a level. OnEnable hooks static UI and weapon events and OnDisable unhooks
 * them. Button presses go to the input handler, bullet counts go to the UI, and the pause button
 * freezes time. Start sets the first weapon from the selected name, turns on the level object
 * chosen by SessionManager.currentLevelNumber, and after 0.1 seconds sends the current weapon's
 * clip size and bullets left to the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayManager : MonoBehaviour 
{	
	#region Public Variables
	public	GamePlayUIManager 		_gamePlayUIManager;
	public	PlayerWeapons				playerWeapons;
	public InputControl				inputControlHandler;
	public FPSPlayer 					fpsPlayerScript;
	public GameObject 				sniper3DFPSMain;

	public GameObject[]				_levelsArr;
	public Transform[]				_playerTransforms;
	
	public Material					_daySkyBox, _nightSkyBox;	

	[HideInInspector]
	public int						currentLevelForDebug =4;
	#endregion
	
	#region Private Variables	
	private bool isLevelEnd = false;

			
	#endregion
			
	#region Standard Unity functions
	void OnEnable ()
	{
		GamePlayUIManager.OnButtonDown+=new GamePlayUIManager.ButtonDownEvent(GamePlayUIManager_OnButtonDown);
		GamePlayUIManager.OnButtonUp+=new GamePlayUIManager.ButtonUpEvent(GamePlayUIManager_OnButtonUp);
			
		GamePlayUIManager.OnPauseBtnEvent+=new GamePlayUIManager.PauseButtonEvent(GamePlayUIManager_OnPauseBtnEvent);

		WeaponBehavior.onBulletsUpdate+=new WeaponBehavior.WBBulletsUpdate(WeaponBehavior_onBulletsUpdate);
		WeaponBehavior.onFireOneShot+=new WeaponBehavior.WBFireOneShot(WeaponBehavior_onFireOneShot);
	}
	
	/// <summary>
	/// Removal works with new delegate instances because delegates compare equal by target and
	/// method. Without it, the static events would keep calling this object after it is disabled or
	/// destroyed.
	/// </summary>
	void OnDisable ()
	{
		GamePlayUIManager.OnButtonDown-=new GamePlayUIManager.ButtonDownEvent(GamePlayUIManager_OnButtonDown);
		GamePlayUIManager.OnButtonUp-=new GamePlayUIManager.ButtonUpEvent(GamePlayUIManager_OnButtonUp);
		
		GamePlayUIManager.OnPauseBtnEvent-=new GamePlayUIManager.PauseButtonEvent(GamePlayUIManager_OnPauseBtnEvent);
				
		WeaponBehavior.onBulletsUpdate-=new WeaponBehavior.WBBulletsUpdate(WeaponBehavior_onBulletsUpdate);
		WeaponBehavior.onFireOneShot-=new WeaponBehavior.WBFireOneShot(WeaponBehavior_onFireOneShot);
	}

	void Start ()
	{
		SetGunAndItsSpecs();
		startGamePlay();
	}
	#endregion
	
	#region Events
	public delegate void GamePlayBtnEvent(Button btn);
	public static event GamePlayBtnEvent OnGamePlayBtnEvent;
	
	public delegate void HomeBtnEvent();
	public static event HomeBtnEvent OnHomeBtnEvent;
	
	public delegate void RestartEvent();
	public static event RestartEvent OnRestartEvent;
	
	public delegate bool WrongEnemyKilled(GameObject killedGuy);
	public static event WrongEnemyKilled onWrongEnemyKilled;
	
	public delegate void StartGamePlay ();
	public static event StartGamePlay OnStartGamePlay;	
	#endregion
	
	#region Private Functions
	void GamePlayUIManager_OnButtonDown (GameObject obj)
	{
		inputControlHandler.ButtonDown(obj);
	}

	void GamePlayUIManager_OnButtonUp (GameObject obj)
	{	
		inputControlHandler.ButtonUp(obj);
	}
	
	void GamePlayUIManager_OnPauseBtnEvent ()
	{	
		// Nothing in this class sets timeScale back. Until it rises again, every WaitForSeconds
		// coroutine, this class's and the dialogs', stays stalled.
		Time.timeScale=0.0f;
	}
	
	void LevelCompleteFail_OnLevelEndBtnEvent (UnityEngine.UI.Button btn)
	{
	}
	
		
	void FPSPlayer_OnUpdateHealth (float val)
	{
		// Mathf.Round sends halves to the even number, so a health of 72.5 shows as "72" and 73.5
		// as "74".
		_gamePlayUIManager.UpdateText("Health",Mathf.Round(val).ToString());
	}
	
	
	void WeaponBehavior_OnUpdateAmmo (string str)
	{
		_gamePlayUIManager.UpdateText("Ammo",str);
	}
		
	void WeaponBehavior_onFireOneShot ()
	{
		
	}
	
	void ObjectiveScreen_onOBJbuttonclick (Button btn)
	{
	}

    private void WeaponBehavior_onBulletsUpdate(int totalBullets, int bulletsLeft)
	{
		_gamePlayUIManager.updateRemainingBullets(totalBullets, bulletsLeft);
	}
	
	public void S3DCharacterDamage_onDie (GameObject characterObj)
	{
	}
					
	void PauseScrene_onPausebuttonclick (Button btn)
	{
	}
	
	void CharacterBehaviour_OnCharacterEscaped (GameObject character)
	{
	}
	
	public void OnPlayerHit(float damage)
	{
	}
	
	public void OnPlayerDeath()
	{
		// Started by name, so StopCoroutine("LevelEndCR") can stop it. It only waits 3 scaled
		// seconds.
		StartCoroutine("LevelEndCR",false);
	}
	
	/// <summary>
	/// Reads the weapon 0.1 scaled seconds after startGamePlay, not at once, and sends
	/// bulletsPerClip as the total and bulletsLeft as the count remaining.
	/// </summary>
	IEnumerator updateGameplayUICR()
	{
		yield return new WaitForSeconds(0.1f);
		_gamePlayUIManager.updateRemainingBullets(fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsPerClip,fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsLeft);
	}
	
	IEnumerator LevelEndCR(bool isLevelComplete)
	{
		yield return new WaitForSeconds(3);	
	}
	
	public void SetGunAndItsSpecs()
	{	
		// Gets 1 to 5 for the five known weapon names, or -1 for any other name, and passes it on
		// unchanged.
		playerWeapons.firstWeapon = GameConstants.GetGunIndex();
	}
	
	void startGamePlay()
	{
		// The level number is used as a zero-based index, and a value outside _levelsArr throws.
		// Other level objects keep their current active state.
		_levelsArr[SessionManager.currentLevelNumber].SetActive(true);
		LoadDayNightSettings();
		StartCoroutine("updateGameplayUICR");	
	}

	void populateObjectiveScreenData(){
		
	}
		
    void LoadDayNightSettings()
    {
        
    }
	#endregion
}
