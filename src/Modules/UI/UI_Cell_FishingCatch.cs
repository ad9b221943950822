/*
 * Shows one catchable fish in a fishing list, with a colored name, an icon and a tag marking it as
 * an activity catch. Init looks up the item and handbook configs by itemID and fills the cell only
 * when both exist; otherwise the label, icon and tag keep what they showed before. A click on the
 * cell goes to the IHandler given in Init, and the owner can read Data, a client item built from
 * the item config.
 */
using System;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_FishingCatch : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClickCell(UI_Cell_FishingCatch w);
        }

        #region SerializeField
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UISprite m_SpriteBg;
        [SerializeField]
        private UILabel m_LabName;
        [SerializeField]
        private UISprite m_SpriteTag;
        #endregion

        private IHandler m_handler;

        private ImageAssetItem m_imageAsset;

        private Item_t_fishing_handbook m_FishingHandBook;

        private Item_t_item m_ItemConfig;

        private bool isActivity;
        private GameObject m_Obj;

        /// <summary>
        /// Stays null until an Init call has found both configs.
        /// </summary>
        private ClientData.ClientItemData m_Data;
        public ClientData.ClientItemData Data
        {
            get { return m_Data; }
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                    m_Obj = gameObject;
                return m_Obj;
            }
        }

        void Awake()
        {        
            UIEventListener.Get(cachedGameObject).onClick = OnSelfClick;
        }

        void OnSelfClick(GameObject go)
        {
            if (m_handler != null)
                m_handler.OnClickCell(this);
        }

        public UI_Cell_FishingCatch Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_FishingCatch>(parent);
        }

        public void Init(IHandler handler, Item_t_fishing_catch fishingCatch, uint itemID)
        {
            m_FishingHandBook = Config_t_fishing_handbook.Singleton.GetConfig(itemID);
            m_ItemConfig = Config_t_item.Singleton.GetConfig(itemID);
            m_handler = handler;

            if (m_ItemConfig != null && m_FishingHandBook != null)
            {
                this.m_Data = ClientData.ClientItemData.CreateItem(m_ItemConfig.f_ItemID);
                // The '#' is stripped so the hex fits the label's bracketed color markup, and [-]
                // ends the color. For example, color "#FF0000" with name Carp gives
                // [FF0000]Carp[-].
                m_LabName.text = $"[{m_ItemConfig.f_NameColor.Replace("#", "")}]{m_ItemConfig.f_Name}[-]";
                // ClearTx nulls m_imageAsset, so the check below always loads a new icon for this
                // item.
                ClearTx();
                if (m_imageAsset == null)
                {
                    m_imageAsset = new ImageAssetItem("ItemIcon/", m_ItemConfig.f_IconName);
                    m_imageAsset.Load(() =>
                    {
                        m_TxIcon.mainTexture = m_imageAsset.TexObject;
                    });
                }

                // f_Extra_Catch_Activity is parsed into item IDs; the tag shows when itemID is
                // among them, and the loop stops at the first match.
                var activityArr = GameHelper.ParseUIntArray(fishingCatch.f_Extra_Catch_Activity);
                for (int i = 0; i < activityArr.Length; i++)
                {
                    if (itemID == activityArr[i])
                    {
                        isActivity = true;
                        break;
                    }
                }

                m_SpriteTag.cachedGameObject.SetActive(isActivity);
            }
        }

        private void ClearTx()
        {
            if(m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}
