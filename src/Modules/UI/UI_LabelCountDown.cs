using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A label that counts a time down: Show gives the format and the seconds left, and the label
    /// shows them as hours, minutes and seconds ({0}:{1}:{2}), or as minutes and seconds
    /// ({0}:{1}) when bShowHour is false, each interval seconds. actionCall hears the time left at
    /// each step; onFinished runs once when it reaches zero.
    /// </summary>
    public class UI_LabelCountDown : MonoBehaviour
    {
        public UILabel label;
        public Action onFinished;

        private string m_Format;
        private float m_LeftTime;
        private bool m_ShowHour;
        private bool m_HideOnFinish;
        private float m_Interval;
        private float m_NextStep;
        private Action<float> m_ActionCall;
        private bool m_Running;
        private GameObject m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        public float LeftTime
        {
            get { return m_LeftTime; }
        }

        void Awake()
        {
            if (label == null)
            {
                label = GetComponent<UILabel>();
            }
        }

        public void Show(string format, float leftTime, bool bShowHour = true, bool bHideOnFinish = false, float interval = 1f, Action<float> actionCall = null)
        {
            m_Format = format;
            m_LeftTime = Mathf.Max(0f, leftTime);
            m_ShowHour = bShowHour;
            m_HideOnFinish = bHideOnFinish;
            m_Interval = interval > 0f ? interval : 1f;
            m_ActionCall = actionCall;
            m_NextStep = m_LeftTime - m_Interval;
            m_Running = m_LeftTime > 0f;
            cachedGameObject.SetActive(true);
            Refresh();
        }

        public void Hide()
        {
            m_Running = false;
            cachedGameObject.SetActive(false);
        }

        void Update()
        {
            if (!m_Running)
            {
                return;
            }
            m_LeftTime = Mathf.Max(0f, m_LeftTime - Time.deltaTime);
            if (m_LeftTime > m_NextStep && m_LeftTime > 0f)
            {
                return;
            }
            m_NextStep = m_LeftTime - m_Interval;
            Refresh();
            if (m_ActionCall != null)
            {
                m_ActionCall(m_LeftTime);
            }
            if (m_LeftTime <= 0f)
            {
                m_Running = false;
                if (m_HideOnFinish)
                {
                    cachedGameObject.SetActive(false);
                }
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }

        private void Refresh()
        {
            int seconds = Mathf.CeilToInt(m_LeftTime);
            if (m_ShowHour)
            {
                label.text = string.Format(m_Format, seconds / 3600, seconds % 3600 / 60, seconds % 60);
            }
            else
            {
                label.text = string.Format(m_Format, seconds / 60, seconds % 60);
            }
        }
    }
}
