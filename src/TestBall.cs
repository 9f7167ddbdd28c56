/*
 * Moves its object to the right at speed units per second every frame, carrying its position
 * forward in a cached field.
 */
using UnityEngine;

public class TestBall : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed = 2;

    private Vector2 direction;
    private Vector2 pos;

    void Start()
    {
        pos = transform.position;
        direction = Vector2.right;
    }

    void Update()
    {
        transform.position = pos + direction * speed * Time.deltaTime;
        pos = transform.position;
    }
}
