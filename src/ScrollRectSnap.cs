/*
 * Builds and runs a horizontal carousel. Create puts a holder under the canvas, a panel under it
 * and a scaled copy of each prefab on the panel. On the first Update the items are laid out in a
 * row and snapped. Dragging moves the panel, and each snap centres the nearest item, brings it
 * forward and raises OnSelect, after OnDeselect for the one before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A carousel: one copy of each prefab on a panel under the canvas, padding.x apart. A drag moves
/// the panel and its end snaps the nearest item to the centre.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
{
    public Vector2 padding;
    public float selectedItemZposition;
    public RectTransform itemHolderRectTransform;
    public GameObject scrollPanel;
    public GameObject[] items;

    public event Action OnInitialized = delegate { };
    public event Action<GameObject> OnSelect = delegate { };
    public event Action OnPanelSelect = delegate { };
    public event Action<GameObject> OnDeselect = delegate { };

    private GameObject selectedItem;
    private bool isInitialized;

    /// <summary>
    /// Items are named as their prefabs, so they can be looked up by name.
    /// </summary>
    public static ScrollRectSnap Create(List<GameObject> prefabs, Canvas canvas, Vector3 scale, ref List<GameObject> items)
    {
        GameObject holder = new GameObject("ItemHolder", typeof(RectTransform));
        holder.transform.SetParent(canvas.transform, false);

        GameObject panel = new GameObject("ScrollPanel", typeof(RectTransform));
        panel.transform.SetParent(holder.transform, false);

        ScrollRectSnap scrollRectSnap = holder.AddComponent<ScrollRectSnap>();
        scrollRectSnap.itemHolderRectTransform = (RectTransform)holder.transform;
        scrollRectSnap.scrollPanel = panel;

        // The caller's list is emptied and refilled, and items gets a copy of it, so later changes
        // to the list do not reach the carousel.
        items.Clear();
        for (int i = 0; i < prefabs.Count; i++)
        {
            GameObject item = Instantiate(prefabs[i], panel.transform);
            item.name = prefabs[i].name;
            item.transform.localScale = scale;
            items.Add(item);
        }
        scrollRectSnap.items = items.ToArray();

        return scrollRectSnap;
    }

    /// <summary>
    /// Lays out on the first frame, after the items' own Start, once padding is set.
    /// </summary>
    void Update()
    {
        if (isInitialized)
            return;

        isInitialized = true;

        // Item i sits at x = i * padding.x, all at depth selectedItemZposition; with padding.x
        // 200, the third item is at 400.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.localPosition = new Vector3(i * padding.x, 0f, selectedItemZposition);
        }

        OnInitialized();
        Snap();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        OnPanelSelect();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Only the horizontal pointer delta moves the panel.
        scrollPanel.transform.localPosition += new Vector3(eventData.delta.x, 0f, 0f);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Snap();
    }

    private void Snap()
    {
        GameObject nearest = null;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < items.Length; i++)
        {
            // An item's distance from the centre is its x plus the panel's offset. With the panel
            // at -370 and items at 0, 200 and 400, the distances are 370, 170 and 30, so the third
            // item wins and the panel is set to -400. This needs at least one item.
            float distance = Mathf.Abs(items[i].transform.localPosition.x + scrollPanel.transform.localPosition.x);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = items[i];
            }
        }

        scrollPanel.transform.localPosition = new Vector3(-nearest.transform.localPosition.x, scrollPanel.transform.localPosition.y, scrollPanel.transform.localPosition.z);

        // Snapping back to the same item fires no events.
        if (nearest == selectedItem)
            return;

        if (selectedItem != null)
        {
            selectedItem.transform.localPosition = new Vector3(selectedItem.transform.localPosition.x, 0f, selectedItemZposition);
            OnDeselect(selectedItem);
        }

        selectedItem = nearest;
        selectedItem.transform.localPosition = new Vector3(selectedItem.transform.localPosition.x, 0f, 0f);
        OnSelect(selectedItem);
    }
}
