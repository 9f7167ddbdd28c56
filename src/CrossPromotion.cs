using UnityEngine;

/// <summary>
/// Opens the studio's page of games in the store.
/// </summary>
public static class CrossPromotion
{
    public static void ShowMoreGames()
    {
        Application.OpenURL(CONSTANT.MORE_GAMES_URL);
    }
}
