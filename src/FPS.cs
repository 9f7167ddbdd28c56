/*
 * Every 0.2 s shows the frame rate implied by the last frame's time, rounded up, so a deltaTime of
 * 0.018 shows 56.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour {

	public Text FPS_Text;
	
	// Use this for initialization
	void Start () {

		InvokeRepeating ("ShowFPS", 0f, 0.2f);

	}


	void ShowFPS() {
		
		FPS_Text.text = Mathf.CeilToInt (1f / Time.deltaTime).ToString ();

	}
}
