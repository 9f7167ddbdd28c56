/*
 * At start, compares the main camera's aspect with three reference ratios. On a match, it applies
 * the scale and anchored position set in the inspector to rect. Any other aspect leaves rect
 * unchanged.
 */
using UnityEngine;

public class ForceResize : MonoBehaviour {

	public RectTransform rect;
	Camera cam;
	public Vector3 scaleIPhone4;
	public Vector3 ancorIPhone4;
	public Vector3 scaleIPhone5;
	public Vector3 ancorIPhone5;
	public Vector3 scaleIPad;
	public Vector3 ancorIPad;

	float iPhone_4_Aspect = 0.6666667f;
	float iPhone_5_Aspect = 0.5633803f;
	float iPhone_6_Aspect = 0.5622189f;
	float iPhone_6_Plus_Aspect = 0.5625f;
	float iPad_Aspect = 0.75f;

	float android_16_9_Aspect = 0.5625f;
	float android_4_3_Aspect = 0.75f;
	float android_3_2_Aspect = 0.6666667f;
	float android_8_5_Aspect = 0.625f;
	float android_5_3_Aspect = 0.6f;



	void Awake() {

		cam = Camera.main;
	}

	// Use this for initialization
	void Start () {

		// The checks run in order, and the first ratio within 0.05 wins. For example, an aspect of
		// 0.6 is 0.0375 from 0.5625, so it takes this first branch.
		if (Approximately(cam.aspect, android_16_9_Aspect)) {


			rect.localScale = scaleIPhone5;
			rect.anchoredPosition = ancorIPhone5;

		} else if (Approximately(cam.aspect, android_4_3_Aspect)) {

			rect.localScale = scaleIPad;
			rect.anchoredPosition = ancorIPad;

		} else if (Approximately(cam.aspect, android_3_2_Aspect)) {

			rect.localScale = scaleIPhone4;
			rect.anchoredPosition = ancorIPhone4;

		} 
	}

	private bool Approximately(float a, float b) {

		// The difference is inclusive, so a gap of exactly 0.05 still counts as a match.
		float epsilon = Mathf.Abs(a - b);

		if (epsilon > 0.05f) {

			return false;
		}

		return true;
	}
	
}
