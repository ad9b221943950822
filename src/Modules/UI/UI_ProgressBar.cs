using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A loading bar: SetPercent gives the point (0 to 100) the load has reached, and the slider
    /// moves up to it at m_Speed percent a second. When it has reached 100, onFinish runs, once,
    /// until ResetPercent puts the bar back at 0.
    /// </summary>
    public class UI_ProgressBar : MonoBehaviour
    {
        public UISlider m_Slider;
        // 每秒前进的百分比
        public float m_Speed = 200f;
        public Action onFinish;

        private float m_TargetPercent;
        private bool m_Finished;

        public float Percent
        {
            get { return m_Slider.value * 100f; }
        }

        public void SetPercent(float percent)
        {
            m_TargetPercent = Mathf.Clamp(percent, 0f, 100f);
            if (m_TargetPercent < 100f)
            {
                m_Finished = false;
            }
        }

        public void ResetPercent()
        {
            m_TargetPercent = 0f;
            m_Finished = false;
            m_Slider.value = 0f;
        }

        void Update()
        {
            if (Percent < m_TargetPercent)
            {
                m_Slider.value = Mathf.Min(Percent + m_Speed * Time.unscaledDeltaTime, m_TargetPercent) / 100f;
            }
            if (!m_Finished && m_TargetPercent >= 100f && Percent >= 100f)
            {
                m_Finished = true;
                if (onFinish != null)
                {
                    onFinish();
                }
            }
        }
    }
}
