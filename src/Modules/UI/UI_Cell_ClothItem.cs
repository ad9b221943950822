/*
 * Shows one item's icon inside the outfit-group strips. Either OnShow overload looks up the item
 * config and loads its icon asynchronously, first releasing any icon the cell already held. OnHide
 * releases the icon so the window can pool and reuse the cell.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_ClothItem : MonoBehaviour
    {
        private Transform m_Trans;
        private GameObject m_Obj;

        [SerializeField]
        private UITexture tx_Icon;
        [SerializeField]
        private UISprite sp_ItemBG;

        private ImageAssetItem iconElem;

        /// <summary>
        /// Caches the cell's GameObject on first access and returns that cached reference
        /// afterwards.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        /// <summary>
        /// 自身的位置信息
        /// </summary>
        public Transform cachedTransform
        {
            get
            {
                if (this.m_Trans == null)
                {
                    this.m_Trans = this.transform;
                }
                return this.m_Trans;
            }
        }

        /// <summary>
        /// Forwards to the ID overload, so both paths load icons the same way.
        /// </summary>
        public void OnShow(ClientData.ClientItemData item)
        {
            OnShow(item.ItemID);
        }

        /// <summary>
        /// Clearing before loading means a reused cell drops its old asset; the texture is assigned
        /// only when the load callback runs.
        /// </summary>
        public void OnShow(uint itemID)
        {
            Item_t_item itemInfo = Config_t_item.Singleton.GetConfig(itemID);
            ClearTxIcon();
            iconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientData.ClientItem>.Singleton.GetItemIconName(itemInfo), true, false);
            iconElem.Load(delegate
            {
                tx_Icon.mainTexture = iconElem.TexObject;
            });
        }

        public void OnHide()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// Acts only when an asset is held, destroying it and clearing the texture so no stale
        /// image stays on the widget.
        /// </summary>
        private void ClearTxIcon()
        {
            if (iconElem != null)
            {
                iconElem.Destroy();
                iconElem = null;
                tx_Icon.mainTexture = null;
            }
        }
    }
}
