/*
 * Mirrors the transform's local position into a public field on each Update, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalPosition : MonoBehaviour
{
    public Vector3 position;
	
	void Update()
    {
        position = transform.localPosition;
	}
}
