using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One background in the bag preview's list: its icon and name, a lock while it is not had,
    /// and a frame while it is the chosen one. A click puts it behind the model.
    /// </summary>
    public class UI_Cell_Bag_Preview_Bg : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private GameObject m_Select;
        [SerializeField] private GameObject m_Lock;

        private ClientDressupData m_Data;
        private UI_Bag_PreviewWnd m_Wnd;
        private ImageAssetItem m_IconAsset;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickCell;
        }

        public void Show(ClientDressupData data, UI_Bag_PreviewWnd wnd, uint selectID)
        {
            gameObject.SetActive(true);
            m_Wnd = wnd;
            m_Select.SetActive(data.ItemID == selectID);
            m_Lock.SetActive(data.DataType != DataType.DefaultBg && !data.Have);
            if (m_Data == data)
                return;

            m_Data = data;
            ClearIcon();
            bool isDefault = data.DataType == DataType.DefaultBg;
            m_LabelName.text = isDefault ? Localization.Get("默认背景") : data.ItemConfig.f_Name;
            m_IconAsset = new ImageAssetItem("ItemIcon/", isDefault ? "item_personal_default_bg" : data.ItemConfig.f_IconName, true, false);
            m_IconAsset.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconAsset.TexObject;
            });
        }

        void OnClickCell(GameObject go)
        {
            if (m_Data == null)
                return;
            m_Wnd.RefreshSelect(m_Data.ItemID);
            m_Wnd.SetDressedUpBg(m_Data);
        }

        void OnDestroy()
        {
            ClearIcon();
        }

        void ClearIcon()
        {
            if (m_IconAsset != null)
            {
                m_IconAsset.Destroy();
                m_IconAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}
