/*
 * Keeps a UI element over a 3D object each frame by projecting the target through its camera to
 * screen space and back through the NGUI camera. Awake positions it at once. A target behind the
 * camera sends the element off screen, and optional auto scale shrinks it with distance.
 */
using UnityEngine;

public class UIFollow3DPosition : MonoBehaviour {
    /// <summary>
    /// 目标物体
    /// </summary>
    public Transform targetTrans;

    /// <summary>
    /// 目标物体的渲染相机
    /// </summary>
    public Camera targetCa;

    public static Vector3 MaxScale = Vector3.one;
    public static Vector3 MinScale = new Vector3(0.5f,0.5f,0.5f);
    public bool is2DOffset;
    public Vector3 offsetPos;

    //根据距离有大小变换
    public float dis;
    public float ratio;
    [HideInInspector]
    public bool isAutoScale;
    public const float FarDistance = 40;
    public const float NearDistance = 6.5f;

    /// <summary>
    /// NGUI相机
    /// </summary>
    Camera uiCa;
	/// <summary>
	/// 自身物体
	/// </summary>
	Transform selfTrans;
	
	
	GameObject selfObj;

    /// <summary>
    /// 世界坐标转换为屏幕坐标后的坐标缓存
    /// </summary>
    Vector3 screenPos;
    Vector3 curPos;
    Vector3 backPos = new Vector3(3000, 0, 0);
    Transform trans;
    public Transform cachedTransform { get { if (trans == null) trans = transform; return trans; } }
    void Awake()
    {
        selfTrans = transform;
        selfObj = gameObject;
        GetCamera();

        QuickUpdate();
    }
    /// <summary>
    /// 寻找对应的NGUI相机
    /// </summary>
    void GetCamera()
    {
        if (UICamera.first != null)
        {
            uiCa = UICamera.first.cachedCamera;
        }
    }

	void Start (){
        GetCamera();
    }

    public void QuickUpdate()
    {
        this.LateUpdate();
    }
	void LateUpdate () {

        if (uiCa == null)
        {
            GetCamera();
        }
		if(targetTrans!=null && targetCa!=null && uiCa!=null && selfTrans!=null){
            
            // In 2D mode offsetPos is added after conversion, in UI world units. Otherwise it is
            // added to the 3D target position before projection.
            if (is2DOffset)
            {
                screenPos = targetCa.WorldToScreenPoint(targetTrans.position);
            }
            else
            {
                screenPos = targetCa.WorldToScreenPoint(targetTrans.position + offsetPos);
            }
            // A negative z means the target is behind targetCa, and its projection would otherwise
            // mirror onto the screen.
            if (screenPos.z < 0)
            {
                //移至两个相机都看不到的位置
                selfTrans.localPosition = backPos;
            }
            else
            {
                curPos = uiCa.ScreenToWorldPoint(screenPos);
                // Flattens the point onto the UI plane, dropping the depth carried over from the
                // 3D camera.
                curPos.z = 0;
                if (is2DOffset)
                {
                    curPos += offsetPos;
                }

                selfTrans.position = curPos;
            }


            if (isAutoScale)
            {
                dis = Vector3.Distance(targetTrans.position, targetCa.transform.position);

                // Maps distances 6.5 to 40 onto 0 to 1. For example, dis 23.25 gives a ratio of
                // 0.5, so the scale becomes Lerp(1, 0.5, 0.5) = 0.75.
                ratio = Mathf.Clamp01((dis - NearDistance) / (FarDistance - NearDistance));
                cachedTransform.localScale = Vector3.Lerp(MaxScale, MinScale, ratio);
            }
        }
	}
}
