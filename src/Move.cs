/*
 * Bobs the object on its local y along a sine wave of height moveHeight, overwriting any y set
 * elsewhere each frame.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    private float moveTime;
    private float moveSpeed = 1;
    public float moveHeight = 0.001f;
    public float moveDuration = 0.2f;

    void Start()
    {

    }

    void Update()
    {
        MoveObject();
    }

    void MoveObject()
    {
        // moveTime gains 1 per moveDuration seconds, so with 0.2 the peak comes at 0.1 s and a
        // full up-and-down cycle takes 0.4 s.
        float val = Mathf.Sin(Mathf.PI * moveTime * moveSpeed) * moveHeight;

        transform.localPosition = new Vector3(transform.localPosition.x, val, transform.localPosition.z);

        moveTime += Time.deltaTime / moveDuration;
    }
}
