using UnityEngine;

public class Ruby : MonoBehaviour {

	public GameObject particle;
	public GameObject components;

	int layer;

	void OnTriggerEnter (Collider coll) {
		layer = coll.gameObject.layer;
		if (layer == Layers.slice) {
			Slice slice = coll.gameObject.GetComponent<SliceCollider>().slice;
			// Falling slices do not collect the gem.
			if (slice.isToRotateAndFall)
				return;

			SoundManager.instance.PlaySound(SoundManager.instance.sound_RubyGet);
			ScoreManager.instance.UpdateStar();
			components.SetActive(false);
			particle.SetActive(true);
		}
		
		else if (layer == Layers.recycler)
			gameObject.SetActive(false);
	}
}
