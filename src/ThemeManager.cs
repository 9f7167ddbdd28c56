/*
 * Only the first instance picks the starting theme, a random index from 0 to numberOfThemes minus
 * one, shared with SliceManager's getters.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {

	public static ThemeManager instance;

	public Sprite[] backgroundSprites;

	public static int themeIndex;
	public int numberOfThemes;

	void Awake () {
		if (instance == null) {
			instance = this;
			themeIndex = Random.Range(0, numberOfThemes);
		}
	}

	public Sprite GetBackgroundSprite () {
		return backgroundSprites[themeIndex];
	}
}
