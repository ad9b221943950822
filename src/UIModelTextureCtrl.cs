/*
 * Shows a model's camera output on an NGUI UITexture and lets gestures zoom, raise and turn the
 * view. Setting TargetModel runs Init, which first passes the serialized camera settings to the
 * model. It then reads uiPlayerCa, derives zoom and height fractions and sizes the texture; a null
 * target clears it. Drag, pinch and scroll change the fractions or a yaw amount that RePosition
 * applies. OnDestroy destroys the model, so this component owns it.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UIModelTextureCtrl : MonoBehaviour
{
    public UITexture ui_Tx;

    [SerializeField]
    private bool m_CanScale = true;
    [SerializeField]
    private bool m_CanMove = true;
    [SerializeField]
    private bool m_CanRot = true;


    [SerializeField, Space(10)]
    private Color m_CameraBgColor = Color.clear;//相机背景色
    [SerializeField]
    private LayerMask m_CameraLayer = (1 << 0) | (1 << 10) | (1 << 22);//相机层级
    [SerializeField]
    private CameraClearFlags m_CamerFlags = CameraClearFlags.SolidColor;//相机清屏方式
    [SerializeField]
    private float m_CameraDepth = -2;//相机深度
    [SerializeField]
    private float m_CameraNear = 1;
    [SerializeField]
    private float m_CameraFar = 14;
    [SerializeField]
    private float m_CameraFieldOfView = 50;//相机焦距
    [SerializeField]
    private int m_CameraWidth = 1080;
    [SerializeField]
    private int m_CameraHeight = 720;
    [SerializeField]
    private Vector3 m_CameraPos = new Vector3(0, 0, -10);//相机坐标
    [SerializeField]
    private Vector3 m_CameraRot = Vector3.zero;//相机旋转

    private float m_xDistance;
    private float m_yDistance;
    private float m_Rotation;
    private float m_MultiTouchDistance;

    private NewPlayer.UIModel targetModel;
    public NewPlayer.UIModel TargetModel
    {
        get
        {
            return targetModel;
        }

        set
        {
            targetModel = value;
            Init();
        }
    }

    private Camera m_Ca;
    private Touch[] touches;
    private float m_Vertical = 600;//垂直边界范围
    private float m_DragLimit = 0.5f;//拖动阈值

    [SerializeField]
    private Vector3 m_Near = new Vector3(0, 0.45f, 4);
    [SerializeField]
    private Vector3 m_Far = new Vector3(0, 1.2f, 10);
    [SerializeField]
    private Vector3 m_Top = new Vector3(0, 1.5f, 4);
    [SerializeField]
    private Vector3 m_Bottom = new Vector3(0, 0.4f, 4);

    public void Init()
    {
        if (targetModel != null)
        {
            // The settings go to the model before uiPlayerCa is read, so the distances below use
            // the camera as it stands after this call.
            targetModel.SetCameraSetting(m_CameraLayer, m_CameraDepth, m_CameraNear, m_CameraFar, m_CameraFieldOfView, m_CameraWidth, m_CameraHeight, m_CameraPos, m_CameraRot, m_CameraBgColor, m_CamerFlags);

            m_Ca = targetModel.uiPlayerCa;

            m_xDistance = Vector3.Distance(m_Near, m_Ca.transform.localPosition) / Vector3.Distance(m_Near, m_Far);
            // With the default anchors this is always 0.05 / 1.1 ≈ 0.045.
            m_yDistance = Vector3.Distance(m_Bottom, m_Near) / Vector3.Distance(m_Bottom, m_Top);

            ui_Tx.enabled = true;
            // The widget takes the render size, 1080 × 720 by default.
            ui_Tx.width = m_CameraWidth;
            ui_Tx.height = m_CameraHeight;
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

    public void SetScale(float scale)
    {
        // The two-argument Vector3 sets z to 0.
        transform.localScale = new Vector3(scale, scale);
    }

    /// <summary>
    /// When false, horizontal drags fall through to the height branch of OnDrag.
    /// </summary>
    public void SetCanRot(bool value)
    {
        m_CanRot = value;
    }


    private void OnPress(bool bPress)
    {
        if (targetModel == null)
            return;
        if (bPress && Input.touchCount > 1)//缓冲双指手势
        {
            touches = Input.touches;
            // Baseline for the first pinch sample.
            m_MultiTouchDistance = Vector2.Distance(touches[0].position, touches[1].position);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (targetModel == null)
            return;
        if (Input.touchCount > 1)
        {
            if (m_CanScale)
            {
                touches = Input.touches;
                float distance = Vector2.Distance(touches[0].position, touches[1].position);//计算双指距离
                // Going from 200 to 260 pixels apart changes zoom by −0.1, toward m_Near.
                m_xDistance += (m_MultiTouchDistance - distance) / m_Vertical;
                m_MultiTouchDistance = distance;
            }
        }
        else if (m_CanRot && Mathf.Abs(delta.x) > Mathf.Abs(delta.y))//拖动方向
        {
            m_Rotation = delta.x * m_DragLimit;
        }
        else
        {
            if (m_CanMove)
            {
                float deltaY = delta.y;
                m_yDistance -= deltaY / m_Vertical;
            }
            else
            {
                // With moving disabled, any non-pinch drag pins height to the bottom line.
                m_yDistance = 0;
            }

        }
        RePosition();
    }

    private void OnScroll(float deltaScroll)
    {
        if (targetModel == null)
            return;
        if (m_CanScale)
        {
            m_xDistance += deltaScroll * 10 / m_Vertical;
            m_MultiTouchDistance = 10;
        }
        m_Rotation = 0;

        RePosition();
    }

    private void RePosition()
    {
        m_xDistance = Mathf.Clamp(m_xDistance, 0f, 1f);
        m_yDistance = Mathf.Clamp(m_yDistance, 0f, 1f);
        //更新层级近、中、远的位置
        Vector3 end = Vector3.Lerp(m_Top, m_Far, m_xDistance);
        Vector3 start = Vector3.Lerp(m_Bottom, m_Far, m_xDistance);
        //给相机位置
        if (m_CanMove)
        {
            m_Ca.transform.localPosition = Vector3.Lerp(start, end, m_yDistance);
        }

        targetModel.ModelTrans.Rotate(Vector3.up, -m_Rotation);
        // The pinch branch of OnDrag does not clear m_Rotation, so clearing it here keeps a pinch
        // from repeating the last turn.
        m_Rotation = 0;
    }

    private void OnDestroy()
    {
        if (targetModel != null)
        {
            // The model is destroyed together with this component.
            targetModel.Destroy();
        }
    }
}
