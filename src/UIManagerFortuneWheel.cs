/*
 * Slides the fortune wheel screen's header and three buttons in from off screen when the scene
 * starts, and can slide them back out. Start snaps each element to its hidden anchored position
 * and then sets targets to the shown positions. Update eases every element toward its target,
 * covering speed times deltaTime of the remaining distance each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManagerFortuneWheel : MonoBehaviour
{
    Vector2 showPos_header     = new Vector2(0, -175);
    Vector2 showPos_spin       = new Vector2(-310, 360);
    Vector2 showPos_home       = new Vector2(0, 360);
    Vector2 showPos_rubyForVideo = new Vector2(310, 360);

    Vector2 hidePos_header     = new Vector2(0, 250);
    Vector2 hidePos_spin       = new Vector2(-900, 0);
    Vector2 hidePos_home       = new Vector2(0, -360);
    Vector2 hidePos_rubyForVideo = new Vector2(900, 0);

    [Header("Rect TransForms")]
    public RectTransform header;
    public RectTransform spin, home, rubyForVideo;

    private float amount;
    private Vector2 targetPos_header, targetPos_spin, targetPos_home, targetPos_rubyForVideo;

    [Header("Amount")]
    [Range(1,20)]
    public int speed = 8;

    
    void Start()
    {
        MoveUIObjectsToHiddenPos();
        // Must follow the snap above; this order makes the elements slide in instead of starting
        // at their shown positions.
        ShowUIObjects();
    }

    
    private void MoveUIObjectsToHiddenPos()
    {
        header.anchoredPosition     = hidePos_header;
        spin.anchoredPosition       = hidePos_spin;
        home.anchoredPosition       = hidePos_home;
        rubyForVideo.anchoredPosition = hidePos_rubyForVideo;
    }

    private void ShowUIObjects()
    {
        targetPos_header     = showPos_header;
        targetPos_spin       = showPos_spin;
        targetPos_home       = showPos_home;
        targetPos_rubyForVideo = showPos_rubyForVideo;
    }

    /// <summary>
    /// Only changes targets; the elements stay active and Update moves them off screen over the
    /// next frames.
    /// </summary>
    public void HideUIObjects()
    {
        targetPos_header     = hidePos_header;
        targetPos_spin       = hidePos_spin;
        targetPos_home       = hidePos_home;
        targetPos_rubyForVideo = hidePos_rubyForVideo;
    }

    void Update()
    {
        // At speed 8 and 60 frames per second this is about 0.133; Lerp clamps anything above 1,
        // which snaps elements onto their targets.
        amount = speed * Time.deltaTime;

        header.anchoredPosition     = Vector2.Lerp(header.anchoredPosition, targetPos_header, amount);
        spin.anchoredPosition       = Vector2.Lerp(spin.anchoredPosition, targetPos_spin, amount);
        home.anchoredPosition       = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
        rubyForVideo.anchoredPosition = Vector2.Lerp(rubyForVideo.anchoredPosition, targetPos_rubyForVideo, amount);
    }
}
