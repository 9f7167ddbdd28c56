/*
 * Tracks the slices that are slid out and serves theme-indexed meshes, colors and sprites. Each
 * game over advances the theme, wrapping at the mesh count, so index 2 of 3 becomes 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SliceManager : MonoBehaviour {

	public static SliceManager instance;

	public Slice currentSlice;
	public Slice lastSlice;

	public Queue<Slice> previousSlices = new Queue<Slice>();

	public Mesh[] sliceMeshes;
	public Mesh[] sliceMeshesLighter;

	public Color[] backgroundColors;
	public Sprite[] backgroundSprites;

	void Awake () {
		instance = instance == null ? this : instance;
	}

	void OnEnable () {
		GameManager.OnGameOver += ChangeTheme;
	}

	void OnDisable () {
		GameManager.OnGameOver -= ChangeTheme;
	}

	public void Slide (Slice slice) {
		// The queue holds the slices currently out, capped at one per active ball. With two balls
		// and two slices out, the oldest slides back in before the tapped one slides out.
		if (previousSlices.Count > Difficulty.instance.numberOfActiveBalls - 1) {
			Slice sli = previousSlices.Dequeue();
			sli.SlideIn();
		}

		slice.SlideOut();
		previousSlices.Enqueue(slice);
	}

	public Mesh GetSliceMeshDefault () {
		return sliceMeshes[ThemeManager.themeIndex];
	}

	public Mesh GetSliceMeshLight () {
		return sliceMeshesLighter[ThemeManager.themeIndex];
	}

	public Color GetBackgroundColor () {
		return backgroundColors[ThemeManager.themeIndex];
	}

	public Sprite GetBackgroundSprite () {
		return backgroundSprites[ThemeManager.themeIndex];
	}

	public void ChangeTheme () {
		ThemeManager.themeIndex++;
		ThemeManager.themeIndex %= sliceMeshes.Length;
	}
}
