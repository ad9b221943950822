/*
 * Lists players who can be invited to dance-ball and sends each invite for either the lobby or a
 * team. Create passes a bool as the window's extra data, and OnShowWndEx stores it in
 * isLobbyInvite, which later decides which invite message goes out. The friend tab fills
 * m_listFriends from the local friend list. The idle tab asks the server instead and refills the
 * list when OnTeamInviteListRes arrives. Pooled wrap-content cells read m_listFriends by data
 * index, and an empty list shows a placeholder picture and text instead.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_DanceBall_InviteWnd : UI_Invite_Base
    {
        [SerializeField] private UITextureEx texEmptyFriend;
        [SerializeField] private UILabel lblEmptyFriend;

        private bool isLobbyInvite;
        /// <summary>
        /// Pooled cells, filled once by InitItemPrefab and looked up by wrapIndex in
        /// OnInitializeItem.
        /// </summary>
        private List<UI_Cell_DanceBall_Invite> m_ListCellInvites = new List<UI_Cell_DanceBall_Invite>();

        public static void Create(bool isLobby)
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_invite, UIFlag.none, false, isLobby);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_ball_invite;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        #region 初始化
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_DanceParty_TeamInviteListRes>.AddListener("str_CallDancePartyTeamInviteListRes", OnTeamInviteListRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_DanceParty_TeamInviteListRes>.RemoveListener("str_CallDancePartyTeamInviteListRes", OnTeamInviteListRes);
        }

        protected override void OnShowWndEx(UIWndData wndData)
        {
            // ExData must hold a boxed bool, as Create passes it; unboxing any other value throws.
            isLobbyInvite = (bool)wndData.ExData;
            texEmptyFriend.SetMainTexture("DanceBall/", "dance_ball_friend", true);
            GetFriendList();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        /// <summary>
        /// 获取好友列表
        /// </summary>
        protected override void GetFriendList()
        {
            base.GetFriendList();
            // FindAll builds a new list holding only online friends, so the later Clear in
            // OnTeamInviteListRes empties this list and not the client's friend list.
            m_listFriends = CSingleton<ClientFriend>.Singleton.ListFriend.FindAll(s => s.IsOnline);
            RefreshFriendList(inviteType);
        }

        protected override void GetIdolList()
        {
            base.GetIdolList();
            // Only sends the request; the idle players come back through OnTeamInviteListRes,
            // which RegisterMessage hooks up.
            CSingleton<ClientDanceBall>.Singleton.SendMsgTeamInviteList(EDancePartyType.EDancePartyType_Idle);
        }

        #endregion

        #region 交互

        public override void OnInviteSend(uint roleId)
        {
            base.OnInviteSend(roleId);
            // Tab 0 maps to InviteType 1 and any other tab to 2; for example, tab 1 gives 2.
            InviteType inviteType = (InviteType)(m_CurTag == 0 ? 1 : 2);
            List<uint> tempRoleID = new List<uint>();
            tempRoleID.Add(roleId);
            SendMsgInvitePlayers(tempRoleID, inviteType);
        }

        protected override void SendMsgInvitePlayers(List<uint> chooseID, InviteType inviteType)
        {
            // Which message is sent depends on isLobbyInvite, which was set when the window was
            // shown.
            if (isLobbyInvite)
            {
                CSingleton<ClientDanceBall>.Singleton.SendMsgLobbyInvite(chooseID);
                return;
            }
            CSingleton<ClientDanceBall>.Singleton.SendMsgTeamInvite(chooseID);
        }

        #endregion

        #region 刷新 

        private void OnTeamInviteListRes(GameMsg_S2C_DanceParty_TeamInviteListRes msg)
        {
            // The reply replaces the list contents in place, and its m_nType then picks the
            // empty-list text.
            m_listFriends.Clear();
            for (int i = 0, size = msg.m_listPlayers.Count; i < size; i++)
            {
                m_listFriends.Add(new FriendInfo(msg.m_listPlayers[i]));
            }
            RefreshFriendList((EDancePartyType)msg.m_nType);
        }

        private void RefreshFriendList(EDancePartyType eType)
        {
            ResetData(true);
            // The placeholder appears only when there is no one to list, and the label is set only
            // then: friend text for the friend type, idle-player text for any other type.
            texEmptyFriend.gameObject.SetActive(m_listFriends.Count == 0);
            if (m_listFriends.Count == 0)
            {
                lblEmptyFriend.text = eType == EDancePartyType.EDancePartyType_Friend ? Localization.Get("当前没有好友玩家在线") : Localization.Get("当前没有空闲玩家在线");
            }
        }

        protected override void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is the data index for the cell at wrapIndex; with 3 players, a minIndex of
            // 3 or more hides the cell instead of reading past the list.
            if (minIndex >= m_listFriends.Count)
            {
                m_ListCellInvites[wrapIndex].HideItem();
                return;
            }

            m_ListCellInvites[wrapIndex].InitData(m_listFriends[minIndex], this, inviteType);
        }

        protected override void InitItemPrefab()
        {
            // The WasInitPrefab guard keeps the cells from being added to m_ListCellInvites a
            // second time on later shows.
            if (!m_ContentHelper.WasInitPrefab)
            {
                List<GameObject> list = m_ContentHelper.PrepareCell(m_CellPrefab);
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    m_ListCellInvites.Add(list[i].GetComponent<UI_Cell_DanceBall_Invite>());
                }
            }
        }

        protected override void RefreshItemTimeCountDown()
        {
            // Runs over every pooled cell, hidden ones included, and updates the cooldown before
            // the displayed state.
            for (int i = 0, length = m_ListCellInvites.Count; i < length; i++)
            {
                m_ListCellInvites[i].CheckColdDown();
                m_ListCellInvites[i].RefreshState();
            }
        }

        #endregion
    }
}
