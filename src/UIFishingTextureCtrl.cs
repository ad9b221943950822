/*
 * Shows a fishing camera's render texture on an NGUI UITexture and turns pointer gestures into
 * camera moves. Setting TargetFishing runs Init, which takes the camera, resets the model's
 * rotation and derives zoom (m_xDistance) and height (m_yDistance) fractions; a null target clears
 * the texture. OnPress, OnDrag and OnScroll change those fractions or a yaw amount. RePosition
 * then clamps both fractions to 0–1, places the camera between four fixed anchor points and
 * rotates the model.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UIFishingTextureCtrl : MonoBehaviour
{
    public UITexture ui_Tx;

    public bool m_CanScale = true;
    public bool m_CanMove = true;

    private float m_xDistance;
    private float m_yDistance;
    private float m_Rotation;
    /// <summary>
    /// Finger distance in pixels at the last sample, used as the base for the next pinch delta.
    /// </summary>
    private float m_MultiTouchDistance;

    private NewPlayer.UIFishing targetFishing;
    public NewPlayer.UIFishing TargetFishing
    {
        get
        {
            return targetFishing;
        }

        set
        {
            targetFishing = value;
            Init();
        }
    }

    private Camera m_Ca;
    private Touch[] touches;
    /// <summary>
    /// Converts pixels to fractions: 600 pixels of drag or pinch span the whole 0–1 range.
    /// </summary>
    private float m_Vertical = 600;//垂直边界范围
    /// <summary>
    /// Degrees of turn per pixel of horizontal drag: 10 pixels turn 5 degrees.
    /// </summary>
    private float m_DragLimit = 0.5f;//拖动阈值

    //相机坐标：x = 0 
    private Vector3 m_Near = new Vector3(0, 0.45f, 4);
    /// <summary>
    /// Bottom and Top sit at depth 4 and Far at depth 10, forming the corners the camera is
    /// interpolated between.
    /// </summary>
    private Vector3 m_Far = new Vector3(0, 1.2f, 10);
    private Vector3 m_Top = new Vector3(0, 1.5f, 4);
    private Vector3 m_Bottom = new Vector3(0, 0.4f, 4);


    public void Init()
    {
        if (targetFishing != null)
        {
            m_Ca = targetFishing.fishingCamer.GetComponent<Camera>();
            targetFishing.FishingModelTrans.localRotation = Quaternion.identity;

            // The camera's distance from m_Near over the Near–Far span (about 6.05): a camera at
            // m_Near gives 0 and one at m_Far gives 1.
            m_xDistance = Vector3.Distance(m_Near, m_Ca.transform.localPosition) / Vector3.Distance(m_Near, m_Far);
            // Always 0.05 / 1.1 ≈ 0.045, whatever the camera's position.
            m_yDistance = Vector3.Distance(m_Bottom, m_Near) / Vector3.Distance(m_Bottom, m_Top);

            ui_Tx.enabled = true;
            ui_Tx.mainTexture = m_Ca.targetTexture;
        }
        else
        {
            m_Ca = null;
            m_xDistance = 0;
            m_yDistance = 0;
            ui_Tx.enabled = false;
            ui_Tx.mainTexture = null;
        }
        m_Rotation = 0;
        m_MultiTouchDistance = 0;
    }


    private void OnPress(bool bPress)
    {
        if (targetFishing == null)
            return;
        // Stores the starting finger distance so the first drag measures change from it.
        if (bPress && Input.touchCount > 1)//缓冲双指手势
        {
            touches = Input.touches;
            m_MultiTouchDistance = Vector2.Distance(touches[0].position, touches[1].position);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (targetFishing == null)
            return;
        // Cleared on every drag, so a pinch or vertical drag does not repeat the previous turn.
        m_Rotation = 0;
        if (Input.touchCount > 1)
        {
            if (m_CanScale)
            {
                touches = Input.touches;
                float distance = Vector2.Distance(touches[0].position, touches[1].position);//计算双指距离
                // Spreading the fingers zooms in: going from 200 to 260 pixels adds (200 − 260) /
                // 600 = −0.1.
                m_xDistance += (m_MultiTouchDistance - distance) / m_Vertical;
                m_MultiTouchDistance = distance;
            }
        }
        else if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))//拖动方向
        {
            // A mostly horizontal drag of delta.x 20 sets 10, and RePosition turns the model −10
            // degrees about up.
            m_Rotation = delta.x * m_DragLimit;
        }
        else
        {
            if (m_CanMove)
            {
                float deltaY = delta.y;
                // Dragging up by 60 pixels lowers the height fraction by 0.1.
                m_yDistance -= deltaY / m_Vertical;
            }
            else
            {
                // With moving disabled, vertical drags pin the camera to the bottom line.
                m_yDistance = 0;
            }

        }
        RePosition();
    }

    private void OnScroll(float deltaScroll)
    {
        if (targetFishing == null)
            return;
        if (m_CanScale)
        {
            // A scroll of 0.1 adds 0.1 × 10 / 600 ≈ 0.0017, moving toward m_Far.
            m_xDistance += deltaScroll * 10 / m_Vertical;
            m_MultiTouchDistance = 10;
        }
        m_Rotation = 0;

        RePosition();
    }

    private void RePosition()
    {
        // Clamping keeps both lerps inside the four anchors.
        m_xDistance = Mathf.Clamp(m_xDistance, 0f, 1f);
        m_yDistance = Mathf.Clamp(m_yDistance, 0f, 1f);
        //更新层级近、中、远的位置
        Vector3 end = Vector3.Lerp(m_Top, m_Far, m_xDistance);
        Vector3 start = Vector3.Lerp(m_Bottom, m_Far, m_xDistance);
        //给相机位置
        if (m_CanMove || m_CanScale)
        {
            // Either flag allows placement, so zoom still moves the camera when m_CanMove is off.
            m_Ca.transform.localPosition = Vector3.Lerp(start, end, m_yDistance);
        }

        targetFishing.FishingModelTrans.Rotate(Vector3.up, -m_Rotation);
    }
}
