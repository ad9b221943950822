/*
 * UISpirit builds an off-screen stage for one spirit model. The constructor adds an anchor under
 * the given parent, offset by a per-instance number, and creates the RoomSpirit; BeginLoad then
 * loads the model. OnLoadComplete parents the model to the anchor, passes the anchor and layer 10
 * to CommonFunc.SetLayer, and adds a camera that renders into a pooled 512×512 texture before
 * calling back. Destroy releases the texture, camera, model and anchor. UISpiritTextureCtrl shows
 * that texture on a UITexture and turns horizontal drags into yaw of the model root.
 */
using Common;
using UnityEngine;

/// <summary>
/// Spirit 用图片做3D展示.
/// </summary>
public class UISpirit
{
    #region Variables
    /// <summary>
    /// Shared by all instances; each new instance takes the next value, starting at 1.
    /// </summary>
    private static uint counter = 0;
    private Transform parent;       //挂点的坐标
    private Room.RoomSpirit model;  //RoomSpirit的脚本
    private System.Action  loadFinish;
    public  uint number;
    public  GameObject spiritCamera;
    private RenderTexture rtt;
    private uint curSpiritID;   //当前使用的SpiritID
    private Transform modelTrans;   //Spirit的3Dmodel包含根

    public Camera camera;       //相机
    #endregion

    #region MyRegion

    public Transform Root
    {
        get
        {
            // The model's transform is cached on first read and reused afterwards.
            if( modelTrans == null )
            {
                modelTrans = model.SpiritObject.transform;
            }
            return modelTrans;
        }
    }

    #endregion

    /// <summary> 相机大小 </summary>
    int cameraFieldOfView = 28;

    public UISpirit(Transform par, uint spiritID)
    {
        InitData(par, spiritID);
        // InitData must run first, since it creates the anchor passed here as parent.
        model = new Room.RoomSpirit(spiritID, parent, 0, 1);
    }

    public UISpirit(Transform par, string assestName, uint spiritID, int cameraFieldOfView)
    {
        this.cameraFieldOfView = cameraFieldOfView;
        InitData(par, spiritID);
        model = new Room.RoomSpirit(spiritID, parent, assestName, 0, 1);
    }

    private void InitData(Transform par, uint spiritID)
    {
        counter++;
        number = counter;
        curSpiritID = spiritID;
        //创建坑位
        GameObject childGo = NGUITools.AddChild(par.gameObject);
        childGo.name = spiritID.ToString();
        this.parent = childGo.transform;
        // Number 1 puts the anchor at (20, 100, 0) and number 2 at (40, 100, 0), so stages sit 20
        // units apart.
        this.parent.localPosition = new Vector3(number * 20, 100, 0);
    }

    /// <summary>
    /// 读取model,创建相机用自身挂点傍边
    /// </summary>
    public void BeginLoad(System.Action callback)
    {
        loadFinish = callback;
        model.BeginLoad(OnLoadComplete);
    }

    private void OnLoadComplete()
    {
        Transform modelTransform = model.SpiritObject.transform;
        modelTransform.parent = this.parent;
        modelTransform.localPosition = Vector3.zero;
        modelTransform.localRotation = Quaternion.identity;
        modelTransform.localScale = Vector3.one;
        CommonFunc.SetLayer(this.parent.gameObject, 10);

        // The camera is made after the model is placed, because it aims at the model's world
        // position.
        CreateCamera();
        if( loadFinish != null )
        {
            loadFinish();
        }
    }

    private void CreateCamera()
    {
        spiritCamera = new GameObject( curSpiritID.ToString() + "Camera");
        spiritCamera.transform.parent = parent;
        spiritCamera.transform.localPosition = new Vector3(0, 0.3f, 2.0f);
        spiritCamera.transform.localScale = Vector3.one;

        // The aim point is half the configured model height above the model's origin: with a
        // height of 1.6 the camera looks 0.8 above it.
        Vector3 afjust = new Vector3(0, model.ConfigData.f_SpiritModeHeight * 0.5f, 0);
        spiritCamera.transform.LookAt(model.SpiritObject.transform.position + afjust);

        Camera cam = spiritCamera.AddComponent<Camera>();
        this.camera = cam;
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = new Color(0, 0, 0, 0);
        cam.depth = -2;
        // 1025 sets bits 0 and 10, so the camera renders layers 0 and 10, matching the layer
        // passed for the anchor.
        cam.cullingMask = 1025;
        cam.fieldOfView = cameraFieldOfView;
        cam.nearClipPlane = 0.1f;
        cam.farClipPlane = 10.0f;
        // A pooled texture that must be returned through ReleaseTemporary, which DestroyCamera
        // does.
        rtt = RenderTexture.GetTemporary(512, 512, 24);
        rtt.antiAliasing = 2;
        rtt.filterMode = FilterMode.Bilinear;
        rtt.wrapMode = TextureWrapMode.Clamp;
        cam.targetTexture = rtt;

    }

    private void DestroyCamera()
    {
        if (rtt != null)
        {
            // Fields are nulled after release, so a second call does nothing.
            RenderTexture.ReleaseTemporary(rtt);
            rtt = null;
        }
        if( spiritCamera != null )
        {
            UnityEngine.Object.Destroy(spiritCamera);
            spiritCamera = null;
        }
    }

    public void Update()
    {
        model.Update();
    }

    /// <summary>
    /// 关闭.
    /// </summary>
    public void Destroy()
    {
        DestroyCamera();
        model.Destroy();
        // model is null afterwards, so Update and BeginLoad must not be called again on this
        // instance.
        model = null;
        UnityEngine.Object.Destroy(this.parent.gameObject);
    }
}

[RequireComponent(typeof(UITexture))]
public class UISpiritTextureCtrl : MonoBehaviour
{
    public UITexture ui_Tx;

    public bool m_CanRotate;//是能旋转.

    private UISpirit targetSpirit;
    public UISpirit TargetSpirit
    {
        get
        {
            return targetSpirit;
        }

        set
        {
            targetSpirit = value;
            Init();
        }
    }

    private Camera m_Ca;
    private Quaternion m_BeginRotation = new Quaternion(0, 0, 0, 0);
    private float m_DragLimit = 0.5f;//拖动阈值
    private float m_Rotation;

    public void Init()
    {
        if (targetSpirit != null)
        {
            // spiritCamera is created in OnLoadComplete, so TargetSpirit must be set only after
            // the load callback has run.
            m_Ca = targetSpirit.spiritCamera.GetComponent<Camera>();
            m_BeginRotation = m_Ca.transform.localRotation;

            // Each assignment turns the model root back to its unrotated pose.
            targetSpirit.Root.localRotation = Quaternion.identity;
            ui_Tx.mainTexture = m_Ca.targetTexture;
        }
        else
        {
            m_Ca = null;
            m_BeginRotation = new Quaternion(0, 0, 0, 0);
            ui_Tx.mainTexture = null;
        }
        m_Rotation = 0;
    }

    private void OnDrag(Vector2 delta)
    {
        if (targetSpirit == null || !m_CanRotate )
            return;
        // A delta of (10, 3) turns the root −5 degrees about up. A mostly vertical drag leaves
        // m_Rotation at 0, so RePosition turns nothing.
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))//拖动方向
            {
                m_Rotation = delta.x * m_DragLimit;
            }
            RePosition();
    }

    private void RePosition()
    {
        targetSpirit.Root.Rotate(Vector3.up, -m_Rotation);
        // Cleared after use so each drag turns only by its own delta.
        m_Rotation = 0;
    }
}
