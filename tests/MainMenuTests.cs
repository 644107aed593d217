/*
 * Drives the main menu scene the way a player would, covering the consent popup, the about screen
 * and the weapon shop. Each test starts from a fresh install through Play.Start, sends clicks and
 * keys through Play.Do, and then checks which objects are shown, what the text meshes read, what
 * PlayerPrefs hold and what went to the console. Shop state lives in PlayerPrefs keys: totalcash,
 * selectedWeapon and weapon0 to weapon4. Going by the tests, weapons 0 to 4 are Rifle, Dragonov,
 * Hawk, MK11 and Mini.
 */
using UnityEngine;
using Xunit;

// Jobs 1-9: the consent popup, the about screen and the weapon shop, from the start.
public class MainMenuTests
{
	/// <summary>
	/// Cash is written before Weapons is clicked so the shop reads it as it opens. The default of 0
	/// leaves every locked weapon unaffordable, and the returned script lets tests call shop
	/// methods directly.
	/// </summary>
	static WeaponSelectionScript OpenShop (int cash = 0)
	{
		PlayerPrefs.SetInt ("totalcash", cash);
		Play.Do ("click Weapons");
		return Play.Get<WeaponSelectionScript> ("WeaponSelection");
	}

	[Fact]
	public void ConsentYesClosesThePopupForGood ()
	{
		// Play.Start redirects the console into this writer, so anything the menu logs can be
		// checked from the returned text.
		System.IO.StringWriter output = Play.Start ("MainMenu");
		Assert.Equal ("pelderixDialog", Play.Get<UnityEngine.UI.Image> ("ConsentDialog").sprite.name);
		Play.Do ("click Privacy", "click Yes");
		Assert.Contains ("OpenURL https://example.com/privacy", output.ToString ());
		Assert.False (Play.Shown ("ConsentDialog"));
		Assert.Equal (1, PlayerPrefs.GetInt ("setConsent"));
		Assert.Equal (1, PlayerPrefs.GetInt ("showConsent"));
		// Play.Start is not called again, so PlayerPrefs survive the reload and the earlier Yes
		// must keep the popup hidden.
		Play.Do ("load MainMenu");
		Assert.False (Play.Shown ("ConsentDialog"));
	}

	[Fact]
	public void ConsentNoAsksAgainAndDeclineClosesBoth ()
	{
		Play.Start ("MainMenu");
		Play.Do ("click No");
		Assert.True (Play.Shown ("NoDialog"));
		Assert.False (Play.Shown ("ConsentDialog"));
		// showConsent is already 1 after No, before Decline is clicked.
		Assert.Equal (1, PlayerPrefs.GetInt ("showConsent"));
		Play.Do ("click Decline");
		Assert.False (Play.Shown ("NoDialog") || Play.Shown ("ConsentDialog"));
		// The default of 5 tells a missing key apart from a stored 0, so this passes only if
		// Decline actually writes 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("setConsent", 5));
	}

	[Fact]
	public void BackFromAnotherSceneThePopupStaysAndTheFlagClears ()
	{
		// setUp runs before the scene loads, so the menu finds the flag at start; it is expected
		// to skip the popup and reset the flag to 0.
		Play.Start ("MainMenu", () => PlayerPrefs.SetInt ("Coming_From_OtherScene", 1));
		Assert.False (Play.Shown ("ConsentDialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Coming_From_OtherScene"));
	}

	[Fact]
	public void AboutScreenCrossBringsBackTheMenu ()
	{
		Play.Start ("MainMenu");
		Play.Do ("click About", "click facebook");
		Assert.True (Play.Get<AudioSource> ("AboutUs").isPlaying);
		Assert.False (Play.Shown ("MainMenu") || Play.Shown ("ScoreHUD"));
		Play.Do ("click Cross");
		Assert.False (Play.Shown ("AboutUs"));
		Assert.True (Play.Shown ("MainMenu") && Play.Shown ("ScoreHUD"));
	}

	[Fact]
	public void ButtonsStayQuietWithSoundOff ()
	{
		// This test treats a value of 1 under this key as sound off, so the same clicks that play
		// a sound elsewhere must stay silent.
		Play.Start ("MainMenu", () => PlayerPrefs.SetInt (myPlayerPrefs.isSound, 1));
		Play.Do ("click About", "click facebook");
		Assert.False (Play.Get<AudioSource> ("AboutUs").isPlaying);
	}

