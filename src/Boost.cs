/*
 * A boost pickup: a slice that isn't falling collects it, playing the power sound, starting
 * BallManager's boost and swapping the model for a particle. Reaching the recycler resets and
 * disables it.
 */
using UnityEngine;

public class Boost : MonoBehaviour {

	public GameObject particle;
	public GameObject components;

	void OnTriggerEnter (Collider coll) {
		int layer = coll.gameObject.layer;

		if (layer == Layers.slice) {
			SliceCollider sliceCollider = coll.gameObject.GetComponent<SliceCollider>();
			// A falling slice passes through without collecting it.
			if (sliceCollider.slice.isToRotateAndFall)
				return;

			SoundManager.instance.PlaySound(SoundManager.instance.sound_power);
			BallManager.instance.BoostStart();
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
