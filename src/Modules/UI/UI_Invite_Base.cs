using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The base of an invite window: two tabs (0: friends, 1: idle players), a wrapped list of
    /// players in m_listFriends, and a cooldown on each player once invited. The window that
    /// derives fills the list (GetFriendList, GetIdolList), builds its cells (InitItemPrefab,
    /// OnInitializeItem) and sends the invite (SendMsgInvitePlayers).
    /// </summary>
    public abstract class UI_Invite_Base : UIWndBase
    {
        [SerializeField] protected GameObject m_BtnClose;
        [SerializeField] protected UICheckBox[] m_Tabs;
        [SerializeField] protected UIWrapContentHelper m_ContentHelper;
        [SerializeField] protected GameObject m_CellPrefab;

        /// <summary>Seconds after an invite before the same player may be invited again.</summary>
        public const int InviteColdDown = 15;

        protected List<FriendInfo> m_listFriends = new List<FriendInfo>();
        protected int m_CurTag;
        protected EDancePartyType inviteType = EDancePartyType.EDancePartyType_Friend;

        /// <summary>
        /// The time of the last invite to each player; static so that the cooldown outlives the
        /// window.
        /// </summary>
        private static Dictionary<uint, float> s_InvitedTime = new Dictionary<uint, float>();
        private float m_TickTime;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            m_ContentHelper.onInitItem = OnInitializeItem;
            if (m_Tabs != null)
            {
                for (int i = 0; i < m_Tabs.Length; i++)
                {
                    m_Tabs[i].onChange = OnTabChange;
                }
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_CurTag = 0;
            inviteType = EDancePartyType.EDancePartyType_Friend;
            if (m_Tabs != null && m_Tabs.Length > 0)
            {
                m_Tabs[0].value = true;
            }
            OnShowWndEx(wndData);
        }

        /// <summary>The window's own part of the show, on the friends' tab.</summary>
        protected abstract void OnShowWndEx(UIWndData wndData);

        private void OnTabChange(UICheckBox checkBox)
        {
            if (!checkBox.value || checkBox.mIndex == m_CurTag)
            {
                return;
            }
            m_CurTag = checkBox.mIndex;
            if (m_CurTag == 0)
            {
                GetFriendList();
            }
            else
            {
                GetIdolList();
            }
        }

        protected virtual void GetFriendList()
        {
            inviteType = EDancePartyType.EDancePartyType_Friend;
        }

        protected virtual void GetIdolList()
        {
            inviteType = EDancePartyType.EDancePartyType_Idle;
        }

        /// <summary>A cell's invite button: the player's cooldown starts now.</summary>
        public virtual void OnInviteSend(uint roleId)
        {
            s_InvitedTime[roleId] = Time.time;
        }

        protected abstract void SendMsgInvitePlayers(List<uint> chooseID, InviteType inviteType);

        /// <summary>Seconds left before the player may be invited again (0 or less: may be).</summary>
        public float GetInviteColdDown(uint roleId)
        {
            float time;
            if (!s_InvitedTime.TryGetValue(roleId, out time))
            {
                return 0f;
            }
            return time + InviteColdDown - Time.time;
        }

        /// <summary>Shows m_listFriends from its start (isResetPanel) or where the list stands.</summary>
        protected void ResetData(bool isResetPanel)
        {
            InitItemPrefab();
            m_ContentHelper.SetItemRange(m_listFriends.Count);
            if (isResetPanel)
            {
                m_ContentHelper.ResetPanelAndClildPos();
            }
            else
            {
                m_ContentHelper.ResetChildPositions();
            }
        }

        protected abstract void InitItemPrefab();

        protected abstract void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex);

        /// <summary>Once a second while the window shows, the cells count their cooldowns down.</summary>
        protected abstract void RefreshItemTimeCountDown();

        private void Update()
        {
            if (!IsShowing)
            {
                return;
            }
            m_TickTime += Time.deltaTime;
            if (m_TickTime >= 1f)
            {
                m_TickTime = 0f;
                RefreshItemTimeCountDown();
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
