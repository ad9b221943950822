/*
 * Lets a UI element be dragged. Pressing it moves it last among its siblings so it draws on top.
 * Each drag moves it, and ZALRANEXConector.BubbleisDrag stays true until the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragBubble : MonoBehaviour, IDragHandler, IPointerDownHandler, IEndDragHandler
{
    [SerializeField] private RectTransform dragTarget;
    [SerializeField] private Canvas canvas;

    private void Awake()
    {
        if (null == dragTarget)
            dragTarget = transform.GetComponent<RectTransform>();
        if (null == canvas)
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        ZALRANEXConector.BubbleisDrag = true;
        // Screen-pixel deltas are divided by the canvas scale factor: with scale 2, a 10-pixel
        // drag moves the element 5 units.
        dragTarget.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        dragTarget.SetAsLastSibling();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ZALRANEXConector.BubbleisDrag = false;
    }
} 
