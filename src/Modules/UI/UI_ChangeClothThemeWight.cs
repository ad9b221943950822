using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One outfit set in the quick change window: its name, a mark on the set worn now and, below
    /// the VIP level it opens at, a lock. A click on an open set puts it on and closes the window.
    /// </summary>
    public class UI_ChangeClothThemeWight : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private GameObject m_Current;
        [SerializeField] private GameObject m_Lock;
        [SerializeField] private UILabel m_LabelLock;

        private ClientClothGroupData m_Data;
        private bool m_IsOpen;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSet;
        }

        public void OnShow(ClientClothGroupData data)
        {
            m_Data = data;
            m_LabelName.text = string.IsNullOrEmpty(data.groupName)
                ? string.Format(Localization.Get("ClothGroup_DefaultName"), (data.groupID + 1).ToString())
                : data.groupName;
            m_Current.SetActive(data.groupID == CSingleton<ClientClothGroups>.Singleton.CurGroupID);
            m_IsOpen = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel >= data.openVipLevel;
            m_Lock.SetActive(!m_IsOpen);
            m_LabelLock.text = m_IsOpen ? "" : string.Format(Localization.Get("ClothGroup_VIPDeblocking"), data.openVipLevel);
            gameObject.SetActive(true);
        }

        /// <summary>Lets go of the shown set; OnShow fills the widget again.</summary>
        public void Destroy()
        {
            m_Data = null;
        }

        void OnClickSet(GameObject go)
        {
            if (m_Data == null || !m_IsOpen)
                return;
            if (m_Data.groupID != CSingleton<ClientClothGroups>.Singleton.CurGroupID)
            {
                CSingleton<ClientClothGroups>.Singleton.SelectClothGroup(m_Data.groupID);
            }
            UIManager.HideUIWnd(UIFlag.ui_change_clothes);
        }
    }
}
