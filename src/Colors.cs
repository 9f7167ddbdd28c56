/*
 * Converts 0–255 channel values to Unity's 0–1 Color, so RGB(255, 128, 0) gives about (1, 0.502,
 * 0). Alpha takes only its alpha on the 0–255 scale.
 */
using UnityEngine;

public class Colors : MonoBehaviour {

	public static Color RGBA(float r, float g, float b, float a) {

        return new Color(r/255f, g/255f, b/255f, a/255f);
    }


    public static Color RGB(float r, float g, float b) {

        return new Color(r/255f, g/255f, b/255f, 1f);
    }


    public static Color Alpha(Color color, float a) {

        return new Color(color.r, color.g, color.b, a/255f);
    }
}
