using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// Invitations into the player's room: the players of a kind the player may invite (broadcast
    /// as "RefreshInviteePlayerList" when they come), and the invitation sent.
    /// </summary>
    public partial class ClientRoom
    {
        private List<PlayerInviteEnterRoom> m_InvitePlayers = new List<PlayerInviteEnterRoom>();
        private InvitePlayerType m_InvitePlayerType = InvitePlayerType.None;

        public void GetInvitePlayerListByType(InvitePlayerType type)
        {
            m_InvitePlayerType = type;
            Common.AppInterface.ClientHandle.SendMsgGetInviteeList((byte)type, (GameMsg_S2C_GetInviteeListRes r) =>
            {
                // An answer for a kind no longer asked for (or after the list was closed) is dropped.
                if ((InvitePlayerType)r.m_nType != m_InvitePlayerType)
                {
                    return;
                }
                m_InvitePlayers = r.m_listPlayer;
                Messenger<List<PlayerInviteEnterRoom>>.Broadcast("RefreshInviteePlayerList", m_InvitePlayers);
            });
        }

        public void CleanInvitePlayerData()
        {
            m_InvitePlayers = new List<PlayerInviteEnterRoom>();
            m_InvitePlayerType = InvitePlayerType.None;
        }

        public void SendMsgInvitePlayers(List<uint> roleIDs, InviteType type)
        {
            Common.AppInterface.ClientHandle.SendMsgInvitePlayer(roleIDs, (byte)type);
        }
    }
}
