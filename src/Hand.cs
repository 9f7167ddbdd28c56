/*
 * Bobs a hand during a jump. In the first half of the jump, MoveHand raises and lowers the hand
 * along a short sine; in the second half, the hand eases toward a fixed raised y.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{
    private Transform _transform;

    private float moveTime;
    private const float moveHeight = 0.001f, moveDuration = 0.2f;
    private float jumpDeltaY;
    private Vector3 targetPos;

    private Vector3 upTargetPos;

    #region Awake - Cache Initialization
    private void Awake()
    {
        _transform = transform;
    }
    #endregion

    #region Start - Initialization
    private void Start()
    {
        // The raised pose keeps the starting x and z, with y equal to moveHeight.
        upTargetPos = new Vector3(_transform.localPosition.x, moveHeight, _transform.localPosition.z);
    }
    #endregion

    #region Hand Move

    private void MoveHand()
    {
        // A sine bump over moveTime, which grows by deltaTime / 0.2 each frame; it peaks at
        // moveHeight when moveTime reaches 0.5.
        jumpDeltaY = Mathf.Sin(3.1416f * moveTime) * moveHeight;

        targetPos.x = _transform.localPosition.x;
        targetPos.y = jumpDeltaY;
        targetPos.z = _transform.localPosition.z;

        _transform.localPosition = targetPos;

        moveTime += Time.deltaTime / moveDuration;
    }
    #endregion

    public void BallJumped(float percentage)
    {
        if (percentage < 0.5f)
        {
            MoveHand();
        }
        else
        {
            // Covers 20 times deltaTime of the gap per frame, about a third at 60 fps.
            _transform.localPosition = Vector3.Lerp(_transform.localPosition, upTargetPos, 20f * Time.deltaTime);
        }
    }

    public void BoostStart()
    {
        _transform.localPosition = Vectors.v3_zero;
    }
}
