/*
 * Holds one column of slices and forwards each frame's animation steps to all of its slice
 * scripts. It recycles a slice by stacking it one spacing above the current top.
 */
using UnityEngine;

public class Piller : MonoBehaviour {

	public int totalSlice;
	public float lastSliceY;

	public float sliceToSliceDistance;

	public GameObject[] slices;
	public Slice[] sliceScripts;

	public GameObject lastSlice;

	int numberOfSlices;

	Vector3 pos;

	public void RecycleSlice (GameObject obj, Transform t) {
		// Disabling and re-enabling makes Slice.OnEnable reset the slice. With lastSliceY 10 and
		// spacing 1.5, the slice goes to y 11.5, which becomes the new top.
		obj.SetActive(false);
		pos.x = t.localPosition.x;
		pos.y = lastSliceY + sliceToSliceDistance;
		pos.z = t.localPosition.z; 

		t.localPosition = pos;
		lastSliceY += sliceToSliceDistance;
		obj.SetActive(true);
	}

	void Start () {
		numberOfSlices = sliceScripts.Length;
	}

	public void CustomUpdate (float deltaTime, float slideAmount, float bounceAmount, float fallAmount, float rotationAmount) {
		for (int i = 0; i < numberOfSlices; i++) {
			sliceScripts[i].CustomUpdate(deltaTime, slideAmount, bounceAmount, fallAmount, rotationAmount);
		}
	}
}
