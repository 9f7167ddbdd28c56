/*
 * Links a collider object to its Slice, which triggers and taps look up.
 */
using UnityEngine;

public class SliceCollider : MonoBehaviour {

	public Slice slice;
}
