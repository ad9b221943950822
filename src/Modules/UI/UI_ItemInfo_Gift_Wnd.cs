using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The item info of a gift pack (an item of first type 1, second type 1): its icon, name and
    /// description; the close button hides it.
    /// </summary>
    public class UI_ItemInfo_Gift_Wnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelDesc;

        private ImageAssetItem m_IconElem;

        public static void Create(ClientItemData itemData)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_item_info_gift, UIFlag.none, false, itemData);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_item_info_gift;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClientItemData item = wndData != null ? wndData.ExData as ClientItemData : null;
            if (item == null || item.ConfigData == null)
            {
                return;
            }
            m_LabelName.text = item.ConfigData.f_Name;
            m_LabelDesc.text = item.ConfigData.f_Description;
            ClearIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(item.ConfigData));
            ImageAssetItem icon = m_IconElem;
            m_IconElem.Load(() => m_TxIcon.mainTexture = icon.TexObject);
        }

        public override void OnHideWnd()
        {
            ClearIcon();
            base.OnHideWnd();
        }

        private void ClearIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}
