/*
 * Sets this object's sprite to the current theme background at start.
 */
using UnityEngine;

public class ChangeCameraBackground : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = ThemeManager.instance.GetBackgroundSprite();
    }
}
