using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Yacht parties: the player's own party, the invitations received, the party rooms listed,
    /// the games played at the party. The windows hear of the replies through the messenger.
    /// </summary>
    public partial class ClientParty : CSingleton<ClientParty>, IClentDataProcesser
    {
        public const string str_CallBackUpdatePartyRoomList = "str_CallBackUpdatePartyRoomList";
        public const string str_CallBackSearchParty = "str_CallBackSearchParty";
        public const string str_CallBackMyInviteList = "str_CallBackMyInviteList";
        public const string str_CallBackQuickJoinParty = "str_CallBackQuickJoinParty";
        public const string str_CallBackJoinParty = "str_CallBackJoinParty";
        public const string str_NotifyPartyBulletSceen = "str_NotifyPartyBulletSceen";
        /// <summary>
        /// The fewest players in the room for a party game to start.
        /// </summary>
        public const int BeginPartyPlayerCount = 2;

        public PartyInfo myPartyInfo = new PartyInfo();
        public List<PartyInviteInfo> myPartyInviteList = new List<PartyInviteInfo>();
        /// <summary>
        /// The page of parties the server last listed.
        /// </summary>
        public List<PartyBriefInfo> m_PartyBriefInfoList = new List<PartyBriefInfo>();
        /// <summary>
        /// An invitation came since the list was last asked for.
        /// </summary>
        public bool isGetNewInvite;
        /// <summary>
        /// Party games played at the player's party.
        /// </summary>
        public uint GameTimes;
        /// <summary>
        /// The server time (seconds) the player last sat in the sky wheel.
        /// </summary>
        public int LastSkyWheelTime;

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        #region IClentDataProcesser
        public void RegisterMessage()
        {
            PartyProcesser party = ClientHandle.PartyHandle;
            party.getMyPartyInfoCallBack = OnPartyInfoRes;
            party.getJoinPartyResCallBack = OnJoinPartyRes;
            party.getSearchMyInviteCallBack = OnInviteListRes;
            party.getPartyRoomListResCallback = OnPartyListRes;
            party.getSearchPartyResCallBack = OnSearchPartyRes;
            party.getQuickEnterPartyResCallBack = OnQuickEnterRes;
            party.regNotifyInviteRole = OnNotifyInviteRole;
            party.partyInviteRoleRes = OnInviteRoleRes;
            ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyPartyBulletScreen>(GameMsgType.MSG_S2C_NotifyPartyBulletScreen, GameMsg_S2C_NotifyPartyBulletScreen.CreateMsg, OnNotifyBulletScreen);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Party_GameStartRes>(GameMsgType.MSG_S2C_Party_GameStartRes, GameMsg_S2C_Party_GameStartRes.CreateMsg, OnGameStartRes);
        }

        public void RemoveMessage()
        {
            PartyProcesser party = ClientHandle.PartyHandle;
            party.getMyPartyInfoCallBack = null;
            party.getJoinPartyResCallBack = null;
            party.getSearchMyInviteCallBack = null;
            party.getPartyRoomListResCallback = null;
            party.getSearchPartyResCallBack = null;
            party.getQuickEnterPartyResCallBack = null;
            party.regNotifyInviteRole = null;
            party.partyInviteRoleRes = null;
            ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyPartyBulletScreen>(GameMsgType.MSG_S2C_NotifyPartyBulletScreen, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Party_GameStartRes>(GameMsgType.MSG_S2C_Party_GameStartRes, null);
        }

        public void ClearData()
        {
            myPartyInfo = new PartyInfo();
            myPartyInviteList = new List<PartyInviteInfo>();
            m_PartyBriefInfoList = new List<PartyBriefInfo>();
            isGetNewInvite = false;
            GameTimes = 0;
            LastSkyWheelTime = 0;
        }

        public void Update()
        {
        }
        #endregion

        private void OnPartyInfoRes(GameMsg_S2C_Party_InfoRes msg)
        {
            myPartyInfo = msg.m_PartyInfo;
            GameTimes = msg.m_nGameTimes;
        }

        public void SendJoinParty(GameMsg_C2S_Party_Join msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnJoinPartyRes(GameMsg_S2C_Party_JoinRes msg)
        {
            Messenger<GameMsg_S2C_Party_JoinRes>.Broadcast(str_CallBackJoinParty, msg);
        }

        /// <summary>
        /// Asks for a page of parties; the answer is kept in m_PartyBriefInfoList and broadcast as
        /// str_CallBackUpdatePartyRoomList.
        /// </summary>
        public void SendGetPartyRoomList(ushort page)
        {
            GameMsg_C2S_Party_List msg = new GameMsg_C2S_Party_List();
            msg.m_nPage = page;
            ClientHandle.SendMsg(msg);
        }

        private void OnPartyListRes(GameMsg_S2C_Party_ListRes msg)
        {
            m_PartyBriefInfoList = msg.m_listParty;
            Messenger<GameMsg_S2C_Party_ListRes>.Broadcast(str_CallBackUpdatePartyRoomList, msg);
        }

        public void SendSearchParty(uint partyID)
        {
            GameMsg_C2S_Party_Search msg = new GameMsg_C2S_Party_Search();
            msg.m_nPartyID = partyID;
            ClientHandle.SendMsg(msg);
        }

        private void OnSearchPartyRes(GameMsg_S2C_Party_SearchRes msg)
        {
            Messenger<GameMsg_S2C_Party_SearchRes>.Broadcast(str_CallBackSearchParty, msg);
        }

        public void SendQuickJoinParty()
        {
            ClientHandle.SendMsg(new GameMsg_C2S_Party_QuickEnter());
        }

        private void OnQuickEnterRes(GameMsg_S2C_Party_QuickEnterRes msg)
        {
            Messenger<GameMsg_S2C_Party_QuickEnterRes>.Broadcast(str_CallBackQuickJoinParty, msg);
        }

        public void SendSearchMyInvite(GameMsg_C2S_Party_InviteList msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnInviteListRes(GameMsg_S2C_Party_InviteListRes msg)
        {
            myPartyInviteList = msg.m_listInvite;
            isGetNewInvite = false;
            Messenger<GameMsg_S2C_Party_InviteListRes>.Broadcast(str_CallBackMyInviteList, msg);
        }

        private void OnNotifyInviteRole(GameMsg_S2C_Party_NotifyInviteRole msg)
        {
            myPartyInviteList.RemoveAll(x => x.m_nPartyID == msg.m_Invite.m_nPartyID);
            myPartyInviteList.Add(msg.m_Invite);
            isGetNewInvite = true;
        }

        /// <summary>
        /// Invites these players to the player's party.
        /// </summary>
        public void SendMsgPartyInviteRole(List<uint> roleIDs)
        {
            GameMsg_C2S_Party_InviteRole msg = new GameMsg_C2S_Party_InviteRole();
            msg.m_listRoleID.AddRange(roleIDs);
            ClientHandle.SendMsg(msg);
        }

        private void OnInviteRoleRes(GameMsg_S2C_Party_InviteRoleRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
            }
        }

        /// <summary>
        /// Starts a party game, with the diamonds and gold the host puts up as its prize.
        /// </summary>
        public void SendMsgPartyGameStart(uint gem, uint gold)
        {
            GameMsg_C2S_Party_GameStart msg = new GameMsg_C2S_Party_GameStart();
            msg.m_nGem = gem;
            msg.m_nGold = gold;
            ClientHandle.SendMsg(msg);
        }

        private void OnGameStartRes(GameMsg_S2C_Party_GameStartRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
                return;
            }
            GameTimes = msg.m_nGameTimes;
        }

        private void OnNotifyBulletScreen(GameMsg_S2C_NotifyPartyBulletScreen msg)
        {
            Messenger<GameMsg_S2C_NotifyPartyBulletScreen>.Broadcast(str_NotifyPartyBulletSceen, msg);
        }
    }
}
