/*
 * Scrolls a label leftward through a panel every frame when the label is wider than the panel, and
 * wraps it back to the panel's right edge once it has fully left on the left side. A label that
 * fits inside the panel is held at the origin.
 */
using UnityEngine;

namespace Modules.UI
{
    /// <summary> 滚动标签控件</summary>
    public class UI_ScrollLabelControl : MonoBehaviour
    {
        /// <summary> 滚动速度</summary>
        private const float Speed = 86.8f;

        /// <summary> UIScrollView组件</summary>
        [SerializeField] private UIScrollView m_scroll;

        /// <summary> UIPanel组件</summary>
        [SerializeField] private UIPanel m_panel;

        /// <summary> UILabel组件</summary>
        [SerializeField] private UILabel m_label;

        private void Update()
        {
            if (m_label.localSize.x > m_panel.width)
            {
                // Moves left at Speed units per second, independent of frame rate; at 60 fps that
                // is about 1.45 units per frame.
                float posX = m_label.cachedGameObject.transform.localPosition.x - Time.deltaTime * Speed;

                // The label has fully passed the left edge, so it restarts at the panel width.
                if (posX < -m_label.localSize.x)
                {
                    posX = m_panel.width;
                }

                m_label.cachedGameObject.transform.localPosition = new Vector3(posX, 0);
            }
            else
            {
                m_label.cachedGameObject.transform.localPosition = Vector3.zero;
            }
        }
    }
}
