/*
 * Runs a weapon shop screen. One weapon slot is shown at a time, with its model, label and power
 * bar, and the player can cycle through slots or tap one, buy a locked slot with stored cash, and
 * leave with the last owned choice passed to gameplay. Ownership is kept in PlayerPrefs keys
 * "weapon"+slot (1 = owned), along with "selectedWeapon", "totalcash" and "unlock_all", and the
 * cash is mirrored in GameConstants.totalCash. Start wires the DialogButton click events and hides
 * the purchase widgets. Each browsing handler changes index and then calls checkSelectedWeapon to
 * refresh the cost text and the lock overlay.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WeaponSelectionScript : MonoBehaviour {
	public enum WeaponType {
		Rifle,
		Dragonov,
		Hawk,
		MK11,
		Mini
	};

	/// <summary>
	/// Used only for its Length, as the wrap bound in nextButton_OnClickListener;
	/// previousButton_OnClickListener wraps with weaponsArray.Length, so both are expected to hold
	/// the same count.
	/// </summary>
	WeaponType[] weapons = {
		WeaponType.Rifle,
		WeaponType.Dragonov,
		WeaponType.Hawk,
		WeaponType.MK11,
		WeaponType.Mini
	};

	/// <summary>
	/// Parallel tables indexed by the same slot as weaponsArray, weaponsLabelButtons and
	/// powerBarsArray; for example slot 3 costs 16500, gives 3 points and has kill power 10.
	/// </summary>
	int[] priceArray =  { 1000, 4500, 10500, 16500, 20500 };
	int[] weaponPointsArray = { 2, 2, 2, 3, 3 };
	int[] weaponKillPowerArray = { 13, 13, 10, 10, 10 };

	public GameObject scoreHUD;
	public GameObject moreGUI;
	public GameObject[] extraGUI;
	AudioClip buttonClick;
	
	GameObject selectButton;
	GameObject selectedButton;
	GameObject backButton;
	GameObject watchVideoButton;

	public GameObject []weaponsArray;
	
	Camera cam;

	public AudioClip music_background;
	public GameObject[] weaponsLabelButtons;
	public GameObject[] powerBarsArray;

	/// <summary>
	/// index is the slot on display; lastSelectedIndex is the owned slot whose stats
	/// playButton_OnClickListener hands to gameplay.
	/// </summary>
	int index;
	int unlockedIndex;
	int limit;
	int lastSelectedIndex;

	AudioClip sound_buttonClick;
	public AudioSource audio_button;
	public GameObject GunPassButton, obj_Buy, UnlockAllButton, LOCKED;

	public GameObject BuyButton;
	public GameObject GunPassBuyButton;
	public GameObject RestoreButton;
	public GameObject notEnoughCoinsDialog;
	
	GameObject obj_Cost;
	TextMesh text_Cost;
	
	TextMesh text_total_cash;
	TextMesh text_rank;
	TextMesh text_cash;

	bool isUnlockAll;
	
	int totalCash,totalRank;

	int lockedWeaponNum;

	SceneSwitcher sceneSwitcher;

	void Start () {
	
		// Restores normal time flow so the iTween animations started below run on this screen.
		Time.timeScale = 1;
		GameConstants.isWeaponScreenFirst = false;

		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent <SceneSwitcher>();
		// Slot 0 is always marked owned, so the default selectedWeapon of 0 always points at a
		// usable weapon.
		PlayerPrefs.SetInt("weapon0",1);

		if (PlayerPrefs.GetInt ("unlock_all") == 1)   {
			isUnlockAll = true;
		}
		
		// selectedWeapon reads as 0 when unset; it must be a valid slot because it indexes the
		// scene arrays right away.
		index = lastSelectedIndex = PlayerPrefs.GetInt ("selectedWeapon");
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (true); //display the label for weapon

		obj_Buy.SetActive (false);

		obj_Cost = GameObject.Find ("text_Cost");
		text_Cost = obj_Cost.GetComponent <TextMesh>();
		obj_Cost.SetActive (false);

		text_total_cash = GameObject.Find ("text_total_cash").GetComponent<TextMesh>();
		text_rank = GameObject.Find ("text_total_rank").GetComponent<TextMesh>();
		text_cash = GameObject.Find ("text_total_cash").GetComponent<TextMesh>();
		// Mirrored into GameConstants so OnEnable can redisplay cash without reading PlayerPrefs.
		totalCash = PlayerPrefs.GetInt ("totalcash");
		GameConstants.totalCash = totalCash;

		text_total_cash.text = "" + totalCash;
		
		totalRank = PlayerPrefs.GetInt ("rank");
		text_rank.text = "" + PlayerPrefs.GetInt ("unlockedlevels",1);


		// Hides every model and clears isUnlockAll if any slot lacks its owned flag, so the flag
		// ends up true only when every slot is owned.
		for (int i=0; i<weaponsArray.Length; i++) {

			weaponsArray[i].SetActive (false);
			if (PlayerPrefs.GetInt ("weapon" + i) == 0){
				isUnlockAll = false;
			}		
		}
		
		powerBarsArray [index].SetActive (true);

		for(int i=0;i<weaponsLabelButtons.Length;i++){
			// Each label button reports its slot through its Tagging value to
			// WeaponSelectionButton_OnClick.
			weaponsLabelButtons[i].GetComponent <DialogButton>().TouchDown_Click_Event+=WeaponSelectionButton_OnClick ;
		}

		weaponsArray [index].SetActive (true);

		limit = weaponsArray.Length;
		
		cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent <Camera>();
		backButton = GameObject.Find ("BackButton");
		selectButton = GameObject.Find ("SelectButton");
		selectedButton = GameObject.Find ("SelectedButton");

		UnlockAllButton = GameObject.Find ("UnlockAll");

		//iTween Tween repeat all time when Scence is showing.
		iTween.PunchPosition(GunPassButton,iTween.Hash("x",0.5f,"time",1,"delay",0.4f,"looptype","loop","easetype",iTween.EaseType.easeOutQuad));

		//LOCKED button setting
		LOCKED = GameObject.Find("Locked");
		LOCKED.SetActive (false);

		//UnlockAll buy button setting
		UnlockAllButton.SetActive (false);
		
		BuyButton = GameObject.Find ("BuyButton");
		// Buys whatever slot index holds at the moment of the click.
		BuyButton.GetComponent <DialogButton>().TouchDown_Click_Event+=WeaponUnlockButton_OnClick;
		
		//RESTORE purchase button setting
		RestoreButton = GameObject.Find ("RestoreButton");
		RestoreButton.SetActive (false);

		GunPassBuyButton = GameObject.Find("GunpassBuyButton");
		GunPassBuyButton.SetActive(false);
		//The first button name is GunpassButton. and Gunpass buyButton named GunpassBuyButton
		GunPassBuyButton.GetComponent<DialogButton>().TouchDown_Click_Event+=BuyAllWeapons_OnClick;
		GunPassButton.GetComponent<DialogButton>().TouchDown_Click_Event+=BuyAllWeapons_OnClick;

		backButton.GetComponent <DialogButton>().TouchDown_Click_Event+=backButton_OnClickListener;
		GameObject.Find ("CloseButton").GetComponent <DialogButton>().TouchDown_Click_Event+=OkButton_OnClick ;

		sound_buttonClick = (AudioClip)Resources.Load ("Sound/Button Click2",typeof(AudioClip));

		BuyButton.SetActive (false);
		GunPassBuyButton.SetActive (false);
		notEnoughCoinsDialog.SetActive (false);

		// Flushes the weapon0 flag written above.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Unity calls this before Start on the first activation, when the text fields are still
	/// unassigned, so the refresh is gated by GameConstants.isWeaponScreenFirst, which Start sets
	/// to false.
	/// </summary>
	void OnEnable () {

		if (!GameConstants.isWeaponScreenFirst) {
			totalCash = GameConstants.totalCash;
			
			text_total_cash.text = "" + totalCash;

			totalRank = PlayerPrefs.GetInt ("rank");
			text_rank.text = "" + PlayerPrefs.GetInt ("unlockedlevels",1);
		}

		// With everything unlocked, the purchase entry points are hidden each time the screen is
		// shown.
		if (PlayerPrefs.GetInt ("unlock_all", 0) == 1) {
			
			isUnlockAll = true;

			obj_Buy.SetActive (false);

			GunPassButton.SetActive(false);

		}
	}

	/// <summary>
	/// Switches to the gun-pass view: it hides the current weapon and its label and shows the
	/// unlock-all panel and the buy widgets, and it is ignored while a purchase is in progress.
	/// </summary>
	public void GunPassButton_OnClickListener(GameObject sender){
		if (GameConstants.purchasingWeapon) return;

		if (GunPassBuyButton) {
			GunPassBuyButton.SetActive (true);
		}

		weaponsArray[index].SetActive(false);
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (false);

		UnlockAllButton.SetActive (true);

		PlayButtonSound ();

		obj_Cost.SetActive (false);
		obj_Buy.SetActive (true);

		LOCKED.SetActive (false);

		
		// Stops any tween named colorTween and fades the gun-pass button back to white over 0.4 s.
		iTween.StopByName("colorTween");
		iTween.ColorTo(GunPassButton,iTween.Hash("color",Color.white,"time",0.4f));

		BuyButton.SetActive (false);

	}

	public void BuyAllWeapons_OnClick(GameObject sender){
		if (GameConstants.purchasingWeapon) return;
		Debug.Log ("Buy All Weapons ");

		PlayButtonSound ();
	}

	/// <summary>
	/// Marks every slot owned and persists unlock_all. It does not change index or the selection.
	/// </summary>
	public void UnlockAll() {
		
		isUnlockAll = true;

		for (int i=0; i<weaponsArray.Length; i++) {
			
			PlayerPrefs.SetInt ("weapon" + i, 1);
		}	

		PlayerPrefs.SetInt ("unlock_all", 1); 
		PlayerPrefs.Save ();

		if (LOCKED) {
			LOCKED.SetActive (false);
		}

		GunPassButton.SetActive (false);
		UnlockAllButton.SetActive (false);
		BuyButton.SetActive (false);
		UnlockAllButton.SetActive (false);

	}

	/// <summary>
	/// Leaves the insufficient-cash dialog for the more-cash panel, hiding the score HUD and every
	/// extraGUI object.
	/// </summary>
	public void MoreCashNotEnoughCoinsButton_OnClickListener (GameObject sender) {
		PlayButtonSound ();

		notEnoughCoinsDialog.SetActive (false);
		LOCKED.SetActive (true);

		scoreHUD.SetActive (false);
		moreGUI.SetActive (true);

		foreach (GameObject obj in extraGUI) {
			obj.SetActive (false);
		}
	}

	public void MoreCashButton_OnClickListener (GameObject sender) {
		PlayButtonSound ();
		
		moreGUI.SetActive (true);
		
		foreach (GameObject obj in extraGUI) {
			obj.SetActive (false);	
		}
		scoreHUD.SetActive (false);
	}
	
	public void ShowInsufficientPointDialog(){
		notEnoughCoinsDialog.SetActive (true);
		LOCKED.SetActive (false);
	}
	
	/// <summary>
	/// Sets purchasingWeapon, which makes every handler that checks it return early; nothing in
	/// this class clears it.
	/// </summary>
	public void RestorButton_OnClick(GameObject sender){
		if (GameConstants.purchasingWeapon) return;
		PlayButtonSound ();
		GameConstants.purchasingWeapon = true;
	}
	
	/// <summary>
	/// Buys the displayed slot. For example, with cash 5000 and slot 1 (price 4500), 500 is stored
	/// and slot 1 becomes owned; with cash 3000 the insufficient-cash dialog opens instead.
	/// </summary>
	public void WeaponUnlockButton_OnClick(GameObject sender){
		
		if (GameConstants.purchasingWeapon) return;
		
		obj_Cost.SetActive (true);
		obj_Buy.SetActive (false);

		BuyButton.SetActive (true);

		if (totalCash < priceArray [index]) {
			ShowInsufficientPointDialog ();
		} else {
			
			//do payment from user's cash
			
			totalCash -= priceArray [index];
			if (totalCash < 0)
				totalCash = 0;

			LOCKED.SetActive (false);
			BuyButton.SetActive (false);
			obj_Cost.SetActive (false);


			PlayerPrefs.SetInt ("totalcash", totalCash);
			PlayerPrefs.SetInt ("weapon" + index, 1);
			PlayerPrefs.Save ();
			
			// Re-read from PlayerPrefs so GameConstants matches the saved value when OnEnable next
			// runs.
			GameConstants.totalCash = PlayerPrefs.GetInt ("totalcash", 0);

			text_total_cash.text = "" + totalCash;

			//checked isUnlockAll weapons.
			bool checkedAllWeapon = true;
			// Once every slot is owned after this purchase, the gun-pass button is hidden;
			// unlock_all is not written here.
			for (int i=0; i<weaponsArray.Length; i++) {
				if (PlayerPrefs.GetInt ("weapon" + i) == 0){
					checkedAllWeapon = false;				
				}		
			}
			
			if (checkedAllWeapon) {
				GunPassButton.SetActive (false);
			}

			text_Cost.text = "0";
			// The bought gun becomes the selection.
			lastSelectedIndex = index;
		
			
			PlayerPrefs.SetInt ("selectedWeapon", lastSelectedIndex);	
			
		}
		PlayButtonSound ();
	}

	/// <summary>
	/// Closes the insufficient-cash dialog and shows the model and lock overlay again; the Android
	/// back key also routes here while the dialog is open.
	/// </summary>
	public void OkButton_OnClick (GameObject sender) {
		
		PlayButtonSound ();

		notEnoughCoinsDialog.SetActive (false);

		weaponsArray[index].SetActive(true);
		LOCKED.SetActive (true);
	}

	/// <summary>
	/// Hides the visuals of the old slot before index is replaced by the tapped button's Tagging.
	/// The buy widgets stay visible unless the slot is owned, in which case it also becomes
	/// lastSelectedIndex. For example, owning only slot 0 and tapping slot 2 leaves
	/// lastSelectedIndex at 0 and shows a cost of 10500.
	/// </summary>
	public void WeaponSelectionButton_OnClick (GameObject sender) {
		
		BuyButton.SetActive (true);
		obj_Cost.SetActive (true);

		if (GunPassBuyButton) {
			GunPassBuyButton.SetActive (false);
		}

		obj_Buy.SetActive (false);
		
		weaponsLabelButtons [index].transform.GetChild(0).gameObject.SetActive (false);

		weaponsArray[index].SetActive(false);

		powerBarsArray [index].SetActive (false);

		index = sender.GetComponent <DialogButton>().Tagging ;

		lockedWeaponNum = index;

		if (PlayerPrefs.GetInt ("weapon" + index) == 1){
			
			BuyButton.SetActive (false);
			obj_Cost.SetActive (false);

			lastSelectedIndex = index;
		}
		
		weaponsArray[index].SetActive(true);
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (true);

		powerBarsArray [index].SetActive (true);

		PlayButtonSound ();
		
		checkSelectedWeapon ();
	}

	/// <summary>
	/// Commits the displayed slot as the selection and saves it.
	/// </summary>
	public void selectButton_OnClickListener () {

		selectedButton.SetActive (true);
		selectButton.SetActive (false);
		
		lastSelectedIndex = index;

		PlayButtonSound ();

		PlayerPrefs.SetInt ("selectedWeapon", lastSelectedIndex);	
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Copies the name, points and kill power of lastSelectedIndex into GameConstants (slot 3 gives
	/// 3 and 10), then loads the scene named by sceneSwitcher. sender is unused, so null is
	/// accepted.
	/// </summary>
	public void playButton_OnClickListener (GameObject sender) {
		
		PlayButtonSound ();

		//for firing respective weapon
		GameConstants.SelectedWeaponName = weaponsArray[lastSelectedIndex].name;
		GameConstants.SelectedWeaponPoints = weaponPointsArray[lastSelectedIndex];
		GameConstants.SelectedWeaponKillPower = weaponKillPowerArray[lastSelectedIndex];

		//log weapon name
		Debug.Log ("Selected " + GameConstants.SelectedWeaponName);
		
		sceneSwitcher.LoadMainMenuScene (sceneSwitcher.GetWeaponSelectionScene ());
	}
	
	/// <summary>
	/// Moves the rank and cash texts, then delegates to the play handler, so leaving also commits
	/// lastSelectedIndex.
	/// </summary>
	public void backButton_OnClickListener (GameObject sender) {

		text_rank.transform.localPosition = new Vector3(1.2f,0.93f,1.54f);
		text_cash.transform.localPosition = new Vector3(1.513487f,0.94f,1.54f);
		
		PlayButtonSound ();

		playButton_OnClickListener (null);
	}

	public void video_OnClickListener (GameObject sender) {
		
		PlayButtonSound ();
	}

	void Update(){
		
		// On Android the hardware back key arrives as Escape.
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {

			if (notEnoughCoinsDialog.activeSelf) {

				OkButton_OnClick (null);

			} else {

				backButton_OnClickListener (null);
			}
		}
	}

	/// <summary>
	/// Wraps forward, for example from slot 4 to slot 0.
	/// </summary>
	public void nextButton_OnClickListener (GameObject sender) {
		
		PlayButtonSound ();
		
		weaponsArray[index].SetActive (false);
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (false);
		powerBarsArray [index].SetActive (false);
		
		index++;
		
		if (index >= weapons.Length) {
			
			index = 0;
		}
		
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (true);

		weaponsArray[index].SetActive (true);
		powerBarsArray [index].SetActive (true);
		
		checkSelectedWeapon ();
	}
	
	/// <summary>
	/// Wraps backward, from slot 0 to weaponsArray.Length - 1.
	/// </summary>
	public void previousButton_OnClickListener (GameObject sender) {

		PlayButtonSound ();
		
		weaponsArray[index].SetActive (false);
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (false);
		powerBarsArray [index].SetActive (false);

		index--;

		if (index < 0) {
			
			index = weaponsArray.Length - 1;
		}
		
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (true);
		weaponsArray[index].SetActive (true);
		powerBarsArray [index].SetActive (true);

		checkSelectedWeapon ();
	}
	
	/// <summary>
	/// Hides the overlay first and shows it again only when the displayed slot is unowned; the
	/// Unity null check skips everything if LOCKED is missing.
	/// </summary>
	public void checkedLockedStatus () {

		if (LOCKED) {
			LOCKED.SetActive (false);
			
			if (PlayerPrefs.GetInt ("weapon" + index, 0) == 0){
				
				LOCKED.SetActive (true);
			}
		}
	}
	

	/// <summary>
	/// The cost reads as the slot price when the slot is unowned and as 0 when it is owned. This
	/// also hides the unlock-all panel that the gun-pass view opens.
	/// </summary>
	public void checkSelectedWeapon () {

		if (PlayerPrefs.GetInt ("weapon" + index) == 0){
			
			text_Cost.text = "" + priceArray [index];
		}else{
			
			text_Cost.text = "0";
		}

		checkedLockedStatus();
		UnlockAllButton.SetActive (false);
	}

	/// <summary>
	/// Hides every purchase widget and moves the restore button to the gun-pass button's position.
	/// </summary>
	public void weaponUnlockedAfterPurchase() {
		LOCKED.SetActive (false);
		BuyButton.SetActive (false);
		GunPassButton.SetActive (false);
		GunPassBuyButton.SetActive (false);
		obj_Buy.SetActive (false);
		obj_Cost.SetActive (false);
		RestoreButton.transform.position = GunPassButton.transform.position;
	}

	/// <summary>
	/// Reloads cash from PlayerPrefs rather than GameConstants and finds the cash text again; any
	/// exception from hiding the dialog is caught and ignored.
	/// </summary>
	public void incentivizeUsers () {
		
		totalCash = PlayerPrefs.GetInt ("totalcash");
		
		text_total_cash = GameObject.Find ("text_total_cash").GetComponent<TextMesh>();
		
		text_total_cash.text = "" + totalCash;

		try{

			notEnoughCoinsDialog.SetActive (false);
		}catch(Exception){
			
		}
		
	}
	
	/// <summary>
	/// Plays the click only when the stored sound setting is 0, which is also the value used when
	/// the key is absent.
	/// </summary>
	void PlayButtonSound(){
		if(PlayerPrefs.GetInt(myPlayerPrefs.isSound,0) == 0)
			audio_button.PlayOneShot(sound_buttonClick);
	}
}
