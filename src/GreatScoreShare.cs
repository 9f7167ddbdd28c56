/// <summary>
/// Tells whether the run that just ended set a new best.
/// </summary>
public static class GreatScoreShare
{
    public static bool IsToShowGreatScorePopUp()
    {
        int lastScore = Stats.GetLastGamePlayScore();

        return lastScore > 0 && lastScore == Stats.GetBestScore("Default");
    }
}
