/*
 * A ruby pickup: a slice that isn't falling collects it, playing the ruby sound, adding a star
 * through ScoreManager and swapping the model for a particle. Reaching the recycler resets and
 * disables it.
 */
using UnityEngine;

public class Ruby : MonoBehaviour {

	public GameObject particle;
	public GameObject components;

	int layer;

	void OnTriggerEnter (Collider coll) {
		layer = coll.gameObject.layer;
		if (layer == Layers.slice) {
			Slice slice = coll.gameObject.GetComponent<SliceCollider>().slice;
			if (slice.isToRotateAndFall)
				return;

			SoundManager.instance.PlaySound(SoundManager.instance.sound_RubyGet);
			ScoreManager.instance.UpdateStar();
			components.SetActive(false);
			particle.SetActive(true);
		}
		
		else if (layer == Layers.recycler) {
			// Shown again, so that the pool hands it out whole.
			components.SetActive(true);
			particle.SetActive(false);
			gameObject.SetActive(false);
		}
	}
}