	[Fact]
	public void ShopOpensOnTheSavedCashAndWeapon ()
	{
		Play.Start ("MainMenu");
		// These are set after the scene starts but before the shop opens, so the shop picks them
		// up: rank shows 3 and selectedWeapon 2 shows Hawk.
		PlayerPrefs.SetInt ("unlockedlevels", 3);
		PlayerPrefs.SetInt ("selectedWeapon", 2);
		OpenShop (700);
		Assert.Equal ("700", Play.Text ("text_total_cash"));
		Assert.Equal ("3", Play.Text ("text_total_rank"));
		Assert.True (Play.Shown ("Hawk") && !Play.Shown ("Rifle"));
		Assert.Equal ("Hawk", Play.Text ("Label"));
		// Rifle counts as owned once the shop has opened on a fresh install.
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon0"));

		// Reopened, OnEnable shows the saved cash.
		Play.Do ("click PlayButton", "click Weapons");
		// PlayButton leaves the shop, so the second Weapons click runs OpenShop's path through
		// OnEnable again.
		Assert.Equal ("700", Play.Text ("text_total_cash"));
	}

	[Fact]
	public void BrowsingShowsPriceAndLockForLockedWeaponsAndWraps ()
	{
		Play.Start ("MainMenu");
		OpenShop ();
		Play.Do ("click DragonovButton");
		Assert.True (Play.Shown ("Dragonov") && Play.Shown ("DragonovPower") && Play.Shown ("Locked") && Play.Shown ("BuyButton"));
		// Dragonov costs 4500, a figure the buying tests below rely on.
		Assert.Equal ("4500", Play.Text ("text_Cost"));
		Play.Do ("click RifleButton");
		Assert.False (Play.Shown ("Locked") || Play.Shown ("BuyButton") || Play.Shown ("Dragonov"));

		// From Rifle, the first weapon, Previous wraps round to Mini, the last, and Next wraps
		// back again.
		Play.Do ("click PreviousButton");
		Assert.True (Play.Shown ("Mini"));
		Play.Do ("click NextButton");
		Assert.True (Play.Shown ("Rifle") && !Play.Shown ("Mini"));
	}

	[Fact]
	public void BuyingWithEnoughCashOwnsAndSelectsTheWeapon ()
	{
		Play.Start ("MainMenu");
		// 4500 is exactly Dragonov's price, so the purchase leaves 0. Previous from Hawk (2)
		// reaches Dragonov (1).
		OpenShop (4500);
		// Hawk is picked by its label, then Dragonov is reached with the arrows and bought.
		Play.Do ("click HawkButton", "click PreviousButton", "click BuyButton");
		Assert.Equal ("0", Play.Text ("text_total_cash"));
		// The default of 9 proves that a 0 was really stored rather than the key being missing.
		Assert.Equal (0, PlayerPrefs.GetInt ("totalcash", 9));
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedWeapon"));
		Assert.False (Play.Shown ("Locked"));
		Assert.True (Play.Shown ("GunPass"));
	}

	[Fact]
	public void BuyingTheLastWeaponHidesTheGunPass ()
	{
		Play.Start ("MainMenu", () => {
			// Weapons 0 to 3 are owned, so Mini is the only weapon left to buy, and 20500 cash
			// covers it.
			for (int i = 0; i < 4; i++) PlayerPrefs.SetInt ("weapon" + i, 1);
		});
		OpenShop (20500);
		Play.Do ("click MiniButton", "click BuyButton");
		Assert.Equal (4, PlayerPrefs.GetInt ("selectedWeapon"));
		Assert.False (Play.Shown ("GunPass"));
	}

	[Fact]
	public void TooLittleCashShowsTheCoinsDialogAndSpendsNothing ()
	{
		Play.Start ("MainMenu");
		OpenShop (4000);
		// 4000 is 500 short of Dragonov's 4500, so the purchase must be refused with nothing
		// spent.
		Play.Do ("click DragonovButton", "click BuyButton");
		Assert.True (Play.Shown ("NotEnoughCoins"));
		Assert.Equal (4000, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("weapon1"));
		Play.Do ("click CloseButton");
		Assert.False (Play.Shown ("NotEnoughCoins"));
		Assert.True (Play.Shown ("Locked"));
	}

