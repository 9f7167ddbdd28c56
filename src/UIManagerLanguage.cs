/*
 * Slides the language screen's header and home button in from off screen at start and out again on
 * request. Start snaps both to hidden positions and sets shown targets, and Update eases them
 * toward their targets each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManagerLanguage : MonoBehaviour
{
    Vector2 showPos_header     = new Vector2(0, -120);
    Vector2 showPos_home       = new Vector2(0, 185);

    Vector2 hidePos_header     = new Vector2(0, 250);
    Vector2 hidePos_home       = new Vector2(0, -185);

    [Header("Rect TransForms")]
    public RectTransform header;
    public RectTransform home;

    private float amount;
    private Vector2 targetPos_header, targetPos_home;

    [Header("Amount")]
    [Range(1,20)]
    public int speed = 8;

    
    void Start()
    {
        MoveUIObjectsToHiddenPos();
        ShowUIObjects();
    }    
    
    private void MoveUIObjectsToHiddenPos()
    {
        header.anchoredPosition     = hidePos_header;
        home.anchoredPosition       = hidePos_home;
    }

    private void ShowUIObjects()
    {
        targetPos_header     = showPos_header;
        targetPos_home       = showPos_home;
    }

    /// <summary>
    /// Sets hidden targets only; the objects stay active and slide out over the following frames.
    /// </summary>
    public void HideUIObjects()
    {
        targetPos_header     = hidePos_header;
        targetPos_home       = hidePos_home;
    }

    void Update()
    {
        // Each frame covers this fraction of the remaining distance, so movement slows as the
        // elements near their targets.
        amount = speed * Time.deltaTime;

        header.anchoredPosition     = Vector2.Lerp(header.anchoredPosition, targetPos_header, amount);
        home.anchoredPosition       = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
    }
}
