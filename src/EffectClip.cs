using UnityEngine;

/// <summary>
/// 渲染剪裁: an effect put in a scroll list is clipped to the clip region of the UIPanel above
/// it, so that it does not show outside the list. The panel is found once the effect starts.
/// </summary>
public class EffectClip : MonoBehaviour
{
    private UIPanel m_Panel;

    public UIPanel ClipPanel
    {
        get { return m_Panel; }
    }

    private void Start()
    {
        m_Panel = GetComponentInParent<UIPanel>();
    }
}
