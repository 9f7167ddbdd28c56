/*
 * During live play, a slice entering this trigger is restacked on top of this pillar. A ball
 * collider entering it ends the game and plays the game-over sound.
 */
using UnityEngine;

public class Recycler : MonoBehaviour {

	public Piller piller;

	int layer;
	Slice slice;

	void OnTriggerEnter (Collider coll) {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
			return;

		layer = coll.gameObject.layer;
		if (layer == Layers.slice) {
			slice = coll.GetComponent<SliceCollider>().slice;
			piller.RecycleSlice(slice.gameObject, slice._transform);
		}
		if (layer == Layers.ballCollider) {
			GameManager.instance.GameOver();
			SoundManager.instance.PlaySound (SoundManager.instance.sound_GameOver);
		}
	}
}
