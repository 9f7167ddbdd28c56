using UnityEngine;

public static  class Scenes
{
    #region Scene Variables

    /// <summary>
    /// Holds 0 unless it is assigned elsewhere, because the static constructor sets nothing.
    /// </summary>
    public static int GamePlay;

    #endregion

    static Scenes()
    {
    }
}
