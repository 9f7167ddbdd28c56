/*
 * Tween helpers that animate color, sprite, scale, position, rotation and orthographic zoom over a
 * given time, then run an optional callback. Each public method starts a private coroutine on this
 * component that updates the target once per frame with a Lerp, yields, and finally snaps to the
 * exact end value before the callback. The sprite crossfades are built by chaining two color fades
 * through the shared instance. Because steps use scaled Time.deltaTime, tweens stall while
 * Time.timeScale is 0, and they stop if this component's GameObject is disabled or destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Helper : MonoBehaviour
{
    /// <summary>
    /// The first Helper to run Awake becomes the shared instance; later ones keep that reference
    /// and are not destroyed.
    /// </summary>
    public static Helper instance;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    public void FadeTo(Image image, Color start, Color end, float time, Action Callback = null)
    {
        StartCoroutine(FadingTo(image, start, end, time, Callback));
    }

    IEnumerator FadingTo(Image image, Color start, Color end, float time, Action Callback = null)
    {
        // Seconds-based stepping: t counts up to time and percentage is t / time. With time 0.5
        // and 0.2 s frames, t is 0, 0.2, 0.4 and then 0.6 exits, so the last in-loop color sits at
        // 80% and the snap below supplies the end color.
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;
            image.color = Color.Lerp(start, end, percentage);
            yield return null;
        }

        image.color = end;
        if (Callback != null)
            Callback();
    }

    public void FadeTo(SpriteRenderer rend, Color start, Color end, float time, Action Callback = null)
    {
        StartCoroutine(FadingTo(rend, start, end, time, Callback));
    }

    /// <summary>
    /// Same seconds-based stepping and final snap as the Image fade, applied to the renderer's
    /// color.
    /// </summary>
    IEnumerator FadingTo(SpriteRenderer rend, Color start, Color end, float time, Action Callback = null)
    {
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;
            rend.color = Color.Lerp(start, end, percentage);
            yield return null;
        }

        rend.color = end;
        if (Callback != null)
            Callback();
    }

    public void FadeTo(Camera cam, Color start, Color end, float time, Action Callback = null)
    {
        StartCoroutine(FadingTo(cam, start, end, time, Callback));
    }

    /// <summary>
    /// Same stepping, applied to the camera's backgroundColor.
    /// </summary>
    IEnumerator FadingTo(Camera cam, Color start, Color end, float time, Action Callback = null)
    {
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;
            cam.backgroundColor = Color.Lerp(start, end, percentage);
            yield return null;
        }

        cam.backgroundColor = end;
        if (Callback != null)
            Callback();
    }

    public void FadeTo(SpriteRenderer rend, Sprite start, Sprite end, float time, Action Callback = null)
    {
        FadingTo(rend, start, end, time, Callback);
    }

    /// <summary>
    /// Crossfade in two halves: show start, fade alpha to 0 over time / 2, swap in end from that
    /// fade's callback, then fade alpha back to 1 over the other half. The renderer keeps its RGB
    /// and ends at alpha 1.
    /// </summary>
    void FadingTo(SpriteRenderer rend, Sprite start, Sprite end, float time, Action Callback = null)
    {
        rend.sprite = start;
        // The inner fade reads rend.color again when the callback runs, so it begins from the
        // transparent color the first fade left.
        instance.FadeTo(rend, rend.color, new Color(rend.color.r, rend.color.g, rend.color.b, 0), time / 2, () =>
        {
            rend.sprite = end;
            instance.FadeTo(rend, rend.color, new Color(rend.color.r, rend.color.g, rend.color.b, 1), time / 2, Callback);
        });
    }

    public void FadeTo(Image image, Sprite start, Sprite end, float time, Action Callback = null)
    {
        FadingTo(image, start, end, time, Callback);
    }

    /// <summary>
    /// Image version of the sprite-renderer crossfade above, with the same two half-length fades.
    /// </summary>
    void FadingTo(Image image, Sprite start, Sprite end, float time, Action Callback = null)
    {
        image.sprite = start;
        instance.FadeTo(image, image.color, new Color(image.color.r, image.color.g, image.color.b, 0), time / 2, () =>
        {
            image.sprite = end;
            instance.FadeTo(image, image.color, new Color(image.color.r, image.color.g, image.color.b, 1), time / 2, Callback);
        });
    }

    public void ScaleTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(ScalingTo(obj, start, end, time, Callback));
    }

    /// <summary>
    /// Seconds-based like the fades; the snap to end covers a last frame that falls short.
    /// </summary>
    IEnumerator ScalingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;
            obj.transform.localScale = Vector3.Lerp(start, end, percentage);
            yield return null;
        }

        obj.transform.localScale = end;
        if (Callback != null)
            Callback();
    }

    public void ScaleTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(ScalingTo(rect, start, end, time, Callback));
    }

    IEnumerator ScalingTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;
            rect.localScale = Vector3.Lerp(start, end, percentage);
            yield return null;
        }

        rect.localScale = end;
        if (Callback != null)
            Callback();
    }

    public void MoveTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(MovingTo(obj, start, end, time, Callback));
    }

    IEnumerator MovingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        // Normalized stepping: t runs from 0 to 1 in steps of deltaTime / time. With time 2 and
        // 0.5 s frames, t is 0, 0.25, 0.5, 0.75, 1, moving a quarter of the way each frame; when
        // steps don't divide evenly, the snap after the loop covers the remainder.
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            obj.transform.localPosition = Vector3.Lerp(start, end, t);
            yield return null;
        }

        obj.transform.localPosition = end;
        if (Callback != null)
            Callback();
    }

    public void MoveTo(GameObject obj, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(MovingTo(obj, end, time, Callback));
    }

    /// <summary>
    /// Lerps from the current position rather than a fixed start, so each frame closes fraction t
    /// of the remaining gap. From 0 to 100 with t stepping by 0.25, positions go 0, 25, 62.5, 90.6,
    /// 100.
    /// </summary>
    IEnumerator MovingTo(GameObject obj, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            obj.transform.localPosition = Vector3.Lerp(obj.transform.localPosition, end, t);
            yield return null;
        }

        obj.transform.localPosition = end;
        if (Callback != null)
            Callback();
    }

    public void MoveTo(RectTransform rect, Vector2 end, float time, Action Callback = null)
    {
        StartCoroutine(MovingTo(rect, end, time, Callback));
    }

    /// <summary>
    /// Same gap-closing approach on anchoredPosition, giving the same 25, 62.5, 90.6, 100 pattern.
    /// </summary>
    IEnumerator MovingTo(RectTransform rect, Vector2 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, end, t);
            yield return null;
        }

        rect.anchoredPosition = end;
        if (Callback != null)
            Callback();
    }

    public void MoveTo(RectTransform rect, Vector2 start, Vector2 end, float time, Action Callback = null)
    {
        StartCoroutine(MovingTo(rect, start, end, time, Callback));
    }

    IEnumerator MovingTo(RectTransform rect, Vector2 start, Vector2 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            rect.anchoredPosition = Vector2.Lerp(start, end, t);
            yield return null;
        }

        rect.anchoredPosition = end;
        if (Callback != null)
            Callback();
    }

    public void RotateTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(RotatingTo(obj, start, end, time, Callback));
    }

    /// <summary>
    /// Interpolates Euler angles component by component, so from (0,0,0) to (0,0,270) the halfway
    /// frame is at 135 degrees about z; it does not take the shorter 90-degree turn the other way.
    /// </summary>
    IEnumerator RotatingTo(GameObject obj, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            obj.transform.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, t));
            yield return null;
        }

        obj.transform.localRotation = Quaternion.Euler(end);
        if (Callback != null)
            Callback();
    }

    public void RotateTo(GameObject obj, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(RotatingTo(obj, end, time, Callback));
    }

    /// <summary>
    /// Starts each frame from the current rotation's eulerAngles, which Unity reports in the 0 to
    /// 360 range, and closes fraction t of the gap to end, as the gap-closing MoveTo does.
    /// </summary>
    IEnumerator RotatingTo(GameObject obj, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            obj.transform.localRotation = Quaternion.Euler(Vector3.Lerp(obj.transform.localRotation.eulerAngles, end, t));
            yield return null;
        }

        obj.transform.localRotation = Quaternion.Euler(end);
        if (Callback != null)
            Callback();
    }

    public void RotateTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(RotatingTo(rect, start, end, time, Callback));
    }

    IEnumerator RotatingTo(RectTransform rect, Vector3 start, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            rect.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, t));
            yield return null;
        }

        rect.localRotation = Quaternion.Euler(end);
        if (Callback != null)
            Callback();
    }

    public void RotateTo(RectTransform rect, Vector3 end, float time, Action Callback = null)
    {
        StartCoroutine(RotatingTo(rect, end, time, Callback));
    }

    IEnumerator RotatingTo(RectTransform rect, Vector3 end, float time, Action Callback = null)
    {
        for (float t = 0; t <= 1; t += Time.deltaTime / time)
        {
            rect.localRotation = Quaternion.Euler(Vector3.Lerp(rect.localRotation.eulerAngles, end, t));
            yield return null;
        }

        rect.localRotation = Quaternion.Euler(end);
        if (Callback != null)
            Callback();
    }

    public void CameraZoomInOut(Camera cam, float initialOrthoSize, float targetOrthoSize, float time, Action Callback = null)
    {
        StartCoroutine(CameraZoomingInOut(cam, initialOrthoSize, targetOrthoSize, time, Callback));
    }

    /// <summary>
    /// Zoom out and back: time is halved, the first loop goes from initial to target size and the
    /// second returns to initial, so with time 1 each leg takes 0.5 s. The first loop advances t
    /// before applying it, so its first frame already moves; the second applies first, so it starts
    /// exactly at target.
    /// </summary>
    IEnumerator CameraZoomingInOut(Camera cam, float initialOrthoSize, float targetOrthoSize, float time, Action Callback = null)
    {
        float t = 0;
        time /= 2;
        while (t <= 1)
        {
            t += Time.deltaTime / time;
            cam.orthographicSize = Mathf.Lerp(initialOrthoSize, targetOrthoSize, t);
            yield return null;
        }
        cam.orthographicSize = targetOrthoSize;
        t = 0;

        while (t <= 1)
        {
            // A destroyed camera compares equal to null in Unity; this check ends the return leg
            // early, and the callback still runs.
            if (cam != null)
                cam.orthographicSize = Mathf.Lerp(targetOrthoSize, initialOrthoSize, t);
            else
                break;

            yield return null;
            t += Time.deltaTime / time;
        }
        if (cam != null)
            cam.orthographicSize = initialOrthoSize;

        if (Callback != null)
            Callback();
    }
}
