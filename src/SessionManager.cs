/// <summary>
/// State of this play session.
/// </summary>
public class SessionManager {
	// Zero-based index of the level to play, into GamePlayManager's levels.
	public static int currentLevelNumber = 0;
}
