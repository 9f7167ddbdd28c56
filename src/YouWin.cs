/*
 * Shows and hides a win panel. BeginYouWin activates the panel and the child named by its
 * argument, then scales the panel up from zero. EndYouWin scales it back down and, in the
 * completion callback, deactivates that child and the panel.
 */
using System;
using UnityEngine;

public class YouWin : MonoBehaviour
{
    public static YouWin instance;
    public GameObject components;

    private string nameOfWonValue;

    #region Start - Init

    private void Awake()
    {
        instance = instance ? instance : this;

        Init();
    }

    private void Init()
    {
        // Starts hidden at zero scale, so the first show animates up from nothing.
        components.transform.localScale = Vector3.zero;
        components.SetActive(false);
    }

    #endregion

    #region BeginYouWin - Animate and Show YouWin Screen

    public void BeginYouWin(string name)
    {
        components.SetActive(true);

        // Stored so that EndYouWin hides the same child.
        nameOfWonValue = name;
        components.transform.Find(nameOfWonValue).transform.gameObject.SetActive(true);

        Helper.instance.ScaleTo(components, Vector3.zero, Vector3.one, 0.2f, null);
    }

    #endregion

    #region EndYouWin - Animate and Hide YouWin Screen

    public void EndYouWin()
    {
        // Does nothing if the panel is already hidden.
        if (!components.activeInHierarchy)
        {
            return;
        }

        Helper.instance.ScaleTo(components, Vector3.one, Vector3.zero, 0.2f, new Action(() =>
        {
            components.transform.Find(nameOfWonValue).transform.gameObject.SetActive(false);
            components.SetActive(false);
        }));
    }
    #endregion
}
