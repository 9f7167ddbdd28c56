using UnityEngine;

public static  class Scenes
{
    #region Scene Variables

    /// <summary>
    /// Holds 0 unless it is assigned elsewhere.
    /// </summary>
    public static int GamePlay;

    #endregion
}
