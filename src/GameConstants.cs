/*
 * Game-wide state kept in static fields: round flags, kill and headshot counters, cash, rank,
 * level, the selected weapon's name and stats, objective text and store product identifiers. Any
 * script can read or change them, and the values last until the app exits or something overwrites
 * them. Reset clears only the round flags. GetGunIndex turns the selected weapon name into the
 * number that GamePlayManager hands to PlayerWeapons.
 */
using UnityEngine;

public static class GameConstants
{
   	
	public static bool isFirstTime = true;
	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	public static bool isGameStarted = false;
	public static bool isFireEnabled = true;
	public static bool isShowingObjective = false;
	public static bool isSlowMotionBullet = false;

	public static int totalKills = 0;
	public static int totalHeadshots = 0;
	public static int mm = 0;
	public static int totalCash;
	public static int rank = 1;
	public static int Action;
	public static int ss = 20;
	public static int levelNo = 1;
	public static int TotalDeerKilled = 0;
	public static bool purchasingWeapon = false;
	public static bool wasHeadShot = false;
	public static int currentObjectivePrice = 0;

	public static int AdShowTime = 1;
	
	public static string SelectedWeaponName = "Rifle";
	public static int SelectedWeaponPoints = 1;
	public static int SelectedWeaponKillPower = 5;
	public static int selectedPrice = 200;
	public static string currentObjectiveText = "This is the objective to Kill 1 deer with headshots";
	
	/// <summary>
	/// Only the four round flags return to their start values. Kills, headshots, cash, level and
	/// the weapon selection keep whatever they held.
	/// </summary>
	public static void Reset () {
		isGameOver = false; 
		isGamePaused = false;
		isGameStarted=false;
		isFireEnabled = true;
	}
	
	/// <summary>
	/// Compares exact, case-sensitive strings. For example, "Hawk" gives 3, and any name outside
	/// the five gives -1. SelectedWeaponName must not be null, because Equals is called on it.
	/// </summary>
	public static int GetGunIndex()
	{
		if (SelectedWeaponName.Equals("Rifle"))
			return 1;
		if (SelectedWeaponName.Equals("Dragonov"))
			return 2;
		if (SelectedWeaponName.Equals("Hawk"))
			return 3;
		if (SelectedWeaponName.Equals("MK11"))
			return 4;
		if (SelectedWeaponName.Equals("Mini"))
			return 5;
		return -1;		
	}
	
	public static bool isWeaponScreenFirst = true;
	public static bool isSceneSwitcherScreenFirst = true;
	public static bool isLevelSelectionScreenFirst = true;
	
	/// <summary>
	/// Store product identifiers. The prefix value is the common start of the three offer
	/// identifiers below it.
	/// </summary>
	public static string removeAdsInApp = "com.sniper.deer.hunting.removeads";
	public static string unlockAll30OffInApp = "com.sniper.deer.hunting.unlockall30off";
	public static string unlockAllInApp = "com.sniper.deer.hunting.unlock_all";
	public static string prefix = "com.sniper.deer.hunting.offer";
	public static string offer1InApp = "com.sniper.deer.hunting.offer1";
	public static string offer2InApp = "com.sniper.deer.hunting.offer2";
	public static string offer3InApp = "com.sniper.deer.hunting.offer3";
	public static string unlockEverythingInApp = "com.sniper.deer.hunting.unlock_everything";
}
