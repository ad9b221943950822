using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// An idol group's members: the group's name and a row a member, whose click opens the
    /// member's info (that window shows this one again on its way back). The window it came from,
    /// which hides itself under this one, is shown again when it closes.
    /// </summary>
    public class UI_IdolMemberWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_btnBack;
        [SerializeField]
        private UILabel m_labelGroupName;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UILabel m_memberTemplate;

        private readonly List<UILabel> m_members = new List<UILabel>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_member;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnBack).onClick = go => Close();
            m_memberTemplate.gameObject.SetActive(false);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClientIdolGroupListInfo group = (ClientIdolGroupListInfo)wndData.ExData;
            m_labelGroupName.text = group.groupName;
            List<ClientIdolMemberInfo> list = group.GetMemberList();
            for (int i = 0; i < list.Count; i++)
            {
                if (i == m_members.Count)
                {
                    m_members.Add(NGUITools.AddChild(m_grid.gameObject, m_memberTemplate.gameObject).GetComponent<UILabel>());
                }
                uint roleId = list[i].roleId;
                m_members[i].gameObject.SetActive(true);
                m_members[i].text = list[i].name;
                UIEventListener.Get(m_members[i].gameObject).onClick = go =>
                {
                    CachedGameObject.SetActive(false);
                    UI_OtherPlayerInfoNewWnd.Create(UIFlag.ui_idol_member, roleId);
                };
            }
            for (int i = list.Count; i < m_members.Count; i++)
            {
                m_members[i].gameObject.SetActive(false);
            }
            m_grid.Reposition();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (UIManager.GetUIWnd(PreUIID) != null)
            {
                UIManager.GetUIWnd(PreUIID).CachedGameObject.SetActive(true);
            }
        }
    }
}
