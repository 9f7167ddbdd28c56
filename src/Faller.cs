/*
 * During live play, marks any slice entering this trigger as falling, which also stops that slice
 * collecting pickups.
 */
using UnityEngine;

public class Faller : MonoBehaviour {

	void OnTriggerEnter (Collider coll) {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
			return;
		
		if (coll.gameObject.layer == Layers.slice)
			coll.GetComponent<SliceCollider>().slice.isToRotateAndFall = true;
	}
}
