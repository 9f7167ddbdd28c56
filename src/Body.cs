/*
 * Animates the character's body. Update eases the local scale toward a target scale at a target
 * speed, and jump and boost calls change those targets or set rotations directly. A jump squashes
 * the body, stretches it on the way up and then settles it. Some jumps flip the holder around x,
 * and boosts spin the body about the up axis.
 */
using UnityEngine;

public class Body : MonoBehaviour
{
    private Transform _transform;

    #region References

    public Transform holder;

    #endregion

    #region Speeds

    /// <summary>
    /// Lerp rates per second used in DoScale.
    /// </summary>
    private const float upSpeed = 40f, normalSpeed = 20f;

    #endregion

    #region Variables

    /// <summary>
    /// Squashed, stretched and neutral scales.
    /// </summary>
    private Vector3 downScale = new Vector3(1f, 0.7f, 1), upScale = new Vector3(1f, 1.3f, 1f), normalScale = new Vector3(1f, 1f, 1f);

    private Vector3 targetScale;

    private float targetSpeed;

    private Quaternion defaultRotation;
    private Quaternion identityRotation;

    private float rotation;

    #endregion

    #region Awake - Cache Initialization
    private void Awake()
    {
        _transform = transform;
    }
    #endregion

    #region Start - Initialization
    private void Start()
    {
        targetScale = normalScale;
        targetSpeed = normalSpeed;

        defaultRotation = Quaternion.Euler(0f, -90f, 0f);
        identityRotation = Quaternion.Euler(0f, 0f, 0f);
    }
    #endregion

    #region Jumped

    public void Jumped(float percentage, bool isToDoRotateAnim)
    {
        // A percentage of exactly 0.25, or of 0.5 and above, changes neither target, so the last
        // one stays in effect.
        if (!isToDoRotateAnim && percentage > 0f && percentage < 0.25f) //Up
        {
            targetScale = upScale;
            targetSpeed = upSpeed;
        }
        else if (!isToDoRotateAnim && percentage > 0.25f && percentage < 0.5f) //Down
        {
            targetScale = normalScale;
            targetSpeed = normalSpeed;
        }

        if (isToDoRotateAnim && percentage > 0f && percentage < 0.6f) //Rotate Anim
        {
            // A full turn over the first 60% of the jump; for example, a percentage of 0.3 gives
            // 180 degrees.
            rotation = 360f * (percentage / 0.6f);
            holder.localRotation = Quaternion.Euler(rotation, -90f, 0f);
        }
        else //Normal
        {
            holder.localRotation = defaultRotation;
        }
    }
    #endregion

    #region Update
    private void Update()
    {
        DoScale();
    }
    #endregion

    #region Movements

    private void DoScale()
    {
        // The fraction moved per frame is speed times deltaTime: at 60 fps a speed of 20 covers
        // about a third of the remaining gap. Lerp clamps the fraction at 1.
        _transform.localScale = Vector3.Lerp(_transform.localScale, targetScale, targetSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Just jumped
    /// </summary>
    public void JumpStart()
    {
        // Set at once; DoScale then eases it back toward the target.
        _transform.localScale = downScale;
    }

    public void BoostStart()
    {
        targetScale = normalScale;
        targetSpeed = upSpeed;

        holder.localRotation = defaultRotation;
    }

    public void Boosting(float percentage)
    {
        // Two full turns as percentage goes from 0 to 1.
        rotation = 360f * percentage * 2f;
        _transform.localRotation = Quaternion.AngleAxis(rotation, Vectors.v3_up);
    }

    public void BoostEnd()
    {
        // Resets the spin that Boosting applied to this transform; BoostStart already reset the
        // holder.
        _transform.localRotation = identityRotation;
    }
    #endregion
}
