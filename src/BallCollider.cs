/*
 * Holds a reference to the Ball it belongs to and nothing else.
 */
using UnityEngine;

public class BallCollider : MonoBehaviour
{
    public Ball ball;
}
