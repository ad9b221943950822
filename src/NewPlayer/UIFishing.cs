using Common;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 界面鱼: a fish a window shows, in a slot of the UI model root, drawn by its own camera.
    /// </summary>
    public class UIFishing
    {
        public const string SubFolder_Fish = "Fish/";

        public uint number;
        public uint FishID;
        public GameObject fishingCamer;

        private Transform m_Slot;
        private ModelAssetItem m_Asset;
        private GameObject m_Model;
        private RenderTexture m_Texture;

        public UIFishing(UIPlayerManager manager, string fishName, uint fishID)
        {
            FishID = fishID;
            m_Slot = manager.NewSlot("UIFishing_" + fishName, out number);
            m_Asset = new ModelAssetItem(SubFolder_Fish, fishName);
        }

        public Transform FishingModelTrans
        {
            get { return m_Model == null ? null : m_Model.transform; }
        }

        public void BeginLoad(System.Action callback)
        {
            m_Asset.Load(() =>
            {
                m_Model = Object.Instantiate(m_Asset.Prefab) as GameObject;
                m_Model.transform.parent = m_Slot;
                m_Model.transform.localPosition = Vector3.zero;
                CreateRoleCamera();
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>The camera before the fish, side on.</summary>
        public void CreateRoleCamera()
        {
            if (fishingCamer != null)
            {
                return;
            }
            fishingCamer = UIPlayerManager.CreateCamera(m_Slot, "UIFishingCamera", new Vector3(0f, 0f, 3f), Vector3.zero, 30f, out m_Texture).gameObject;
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
