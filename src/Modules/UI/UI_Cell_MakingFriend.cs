using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// A player of the making-friend tab: icon, VIP level, name and level, with an add button and
    /// the icon opening their profile.
    /// </summary>
    public class UI_Cell_MakingFriend : MonoBehaviour
    {
        [SerializeField] private UITexture m_TexIcon;
        [SerializeField] private UILabel m_LblVipLv;
        [SerializeField] private UILabel m_LblRoleName;
        [SerializeField] private GameObject m_BtnAdd;
        [SerializeField] private GameObject m_BtnIcon;

        private BasePlayerInfo m_Info;
        private UI_Society_MakingFriend m_Panel;
        private ImageAssetItem m_IconElem;

        void Awake()
        {
            UIEventListener.Get(m_BtnAdd).onClick = go => m_Panel.ApplyFriend(m_Info);
            UIEventListener.Get(m_BtnIcon).onClick = go => m_Panel.ShowRoleInfo(m_Info.m_nRoleID);
        }

        public void Show(BasePlayerInfo info, UI_Society_MakingFriend panel)
        {
            m_Info = info;
            m_Panel = panel;
            m_LblVipLv.gameObject.SetActive(!info.m_bHideVIP);
            m_LblVipLv.text = string.Format(Localization.Get("All_VipLevel"), info.m_nVipLev.ToString());
            m_LblRoleName.text = string.Format("{0}    {1}", info.m_strName, string.Format(Localization.Get("All_PlayerLevel"), info.m_nLev.ToString()));
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("RoleIcon/", CommonFunc.GetDefaultRoleIconName(info.m_nRoleID, (Sex_Type)info.m_nSex), false);
            m_IconElem.Load(() =>
            {
                m_TexIcon.mainTexture = m_IconElem.TexObject;
            });
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            ClearTxIcon();
            gameObject.SetActive(false);
        }

        private void ClearTxIcon()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TexIcon.mainTexture = null;
            }
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }
    }
}
