using System;
using UnityEngine;

/// <summary>
/// A button that repeats while held: a click calls onClick once; held down, it calls onClick
/// again every Interval seconds after Delay, and the click that ends the hold adds none.
/// </summary>
public class UIContinuousClick : MonoBehaviour
{
    private const float Delay = 0.5f;
    private const float Interval = 0.1f;

    public Action onClick;

    private bool m_Pressed;
    private bool m_Repeated;
    private float m_Next;

    public static UIContinuousClick Get(GameObject go)
    {
        UIContinuousClick click = go.GetComponent<UIContinuousClick>();
        if (click == null)
            click = go.AddComponent<UIContinuousClick>();
        return click;
    }

    private void OnPress(bool pressed)
    {
        m_Pressed = pressed;
        if (pressed)
        {
            m_Repeated = false;
            m_Next = Time.unscaledTime + Delay;
        }
    }

    private void OnClick()
    {
        if (!m_Repeated && onClick != null)
            onClick();
    }

    private void Update()
    {
        if (!m_Pressed || Time.unscaledTime < m_Next)
            return;
        m_Repeated = true;
        m_Next += Interval;
        if (onClick != null)
            onClick();
    }
}
