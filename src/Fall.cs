using UnityEngine;

public class Fall : MonoBehaviour {

	public float fallSpeed = 4f;

	// Update is called once per frame
	void Update () {
		// Moves down in local space at fallSpeed units per second, frame-rate independent.
		transform.Translate (Vector3.down * fallSpeed * Time.deltaTime);
	}
}
