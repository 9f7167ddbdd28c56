/*
 * Shake jolts the transform each frame for about duration seconds, to its starting local position
 * plus random x and y offsets within plus or minus magnitude, then puts it back. A call during a
 * shake is ignored, so the saved start is never a shaken position.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Jolts its transform for a moment, then puts it back.
/// </summary>
public class Shaker : MonoBehaviour
{
    public static Shaker instance;

    public float duration = 0.3f;
    public float magnitude = 10f;

    private bool isShaking;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    public void Shake()
    {
        if (isShaking)
            return;

        StartCoroutine(Shaking());
    }

    IEnumerator Shaking()
    {
        isShaking = true;
        Vector3 originalPosition = transform.localPosition;

        for (float t = 0; t <= duration; t += Time.deltaTime)
        {
            transform.localPosition = originalPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0f);
            yield return null;
        }

        transform.localPosition = originalPosition;
        isShaking = false;
    }
}
