/*
 * Lets the user rotate a character model and zoom or raise a preview camera whose render texture
 * is shown in a UITexture. Two values between 0 and 1 hold the camera state: m_xDistance runs from
 * near to far, and m_yDistance runs from bottom to top. Assigning TargetPlayer calls Init, which
 * works out both values and binds the texture. Drag, pinch and scroll handlers change the values,
 * then RePosition clamps them and moves the camera. Rotation is applied once and then cleared.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UICharacterTextureCtrl : MonoBehaviour
{
    /// <summary>
    /// 可允许操作
    /// </summary>
    public bool m_CanScale = true;
    /// <summary>
    /// When m_CanMove is false, a vertical drag puts the camera back at the bottom.
    /// </summary>
    public bool m_CanMove = true;
    public bool m_CanRotate = true;

    /// <summary>
    /// Scales scroll input. A scroll of 0.1 changes m_xDistance by 0.1 * 200 / 600, about 0.033.
    /// </summary>
    public int speed = 200;
    /// <summary>
    /// Pixel divisor for pinch and vertical drag. A 60-pixel change moves the matching value by
    /// 0.1.
    /// </summary>
    private float m_Vertical = 600;
    /// <summary>
    /// A 20-pixel horizontal drag turns the model by 10 degrees.
    /// </summary>
    private float m_DragLimit = 0.5f;

    public UITexture ui_Tx;

    /// <summary>
    /// 摄像机聚焦的各种目标位置
    /// </summary>
    private Vector3 m_Near = new Vector3(0, 0.45f, 4);
    /// <summary>
    /// Top and bottom are both interpolated toward m_Far as m_xDistance rises. At full zoom-out
    /// they meet, so vertical movement has no effect there.
    /// </summary>
    private Vector3 m_Far = new Vector3(0f, 1.2f, 10f);
    private Vector3 m_Top = new Vector3(0f, 1.5f, 4f);
    private Vector3 m_Bottom = new Vector3(0f, 0.4f, 4);

    private float m_xDistance, m_yDistance;
    /// <summary>
    /// m_Rotation is the pending yaw that RePosition uses up. m_MultiTouchDistance is the last
    /// measured pinch distance.
    /// </summary>
    private float m_Rotation, m_MultiTouchDistance;

    private NewPlayer.UIPlayer targetPlayer;

    private Camera m_Ca;
    Touch[] touches;

    public NewPlayer.UIPlayer TargetPlayer
    {
        get { return targetPlayer; }
        set
        {
            targetPlayer = value;
            Init();
        }
    }

    public void Init()
    {
        if (targetPlayer != null)
        {
            m_Ca = targetPlayer.playerCamer.GetComponent<Camera>();

            targetPlayer.PlayerModelTrans.localRotation = Quaternion.identity;

            // Not clamped here; RePosition clamps later.
            m_xDistance = Vector3.Distance(m_Near, m_Ca.transform.localPosition) / Vector3.Distance(m_Near, m_Far);
            // Taken from fixed points, not from the camera. Bottom to near is 0.05 and bottom to
            // top is 1.1, which gives about 0.045.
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

    /// <summary>
    /// Pushes m_Far out to z 12 and recalculates using z only. A camera at z 8 gives |4-8|/|4-12| =
    /// 0.5. At exactly 1, top and bottom are the same point, so the vertical value is set directly
    /// rather than dividing by a zero distance.
    /// </summary>
    public void ResetData()
    {
        if (m_Ca != null)
        {
            m_Far = new Vector3(0f, 1.2f, 12f);
            m_xDistance = System.Math.Abs(m_Near.z - m_Ca.transform.localPosition.z) / System.Math.Abs(m_Near.z - m_Far.z);
            m_xDistance = Mathf.Clamp(m_xDistance, 0f, 1f);
            if (m_xDistance == 1f)
            {
                m_yDistance = 1f;
            }
            else
            {
                Vector3 top = Vector3.Lerp(m_Top, m_Far, m_xDistance);
                Vector3 bottom = Vector3.Lerp(m_Bottom, m_Far, m_xDistance);
                m_yDistance = Vector3.Distance(bottom, m_Ca.transform.localPosition) / Vector3.Distance(bottom, top);
            }
        }
    }

    void OnPress(bool bPress)
    {
        if (targetPlayer != null & bPress && UnityEngine.Input.touchCount > 1)
        {
            touches = UnityEngine.Input.touches;
            // Records the starting pinch distance so the first drag measures change from the
            // press.
            m_MultiTouchDistance = Vector2.Distance(touches[0].position, touches[1].position);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (targetPlayer != null)
        {
            if (UnityEngine.Input.touchCount > 1)
            {
                if (m_CanScale)
                {
                    touches = UnityEngine.Input.touches;
                    float fDis = Vector2.Distance(touches[0].position, touches[1].position);
                    // Pinching in raises m_xDistance and moves the camera out. Going from 300 to
                    // 240 pixels adds 0.1.
                    m_xDistance += (m_MultiTouchDistance - fDis) / m_Vertical;
                    m_MultiTouchDistance = fDis;
                }
            }
            else
            {
                //自动判断拖动类型
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                {
                    if (!m_CanRotate)
                    {
                        // Returns without calling RePosition, so the camera does not move.
                        return;
                    }
                    m_Rotation = delta.x * m_DragLimit;
                }
                else
                {
                    if (m_CanMove)
                    {
                        float fY = delta.y;
                        // A drag with positive y lowers the value, which moves the camera toward
                        // the bottom.
                        m_yDistance -= fY / m_Vertical;
                    }
                    else
                    {
                        m_yDistance = 0;
                    }

                }
            }

            RePosition();

        }
    }

    private void OnScroll(float delta)
    {
        if (targetPlayer == null)
            return;
        if (m_CanScale)
        {
            m_xDistance += delta * speed / m_Vertical;
            m_MultiTouchDistance = 10f;
        }
        // A scroll discards any pending rotation.
        m_Rotation = 0;

        RePosition();

    }

    private void RePosition()
    {
        m_xDistance = Mathf.Clamp(m_xDistance, 0f, 1f);
        m_yDistance = Mathf.Clamp(m_yDistance, 0f, 1f);

        Vector3 top = Vector3.Lerp(m_Top, m_Far, m_xDistance);
        Vector3 bottom = Vector3.Lerp(m_Bottom, m_Far, m_xDistance);

        // With both moving and scaling turned off, the camera stays where it is but rotation still
        // applies.
        if (m_CanMove || m_CanScale)
        {
            m_Ca.transform.localPosition = Vector3.Lerp(bottom, top, m_yDistance);
        }
        // Turns the model about its own up axis by the negated pending angle, then clears the
        // angle so it is applied only once.
        targetPlayer.PlayerModelTrans.Rotate(Vector3.up, -m_Rotation);
        m_Rotation = 0;

    }
}
