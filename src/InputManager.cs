/*
 * Turns taps into slice moves. A mouse press counts during live, non-tutorial play when no boost
 * is running. It hides the tap hint, raycasts from the tap's world point along the camera's
 * forward axis, and slides out the hit slice through SliceManager.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public static InputManager instance;

	public GameObject taptap;

	public LayerMask layer;
	public Camera cam;

	Vector3 touchPos;
	RaycastHit hit;
	SliceCollider sliceCollider;

	void OnEnable () {
		taptap.SetActive(false);
		// The hint reappears on each game start outside the tutorial.
		GameManager.OnGamePlay += OnGamePlay;
	}

	void OnDisable () {
		GameManager.OnGamePlay -= OnGamePlay;
	}

	void OnGamePlay () {
		if (!GlobalData.isInTutorial)
			taptap.SetActive(true);
	}

	void Awake () {
		instance = instance == null ? this : instance;
	}

	void Update () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
			return;

		if (BallManager.instance.isBoosting)
			return;

		TakeInput();
	}

	void TakeInput () {
		if (Input.GetMouseButtonDown(0)) {
			taptap.SetActive(false);

			touchPos = cam.ScreenToWorldPoint (Input.mousePosition);
			// Only colliders on the chosen layers within 12 units count; a miss leaves hit with no
			// collider.
			Physics.Raycast (touchPos, cam.transform.forward, out hit, 12f, layer);
			if (hit.collider == null) // user has clicked on wrong position.
				return;

			sliceCollider = hit.collider.gameObject.GetComponent<SliceCollider>();
			SliceManager.instance.Slide(sliceCollider.slice);
		}
	}
}
