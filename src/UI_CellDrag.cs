using UnityEngine;

/// <summary>
/// A list cell that the list can be dragged by: pressing and dragging on the cell drags the
/// scroll view it lies in. ResetTime forgets a press under way, as when the cell is shown again
/// for other data.
/// </summary>
public class UI_CellDrag : MonoBehaviour
{
    protected UIScrollView m_ScrollView;
    private bool m_Pressed;

    protected virtual void OnEnable()
    {
        if (m_ScrollView == null)
        {
            m_ScrollView = GetComponentInParent<UIScrollView>();
        }
        ResetTime();
    }

    protected virtual void Start()
    {
    }

    public void ResetTime()
    {
        if (m_Pressed && m_ScrollView != null)
        {
            m_ScrollView.Press(false);
        }
        m_Pressed = false;
    }

    void OnPress(bool pressed)
    {
        m_Pressed = pressed;
        if (m_ScrollView != null)
        {
            m_ScrollView.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (m_Pressed && m_ScrollView != null)
        {
            m_ScrollView.Drag(delta);
        }
    }
}
