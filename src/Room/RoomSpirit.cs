using System;
using Common;
using UnityEngine;

namespace Room
{
    /// <summary>
    /// 房间精灵: a spirit's model, by its table row or by a named resource, at an evolve level and
    /// a scale, hung under a parent.
    /// </summary>
    public class RoomSpirit
    {
        private Transform m_Parent;
        private ModelAssetItem m_Asset;
        private ushort m_Level;
        private int m_Scale;

        public uint SpiritID { get; private set; }
        public Item_t_spirit ConfigData { get; private set; }
        public GameObject SpiritObject { get; private set; }

        public RoomSpirit(uint spiritID, Transform parent, ushort level, int scale)
            : this(spiritID, parent, null, level, scale)
        {
        }

        public RoomSpirit(uint spiritID, Transform parent, string assetName, ushort level, int scale)
        {
            SpiritID = spiritID;
            ConfigData = Config_t_spirit.Singleton.GetConfigById(spiritID);
            m_Parent = parent;
            m_Level = level;
            m_Scale = scale;
            m_Asset = new ModelAssetItem(ModelAssetHelp.SubFolder_ModelSpirit, string.IsNullOrEmpty(assetName) ? ConfigData.f_SpiritResources : assetName);
        }

        public void BeginLoad(Action callback)
        {
            m_Asset.Load(() =>
            {
                SpiritObject = UnityEngine.Object.Instantiate(m_Asset.Prefab) as GameObject;
                SpiritObject.transform.parent = m_Parent;
                SpiritObject.transform.localPosition = Vector3.zero;
                SpiritObject.transform.localScale = Vector3.one * m_Scale;
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void Update()
        {
        }

        /// <summary>Shows or hides the name billboard hung on the spirit's model, if it has one.</summary>
        public void SetTopActive(bool active)
        {
            if (SpiritObject == null)
            {
                return;
            }
            Modules.UI.UI_Billboard_SpiritTopUI topUI = SpiritObject.GetComponentInChildren<Modules.UI.UI_Billboard_SpiritTopUI>(true);
            if (topUI != null)
            {
                topUI.SetTopUIShow(active);
            }
        }

        public void Destroy()
        {
            if (SpiritObject != null)
            {
                UnityEngine.Object.Destroy(SpiritObject);
                SpiritObject = null;
            }
            m_Asset.Destroy();
        }
    }
}
