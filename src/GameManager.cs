/// <summary>
/// The game's state shared between scenes. The purchase switches start false; firstPlay starts true, so the
/// first visit to the level screen shows no advert.
/// </summary>
public static class GameManager
{
	public static Airport airport;
	public static GameMode gameMode;
	public static int emergencyRate;

	// build switches
	public static bool forMobile;
	public static bool enableMASiap;

	public static bool allLevelsUnlocked;
	public static bool fullMobileVersion;
	public static bool firstPlay = true;

	public static string currentPurchase_name;
	public static string currentPurchase_price;

	public static string chooseRunwayButtonA;
	public static string chooseRunwayButtonB;
}
