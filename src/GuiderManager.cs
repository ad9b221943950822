using Common;
using UnityEngine;

/// <summary>
/// The guide character (Dabai) that role creation and the novice guide show: one model, filmed
/// by its own camera into a texture that the windows put on a UITexture. Instance makes it on
/// first use; Dispose puts it away, and the next Instance makes it again. With Style.OnlyDabai
/// the camera clears to transparent, so that only Dabai shows over the window.
/// </summary>
public class GuiderManager
{
    public enum Style
    {
        None,
        OnlyDabai,
    }

    private const int TextureSize = 512;
    private static GuiderManager s_Instance;

    private GameObject m_Root;
    private Camera m_Camera;
    private GameObject m_Light;
    private RenderTexture m_Texture;
    private ModelAssetItem m_ModelAsset;
    private GameObject m_Model;
    private Style m_Style;
    private GuiderData.ActionType m_Action = GuiderData.ActionType.Idle;

    public static GuiderManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GuiderManager();
            }
            return s_Instance;
        }
    }

    /// <summary>The texture Dabai is shown in.</summary>
    public Texture Texture
    {
        get { return m_Texture; }
    }

    /// <summary>Dabai has loaded and is not put away.</summary>
    public bool IsValid
    {
        get { return m_Root != null && m_Model != null; }
    }

    public Style CurrentStyle
    {
        get { return m_Style; }
    }

    private GuiderManager()
    {
        m_Root = new GameObject("GuiderManager");
        Object.DontDestroyOnLoad(m_Root);
        // Far from the stages, so that its camera films Dabai alone.
        m_Root.transform.position = new Vector3(0f, -1000f, 0f);

        m_Texture = new RenderTexture(TextureSize, TextureSize, 24);
        GameObject cameraGo = new GameObject("Camera");
        cameraGo.transform.SetParent(m_Root.transform, false);
        cameraGo.transform.localPosition = new Vector3(0f, 1f, -4f);
        m_Camera = cameraGo.AddComponent<Camera>();
        m_Camera.targetTexture = m_Texture;
        m_Camera.clearFlags = CameraClearFlags.SolidColor;

        m_Light = new GameObject("Light");
        m_Light.transform.SetParent(m_Root.transform, false);
        m_Light.SetActive(false);

        SetStyle(Style.None);

        m_ModelAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Stage, "Dabai_Guide");
        m_ModelAsset.Load(OnModelLoaded);
    }

    private void OnModelLoaded()
    {
        if (m_Root == null)
        {
            return;
        }
        m_Model = Object.Instantiate(m_ModelAsset.Prefab, m_Root.transform) as GameObject;
        m_Model.transform.localPosition = Vector3.zero;
        PlayDabaiAction(m_Action);
    }

    public void SetStyle(Style style)
    {
        m_Style = style;
        m_Camera.backgroundColor = style == Style.OnlyDabai ? Color.clear : Color.white;
    }

    /// <summary>Lights Dabai up, when it is there.</summary>
    public void TryOpenLight()
    {
        if (m_Light != null)
        {
            m_Light.SetActive(true);
        }
    }

    public void PlayDabaiAction(GuiderData.ActionType action)
    {
        m_Action = action;
        if (m_Model == null)
        {
            return;
        }
        Animator animator = m_Model.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play(GuiderData.AnimationName(action));
        }
    }

    public void Dispose()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
        if (m_ModelAsset != null)
        {
            m_ModelAsset.Destroy();
            m_ModelAsset = null;
        }
        if (m_Root != null)
        {
            Object.Destroy(m_Root);
            m_Root = null;
        }
        if (m_Texture != null)
        {
            m_Texture.Release();
            m_Texture = null;
        }
        m_Model = null;
    }
}
