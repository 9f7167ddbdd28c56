/// <summary>
/// Static flags and values shared by all scripts and kept across scene loads; GameManager sets the
/// round-state flags as play starts, ends or revives.
/// </summary>
public class GlobalData
{
    public static bool isInGameOver;
    public static bool isInGamePlay;
    public static bool isInTutorial;
    public static bool isInPause;
    public static bool isInRevival;
    public static bool isDeviceHighEnd;
    public static bool isToExpertRevive;
    public static bool isPurchaseScenePlayPressed;
    public static bool disableMenuUI;
    public static bool isRevivalScene;
    public static bool isToResetTimeScale;
    public static int slowPlatformId;
    public static int playerPrice = 100;

    /// <summary>
    /// Clears only the four round-state flags; revival, scene, menu and purchase flags,
    /// slowPlatformId and playerPrice keep their values.
    /// </summary>
    public static void ResetData()
    {
        isInGameOver = false;
        isInGamePlay = false;
        isInTutorial = false;
        isInPause = false;
    }
}
