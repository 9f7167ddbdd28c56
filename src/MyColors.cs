/*
 * Color helpers that rebuild a color with a chosen alpha, plus white at zero and full alpha.
 */
using UnityEngine;

public static class MyColors
{
    public static readonly Color zeroAlpha = new Color(1, 1, 1, 0);
    public static readonly Color oneAlpha = new Color(1, 1, 1, 1);

    /// <summary>
    /// Same result as GetColor(color, alpha), except that alpha defaults to 0.
    /// </summary>
    public static Color GetAlphaFadedColor(Color color, float alpha = 0f)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Color GetColor(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    public static Color GetColor(float r, float g, float b, float a)
    {
        return new Color(r, g, b, a);
    }

    /// <summary>
    /// The three-component Color constructor sets alpha to 1.
    /// </summary>
    public static Color GetColor(float r, float g, float b)
    {
        return new Color(r, g, b);
    }
}
