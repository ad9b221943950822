using UnityEngine;

/// <summary>
/// Puts the scroll view of its panel back at the start of its content, after the content has
/// changed.
/// </summary>
public class CUIPanelResetHelper : MonoBehaviour
{
    private UIScrollView m_ScrollView;

    public void ResetScroll()
    {
        if (m_ScrollView == null)
        {
            m_ScrollView = GetComponentInChildren<UIScrollView>();
        }
        if (m_ScrollView == null)
        {
            m_ScrollView = GetComponentInParent<UIScrollView>();
        }
        if (m_ScrollView != null)
        {
            m_ScrollView.ResetPosition();
        }
    }
}
