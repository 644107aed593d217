/// <summary>
/// Keys of the game's saved settings.
/// </summary>
public class myPlayerPrefs {
	// 0 or missing means sound is on.
	public static string isSound = "isSound";
}
