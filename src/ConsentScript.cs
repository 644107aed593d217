/*
 * Shows a one-time consent dialog and stores the player's answer in PlayerPrefs. Start keeps the
 * object across scene loads and decides whether the dialog appears, but only when the
 * "Coming_From_OtherScene" flag is 0. It then skins the dialog for the selected brand and clears
 * that flag. The button handlers Yes, No and Decline write the "showConsent" and "setConsent"
 * keys. The static showConsent and getuserconsent methods read those keys back for other code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConsentScript : MonoBehaviour {
	/// <summary>
	/// The numeric values double as indices into privacyPolicyLink, so Melrovik = 5 opens
	/// privacyPolicyLink[5].
	/// </summary>
	[Serializable]
	public enum brand {
		Pelderix=0,
		Nag=1,
		Titan=2,
		Pelvedor=3,
		Play=4,
		Melrovik = 5,
		Vital= 6,
		IxvoRio= 7,
		Ids= 8,
		TorsaLia = 9,
		VelneNex = 10
	};

	public brand selectedBrand;

	public string[] privacyPolicyLink;

	public GameObject dialog;
	public GameObject NoDialog;
	public Image bg;
	public Image okButton;
	public Image privacyButton;
	public Image  noButton ;
	public Sprite group1Dialog;
	public Sprite group2Dialog;
	public Sprite melrovikDialog;
	public Sprite theIxvoRioDialog;
	public Sprite pelderixDialog;
	public Sprite group1okButton;
	public Sprite group2okButton;
	public Sprite melrovikokButton;
	public Sprite IxvoRiookButton;
	public Sprite GssokButton;
	public Sprite group1privacyButton;
	public Sprite group2privacyButton;
	public Sprite melrovikprivacyButton;
	public Sprite ixvoRioprivacyButton;
	public Sprite GssprivacyButton;

	void Start () {
		// Passing the component makes Unity keep its whole GameObject alive across scene loads.
		DontDestroyOnLoad (this);

			// Visibility is decided only on a fresh entry; when the flag is 1 the dialog keeps
			// whatever active state it already had.
			if(PlayerPrefs.GetInt("Coming_From_OtherScene",0)==0){
			dialog.SetActive(showConsent());
			Debug.Log("Initailizing start called...");

		}
		// Skinning runs whether or not the dialog was shown, so the sprites are set before any
		// later ShowConsentDialog call.
		IntailizeDialog(selectedBrand);
		// Clearing the flag after one use lets the next Start decide visibility again.
		if(PlayerPrefs.GetInt("Coming_From_OtherScene",0)==1){
			PlayerPrefs.SetInt("Coming_From_OtherScene",0);
		}
	}

	  /// <summary>
	  /// Each branch swaps the three sprites and then calls SetNativeSize, so the images take on
	  /// the new sprite's pixel size. Only the Pelderix branch activates noButton; the others leave
	  /// it as the scene set it.
	  /// </summary>
	  void IntailizeDialog(brand id){
		if(id==brand.Pelderix){
			bg.sprite=pelderixDialog;
			okButton.sprite=GssokButton;
			noButton.gameObject.SetActive(true);
			privacyButton.sprite=GssprivacyButton;
			bg.SetNativeSize ();
			okButton.SetNativeSize();
			privacyButton.SetNativeSize ();
		}else if(id==brand.Melrovik){
			bg.sprite=melrovikDialog;
			okButton.sprite=melrovikokButton;
			privacyButton.sprite=melrovikprivacyButton;
			bg.SetNativeSize ();
			okButton.SetNativeSize();
			privacyButton.SetNativeSize ();
		}else if(id==brand.IxvoRio){
			bg.sprite=theIxvoRioDialog;
			okButton.sprite=IxvoRiookButton;
			privacyButton.sprite=ixvoRioprivacyButton;
			bg.SetNativeSize ();
			okButton.SetNativeSize();
			privacyButton.SetNativeSize ();
		}else if(id==brand.Titan || id==brand.Pelvedor || id==brand.Vital){
			bg.sprite=group2Dialog;
			okButton.sprite=group2okButton;
			privacyButton.sprite=group2privacyButton;
			bg.SetNativeSize ();
			okButton.SetNativeSize();
			privacyButton.SetNativeSize ();
		}else{
			// Nag, Play, Ids, TorsaLia, VelneNex and any unlisted value fall back here.
			bg.sprite=group1Dialog;
			okButton.sprite=group1okButton;
			privacyButton.sprite=group1privacyButton;
			bg.SetNativeSize ();
			okButton.SetNativeSize();
			privacyButton.SetNativeSize ();
		}

	}
	public void openPrivacyPolicy(){
		// privacyPolicyLink needs an entry at every index used by selectedBrand.
		Application.OpenURL(privacyPolicyLink[(int)selectedBrand]);
	}

	public void ShowConsentDialog(){
		dialog.SetActive (true);
	}

	public void Yes(){
		dialog.SetActive (false);
		NoDialog.SetActive (false);
		// Storing 1 makes showConsent() return false from now on.
		PlayerPrefs.SetInt ("showConsent",1);
		PlayerPrefs.SetInt ("setConsent",1);
		Debug.Log("Consent: Yes pressed Consent Given "+PlayerPrefs.GetInt("setConsent",0));

	}
	public void No(){
		dialog.SetActive (false);
        // Unlike Yes, a refusal opens the follow-up NoDialog.
        NoDialog.SetActive(true);
            PlayerPrefs.SetInt ("showConsent",1);
		PlayerPrefs.SetInt ("setConsent",0);
		Debug.Log("Consent: No pressed Consent Given "+PlayerPrefs.GetInt("setConsent",0));
	}
	public void Decline(){
		dialog.SetActive (false);
        NoDialog.SetActive(false);
        // Decline leaves "showConsent" unchanged, so if no answer was stored before, the dialog
        // appears again on the next fresh Start.
        PlayerPrefs.SetInt ("setConsent",0);
		Debug.Log("Consent: Decline pressed Consent Given "+PlayerPrefs.GetInt("setConsent",0));
	}


	public static bool showConsent(){
		// A missing key reads as 0, so this returns true until Yes or No has run.
		return PlayerPrefs.GetInt ("showConsent",0)==0?true:false;
	}

	public static bool getuserconsent(){
		// Any nonzero value counts as consent, and a missing key means no consent.
		return PlayerPrefs.GetInt ("setConsent",0)==0?false:true;
	}

	void OnApplicationQuit () {
		// Clearing the flag on quit stops it from carrying into the next session.
		if(PlayerPrefs.GetInt("Coming_From_OtherScene",0)==1){
			PlayerPrefs.SetInt("Coming_From_OtherScene",0);
		}
	}
}
