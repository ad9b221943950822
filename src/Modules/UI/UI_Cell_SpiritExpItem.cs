/*
 * Shows one experience-potion cell in the spirit advance window. OnShow binds a SpiritExpItem and
 * loads its icon according to the local player's sex. It tints the listed widgets white when any
 * potions are owned and black when none are, and shows the owned count and the name. OnHide clears
 * the binding and the icon. UpdateCell later rewrites the count as owned minus used, so the label
 * follows changes to useCount without another OnShow call.
 */
using UnityEngine;
using ClientData;
using UnityEngine.UI;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 经验药剂使用界面,格子元素
    /// </summary>
    public class UI_Cell_SpiritExpItem : MonoBehaviour
    {
        private GameObject m_Obj;
        private Transform m_Trans;
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UILabel lblCount;
        [SerializeField]
        private UILabel lblName;
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) { m_Obj = gameObject; }
                return m_Obj;
            }
        }
        public Transform cachedTransform
        {
            get
            {
                if (null == m_Trans) { m_Trans = transform; }
                return m_Trans;
            }
        }

        [SerializeField]
        private UIWidget[] widgets;

        /// <summary>
        /// Public for the window to read; it is null after OnHide.
        /// </summary>
        public SpiritExpItem itemData;

        private ImageAssetItem iconElem;
        private UI_SpiritAdvance logicWnd;

        void Awake()
        {
        }

        public void OnShow(SpiritExpItem item, UI_SpiritAdvance wnd)
        {
            logicWnd = wnd;
            itemData = item;
            ClearTxIcon();
            // The icon name depends on the local player's sex, so one item can show a different
            // icon for each sex.
            iconElem = new ImageAssetItem("ItemIcon/", itemData.itemData.GetTxIconName(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex));
            iconElem.Load(() => 
            {
                txIcon.mainTexture = iconElem.TexObject;
            });
            // An ownCount of 0 gives black widgets and a hidden count label; an ownCount of 3
            // gives white widgets and the label "3".
            SetWidgetsState(item.ownCount > 0);
            lblCount.cachedGameObject.SetActive(item.ownCount > 0);
            lblCount.text = item.ownCount.ToString();
            lblName.text = item.itemData.ConfigData.f_Name;
            cachedGameObject.SetActive(true);
        }

        private void SetWidgetsState(bool isShow)
        {
            for (int i = 0; i < widgets.Length; i++)
            {
                // White keeps each widget's own colours, and black darkens it.
                widgets[i].color = isShow ? Color.white : Color.black;
            }
        }

        public void OnHide()
        {
            itemData = null;
            logicWnd = null;
            ClearTxIcon();
            cachedGameObject.SetActive(false);
        }

        void ClearTxIcon()
        {
            if (null != iconElem)
            {
                iconElem.Destroy();
                iconElem = null;
                txIcon.mainTexture = null;
            }
        }

        void OnClickAdd()
        {
        }

        public void UpdateCell()
        {
            // With 5 owned and 2 used this shows "3"; it needs itemData bound, so it cannot run
            // after OnHide.
            lblCount.text = (itemData.ownCount - itemData.useCount).ToString();
        }
    }
}