	[Fact]
	public void PlayTakesTheLastOwnedSelectionBackToTheMenu ()
	{
		// Only Dragonov is owned, so Hawk is locked; Play is expected to keep Dragonov, the last
		// owned weapon browsed, with 2 points and 13 kill power.
		System.IO.StringWriter output = Play.Start ("MainMenu", () => PlayerPrefs.SetInt ("weapon1", 1));
		OpenShop ();
		Play.Do ("click DragonovButton", "click HawkButton", "click PlayButton");
		Assert.Equal ("Dragonov", GameConstants.SelectedWeaponName);
		Assert.Equal (2, GameConstants.SelectedWeaponPoints);
		Assert.Equal (13, GameConstants.SelectedWeaponKillPower);
		Assert.Contains ("Selected Dragonov", output.ToString ());
		Assert.False (Play.Shown ("WeaponSelection"));
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void BackKeyClosesTheCoinsDialogFirst ()
	{
		Play.Start ("MainMenu");
		OpenShop ();
		// Hawk is locked and cash is 0, so Buy opens the coins dialog. The first Escape closes
		// only that dialog, and the second leaves the shop.
		Play.Do ("click HawkButton", "click BuyButton", "key Escape");
		Assert.False (Play.Shown ("NotEnoughCoins"));
		Assert.True (Play.Shown ("WeaponSelection"));
		Play.Do ("key Escape");
		Assert.False (Play.Shown ("WeaponSelection"));
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void SelectSavesTheBrowsedWeapon ()
	{
		Play.Start ("MainMenu");
		OpenShop ();
		// Selecting MK11 (index 3) saves it and swaps SelectButton for SelectedButton.
		Play.Do ("click MK11Button", "click SelectButton");
		Assert.Equal (3, PlayerPrefs.GetInt ("selectedWeapon"));
		Assert.True (Play.Shown ("SelectedButton"));
		Assert.False (Play.Shown ("SelectButton"));
	}

	[Fact]
	public void MoreCashShowsItsScreenOverTheShop ()
	{
		Play.Start ("MainMenu");
		OpenShop ();
		// With 0 cash, Buy opens the coins dialog first, and MoreCash then hides that dialog along
		// with GunPass and the HUD.
		Play.Do ("click HawkButton", "click BuyButton", "click MoreCashButton");
		Assert.True (Play.Shown ("MoreGUI"));
		Assert.False (Play.Shown ("GunPass") || Play.Shown ("ScoreHUD") || Play.Shown ("NotEnoughCoins"));
	}

	[Fact]
	public void UnlockAllOwnsEveryWeaponButTheGunPassOnlyLogs ()
	{
		System.IO.StringWriter output = Play.Start ("MainMenu");
		WeaponSelectionScript shop = OpenShop ();
		// Clicking GunPass only logs a message. UnlockAll is what sets all five weapon keys, plus
		// unlock_all.
		Play.Do ("click GunPass");
		Assert.Contains ("Buy All Weapons", output.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("weapon4"));

		shop.UnlockAll ();
		for (int i = 0; i < 5; i++) Assert.Equal (1, PlayerPrefs.GetInt ("weapon" + i));
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock_all"));
		Assert.False (Play.Shown ("GunPass") || Play.Shown ("UnlockAll") || Play.Shown ("BuyButton") || Play.Shown ("Locked"));
	}

	[Fact]
	public void PurchaseCallbacksRefreshTheShop ()
	{
		Play.Start ("MainMenu");
		WeaponSelectionScript shop = OpenShop ();
		Play.Do ("click HawkButton", "click BuyButton");
		// Cash is changed behind the shop's back; incentivizeUsers must re-read it and close the
		// coins dialog.
		PlayerPrefs.SetInt ("totalcash", 900);
		shop.incentivizeUsers ();
		Assert.Equal ("900", Play.Text ("text_total_cash"));
		Assert.False (Play.Shown ("NotEnoughCoins"));
		shop.weaponUnlockedAfterPurchase ();
		Assert.False (Play.Shown ("Locked") || Play.Shown ("BuyButton") || Play.Shown ("GunPass") || Play.Shown ("Buy"));

		// While a purchase runs, the purchase buttons do nothing.
		shop.RestorButton_OnClick (null);
		Assert.True (GameConstants.purchasingWeapon);
		Play.Do ("click DragonovButton", "click BuyButton");
		Assert.False (Play.Shown ("NotEnoughCoins"));
	}
}
