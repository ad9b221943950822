/*
 * Shows one fishing quest target as a clickable cell. Init looks up the quest's item in the quest
 * and item configs, writes the item's coloured name and a progress/target label, and loads its
 * icon asynchronously into m_Icon. The cell owns the icon asset and releases it through ClearTx,
 * both before a reload and when the object is destroyed. A click anywhere on the cell's GameObject
 * is passed to the IHandler given to Init.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using System;
    using UnityEngine;
    using UnityGMClient.Network.NetLink;
    using UnityGMClient.Network.Utility;

    public class UI_Cell_FishingQuestTarget : UI_BaseWidget
    {
        [SerializeField]
        private UITexture m_Icon;
        [SerializeField]
        private UILabel m_LabName;
        [SerializeField]
        private UILabel m_Plan;
        private ClientItemData m_data;
        /// <summary>
        /// Receives the cell's clicks; it stays null until Init runs, and clicks before that are
        /// ignored.
        /// </summary>
        private UI_Cell_FishingQuestTarget.IHandler m_handler;
        private Common.ImageAssetItem m_imageAsset;
        private GameObject m_Obj;

        private void Awake()
        {
            UIEventListener.Get(this.cachedGameObject).onClick = new UIEventListener.VoidDelegate(this.OnSelfClick);
        }

        public void ClearTx()
        {
            if (this.m_imageAsset != null)
            {
                this.m_imageAsset.Destroy();
                this.m_imageAsset = null;
                this.m_Icon.mainTexture = null;
            }
        }

        public UI_Cell_FishingQuestTarget Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_FishingQuestTarget>(parent);
        }

        public void Init(UI_Cell_FishingQuestTarget.IHandler handler, ClientQuestData data)
        {
            this.m_handler = handler;
            // Expects both config lookups to find an entry; the quest's f_ItemID picks the item
            // whose name, colour and icon are shown.
            Item_t_quest config = Config_t_quest.Singleton.GetConfig(data.QuestID);
            uint f_ItemID = config.f_ItemID;
            Item_t_item item = Config_t_item.Singleton.GetConfig(f_ItemID);
            // Builds NGUI colour markup: a colour of "#ff8800" with name N becomes "[ff8800]N[-]",
            // where "[-]" ends the colour.
            object[] args = new object[] { item.f_NameColor.Replace("#", ""), item.f_Name };
            this.m_LabName.text = string.Format("[{0}]{1}[-]", args);
            // Releases the previous icon first, so re-initialising a reused cell does not keep the
            // old texture asset alive.
            this.ClearTx();
            if (this.m_imageAsset == null)
            {
                this.m_imageAsset = new Common.ImageAssetItem("ItemIcon/", item.f_IconName, true, false);
                // The texture is assigned in the load callback, so the icon stays blank until
                // loading completes.
                this.m_imageAsset.Load(delegate {
                    this.m_Icon.mainTexture = this.m_imageAsset.TexObject;
                });
            }
            object[] objArray2 = new object[] { data.Progress, config.f_Value };
            // For example, progress 3 against a config value of 10 shows "3/10".
            this.m_Plan.text = string.Format("{0}/{1}", objArray2);
        }

        private void OnDestroy()
        {
            this.ClearTx();
        }

        public void OnSelfClick(GameObject go)
        {
            if (this.m_handler != null)
            {
                this.m_handler.OnClickCell(this);
            }
        }

        public ClientItemData ItemData
        {
            get
            {
                return this.m_data;
            }
        }

        /// <summary>
        /// Caches base.gameObject on first use; Awake reads it to attach the click listener.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == this.m_Obj)
                {
                    this.m_Obj = base.gameObject;
                }
                return this.m_Obj;
            }
        }

        public interface IHandler
        {
            void OnClickCell(UI_Cell_FishingQuestTarget w);
        }
    }
}
