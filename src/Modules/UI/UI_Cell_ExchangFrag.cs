/*
 * Shows one jigsaw-fragment cell in an exchange list. Reset binds a piece config and an IHandler,
 * fills the name and owned count from the related item, and loads the item's icon. Clicks on the
 * cell go back to that handler, which can read ConfigFrag, ItemCount and TextureIcon to act on the
 * choice.
 */
using System;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_ExchangFrag : UI_BaseWidget
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] UILabel m_labelCount;
        [SerializeField] UITexture m_textureIcon;
        [SerializeField] GameObject m_objSelectedFlag;

        /// <summary>
        /// Write-only; it just toggles the selection marker.
        /// </summary>
        public bool Selected { set { m_objSelectedFlag.SetActive(value); } }
        public Item_t_world_jigsaw_piece ConfigFrag => m_configFrag;
        /// <summary>
        /// Read from the player's items on each access, so it can differ from the count label set
        /// in Reset.
        /// </summary>
        public UInt32 ItemCount => CSingleton<ClientItem>.Singleton.GetItemAllCount(ConfigFrag.f_RelationItemID);

        public Texture2D TextureIcon { get { return m_asset == null ? null : m_asset.TexObject; } }

        private ImageAssetItem m_asset;
        private IHandler m_handler;
        private Item_t_world_jigsaw_piece m_configFrag;


        private void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        private void OnClickSelf(GameObject go)
        {
            // Reset must have run first, since the handler is only set there.
            m_handler.OnClick(this);
        }

        public void Reset(Item_t_world_jigsaw_piece config, IHandler handler)
        {
            m_configFrag = config;
            m_handler = handler;

            Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(config.f_RelationItemID);
            if (itemConfig == null)
            {
                // A missing item config stops Reset with an exception before any label changes.
                throw new ArgumentNullException("item config is null, id: " + config.f_RelationItemID);
            }

            UInt32 count = CSingleton<ClientItem>.Singleton.GetItemAllCount(config.f_RelationItemID);
            m_labelName.text = itemConfig.f_Name;
            // Shows, for example, "X3" when three are owned.
            m_labelCount.text = "X" + count;
            ResetIcon(itemConfig);
            Selected = false;
        }

        private void ResetIcon(Item_t_item itemConfig)
        {
            string spriteName = CSingleton<ClientItem>.Singleton.GetItemIconName(itemConfig);
            // Skips the reload when the texture already shown has the icon's name.
            if (m_textureIcon.mainTexture && m_textureIcon.mainTexture.name == spriteName)
            {
                return;
            }

            if (m_asset != null)
            {
                // Releases the previous icon asset before loading another.
                m_asset.Destroy();
                m_asset = null;
            }

            // A wait indicator covers the load and is turned off in the callback.
            UIMessageMgr.ShowMsgWait(true, "");
            GameHelper.LoadItemIcon(itemConfig, (Texture2D tex, ImageAssetItem asset) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                m_asset = asset;
                m_textureIcon.mainTexture = tex;
            });
        }

        public interface IHandler
        {
            void OnClick(UI_Cell_ExchangFrag self);
        }
    }
}
