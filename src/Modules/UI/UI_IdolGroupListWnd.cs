using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The idol groups' list that the entry window opens with the server's page of groups: a row
    /// (UI_IdolGroupItem) a group, whose detail button shows the group's members.
    /// </summary>
    public class UI_IdolGroupListWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UI_IdolGroupItem m_itemTemplate;

        private readonly List<UI_IdolGroupItem> m_items = new List<UI_IdolGroupItem>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_grouplist;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = go => Close();
            m_itemTemplate.gameObject.SetActive(false);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<ClientIdolGroupListInfo>.AddListener("msg_idolShowGroupMember", OnShowGroupMember);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<ClientIdolGroupListInfo>.RemoveListener("msg_idolShowGroupMember", OnShowGroupMember);
        }

        /// <summary>A row's detail button shows its group's members.</summary>
        private void OnShowGroupMember(ClientIdolGroupListInfo group)
        {
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_member, UIID, false, group);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            List<IdolGroupListInfo> list = (List<IdolGroupListInfo>)wndData.ExData;
            for (int i = 0; i < list.Count; i++)
            {
                if (i == m_items.Count)
                {
                    m_items.Add(NGUITools.AddChild(m_grid.gameObject, m_itemTemplate.gameObject).GetComponent<UI_IdolGroupItem>());
                }
                ClientIdolGroupListInfo group = new ClientIdolGroupListInfo();
                group.Init(list[i]);
                m_items[i].Init(group);
            }
            for (int i = list.Count; i < m_items.Count; i++)
            {
                m_items[i].Hide();
            }
            m_grid.Reposition();
        }
    }
}
