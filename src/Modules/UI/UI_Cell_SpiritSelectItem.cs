/*
 * Shows one selected experience item in the advance window's selection strip, with its icon and
 * use count. OnShow binds the item and loads its icon; OnHide unselects the item, releases the
 * icon and hides the slot.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SpiritSelectItem : MonoBehaviour
    {

        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UILabel lblCount;
        [SerializeField]
        private GameObject btnDelete;

        #region cache
        /// <summary>
        /// Transform and GameObject are looked up once and cached on first access.
        /// </summary>
        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }
        private Transform m_Trans;
        public Transform cachedTransform
        {
            get
            {
                if (m_Trans == null)
                {
                    m_Trans = this.transform;
                }
                return m_Trans;
            }
        }
        #endregion
        public SpiritExpItem itemData;
        ImageAssetItem iconElem;

        UI_SpiritAdvance logicWnd;

        /// <summary>
        /// Tracks whether the slot currently holds an item, set in OnShow and cleared in OnHide.
        /// </summary>
        public bool isShow;
        void Start()
        {

        }

        public void OnShow(SpiritExpItem item, UI_SpiritAdvance wnd)
        {
            logicWnd = wnd;
            itemData = item;            
            // Releases the previous icon before loading a new one so that reused slots do not keep
            // old textures.
            ClearTxIcon();
            iconElem = new ImageAssetItem("ItemIcon/", itemData.itemData.GetTxIconName(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex), true, false);
            iconElem.Load(() =>
            {
                txIcon.mainTexture = iconElem.TexObject;
            });
            isShow = true;
            cachedGameObject.SetActive(true);
        }

        public void OnHide()
        {
            if (itemData != null)
            {
                // Unselects the item before dropping it, so the item's selection state matches the
                // visible slots.
                itemData.UnSelected();
                itemData = null;
            }
            logicWnd = null;
            ClearTxIcon();
            isShow = false;
            cachedGameObject.SetActive(false);
        }

        void ClearTxIcon()
        {
            if (iconElem != null)
            {
                iconElem.Destroy();
                iconElem = null;
                txIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Reads itemData, so it should only be called between OnShow and OnHide.
        /// </summary>
        public void UpdateCell()
        {
            lblCount.text = itemData.useCount.ToString();
        }
    }
}
