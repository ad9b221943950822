/*
 * Turns the tap note into a swipe note by replacing the click handler with a press handler that
 * grades only a quick rightward swipe, through the inherited OnClickButton.
 */
using Common;
using UIAnimation.Actions;
using UnityEngine;

public class GuideSlideNote : GuideSingleNote
{
    #region Mono

    #endregion

    private Vector3 m_startPos;
    private float m_startTime;

    protected override void RegisterButtonEvent()
    {
        UIEventListener.Get(m_button.gameObject).onPress = OnPress; //不用OnClick的原因是如果滑动的时候按到了物件OnClick还是会被调用
    }

    private void OnPress(GameObject go, bool state)
    {
        if (state)
        {
            m_startPos = Input.mousePosition;
            m_startTime = Time.time;
        }
        else
        {
            Vector3 endPos = Input.mousePosition;
            // Example on a 1280×720 screen: a release within 0.5 s of the press counts as a hit if
            // the pointer moved right more than 100 pixels (0.078125 × 1280) with under about 50
            // pixels of vertical drift (0.0694 × 720). Slower or leftward swipes do nothing.
            if (Time.time - m_startTime < 0.5f)
            {
                float deltaX = (endPos.x - m_startPos.x)/Screen.width;
                float deltaY = (endPos.y - m_startPos.y)/Screen.height;
                if (deltaX > 0.0781250f && Mathf.Abs(deltaY) < 0.06944445f) //Note 需要滑动的距离，按图片逆算而来
                {
                    OnClickButton(go);
                }
            }
        }
    }
}
