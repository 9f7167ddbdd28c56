/*
 * Raises the object's world y by speed units per second each LateUpdate; a negative speed moves it
 * down.
 */
using UnityEngine;

public class GoY : MonoBehaviour
{
    public float speed = 1.0f;

    void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
    }
}
