/*
 * Drives an about panel. The cross button hides this panel and re-shows the main menu and score
 * HUD, and each of the other button handlers only plays the click sound.
 */
using UnityEngine;

public class aboutUsScript : MonoBehaviour {
	
	public GameObject mainMenuData;
	public GameObject scoreHUDData;
	AudioClip sound_buttonClick;
	
	public AudioSource audio_button;
	
	void OnEnable () {}
	
	void Start () {
		// Loads the click clip that PlayButtonSound plays.
		sound_buttonClick = (AudioClip)Resources.Load ("Sound/Button Click2",typeof(AudioClip));
	}
	
	
	public void crossButtonClicked(){
		
		PlayButtonSound ();
		
		// The panel is hidden before the menu and HUD it covers are re-enabled.
		gameObject.SetActive (false);
		
		mainMenuData.SetActive (true);
		scoreHUDData.SetActive (true);
	}
	
	public void facebookButtonClicked(){
		
		PlayButtonSound ();
	}
	
	public void twitterButtonClicked(){
		
		PlayButtonSound ();
	}
	
	public void gPlusButtonClicked(){
		
		PlayButtonSound ();
	}
	
	public void youtubeButtonClicked(){
		
		PlayButtonSound ();
	}

	public void moreButtonClicked(){
		PlayButtonSound ();
	}

	public void subwayVendetta(){
		PlayButtonSound ();
	}
	
	public void trainSniper(){

		PlayButtonSound ();
	}

	public void policeBus(){
		PlayButtonSound ();
	}
	
	public void cityHeli(){
		PlayButtonSound ();
	}
	
	public void armyTank(){
		PlayButtonSound ();
	}
	
	public void PrivacyPolicy(){
		PlayButtonSound ();
	}
	
	/// <summary>
	/// Sound plays only when the stored setting is 0, the default when the key is unset.
	/// </summary>
	void PlayButtonSound(){
		if(PlayerPrefs.GetInt(myPlayerPrefs.isSound,0) == 0)
			audio_button.PlayOneShot(sound_buttonClick);
	}
}
