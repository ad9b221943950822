using Common;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 界面模型: a model a window shows (an item, a piece of furniture), in a slot of the UI model
    /// root, drawn by its own camera into a texture; the window sets the camera up.
    /// </summary>
    public class UIModel
    {
        public uint number;
        public Camera uiPlayerCa;

        private Transform m_Slot;
        private ModelAssetItem m_Asset;
        private GameObject m_Model;
        private RenderTexture m_Texture;

        public UIModel(UIPlayerManager manager, string subFolder, string assetName, Quaternion rotation)
        {
            m_Slot = manager.NewSlot("UIModel_" + assetName, out number);
            m_Asset = new ModelAssetItem(subFolder, assetName);
            Rotation = rotation;
        }

        public Quaternion Rotation { get; private set; }

        public Transform ModelTrans
        {
            get { return m_Model == null ? null : m_Model.transform; }
        }

        public RenderTexture Texture
        {
            get { return m_Texture; }
        }

        public void BeginLoad(System.Action callback)
        {
            m_Asset.Load(() =>
            {
                m_Model = Object.Instantiate(m_Asset.Prefab) as GameObject;
                m_Model.transform.parent = m_Slot;
                m_Model.transform.localPosition = Vector3.zero;
                m_Model.transform.localRotation = Rotation;
                uiPlayerCa = UIPlayerManager.CreateCamera(m_Slot, "UIModelCamera", new Vector3(0f, 0f, -10f), Vector3.zero, 50f, out m_Texture);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>The window's camera: what it draws, in what order, how near and far, how wide, from where.</summary>
        public void SetCameraSetting(LayerMask layer, float depth, float near, float far, float fieldOfView, int width, int height, Vector3 pos, Vector3 rot, Color bgColor, CameraClearFlags flags)
        {
            uiPlayerCa.cullingMask = layer;
            uiPlayerCa.depth = depth;
            uiPlayerCa.nearClipPlane = near;
            uiPlayerCa.farClipPlane = far;
            uiPlayerCa.fieldOfView = fieldOfView;
            uiPlayerCa.backgroundColor = bgColor;
            uiPlayerCa.clearFlags = flags;
            uiPlayerCa.transform.localPosition = pos;
            uiPlayerCa.transform.localEulerAngles = rot;
            if (m_Texture != null)
            {
                RenderTexture.ReleaseTemporary(m_Texture);
            }
            m_Texture = RenderTexture.GetTemporary(width, height, 24);
            uiPlayerCa.targetTexture = m_Texture;
        }

        public void Destroy()
        {
            if (m_Texture != null)
            {
                RenderTexture.ReleaseTemporary(m_Texture);
                m_Texture = null;
            }
            if (m_Slot != null)
            {
                Object.Destroy(m_Slot.gameObject);
                m_Slot = null;
            }
            m_Asset.Destroy();
        }
    }
}
