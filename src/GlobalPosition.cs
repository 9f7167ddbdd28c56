/*
 * Mirrors the transform's world position into a public field on each Update, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GlobalPosition : MonoBehaviour
{
    public Vector3 position;
	
	void Update()
    {
        position = transform.position;
	}
}
