/*
 * Links a collider object to the Ruby it belongs to.
 */
using UnityEngine;

public class RubyCollider : MonoBehaviour {

	public Ruby ruby;
}
