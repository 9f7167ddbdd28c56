/*
 * Keeps the first instance alive across scene loads and sets a 60 fps target. Inspector toggles
 * can wipe all PlayerPrefs or grant 1000 "vc" at start.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	public static DontDestroy instance;

	public bool reset;
	public bool freeVC;

	void Awake()
	{
		if (instance == null) {

			instance = this;
			DontDestroyOnLoad (gameObject);

			Application.targetFrameRate = 60;

		} else {

			Destroy (this.gameObject);
		}
	}

	void Start() {

		if (reset) {
			
			PlayerPrefs.DeleteAll ();
		} 

		if (freeVC) {

			IStore.Give ("vc", 1000);
		}
	}
}
