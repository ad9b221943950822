// A stand-in for the game's server (see GameServer.cs): the marriage. A wedding room made in the
// marry lobby is told to the maker's lover, whose client offers to go there; its enter request is
// answered by the rooms part as any other. The wedding started there marries the couple.
using System.Collections.Generic;
using ClientData;
using UnityGMClient;

namespace GameServer
{
    public partial class GameServer
    {
        /// <summary>
        /// Whom a wedding room's brief names, as the lobby's cell shows them (left, then right):
        /// its maker and the maker's lover.
        /// </summary>
        private List<uint> WeddingCouple(Room room)
        {
            List<uint> couple = new List<uint> { room.HostID };
            if (RoleOf(room.HostID).LoverID != 0)
            {
                couple.Add(RoleOf(room.HostID).LoverID);
            }
            return couple;
        }

        /// <summary>Tells the maker's lover of a wedding room made, with its number and password.</summary>
        private void WeddingRoomMade(Role maker, Room room)
        {
            if (room.Type == CreateRoomType.MarryRoom && maker.LoverID != 0)
            {
                SendTo(maker.LoverID, new GameMsg_S2C_NotifyCreateWeddingRoom { m_nRoomID = room.RoomID, m_strRoomPwd = room.Password });
            }
        }

        /// <summary>
        /// The wedding room's host and the host's lover, both in it, are married from now on: the
        /// couple info with its marriage date goes to both (the protocol has no answer of its own).
        /// </summary>
        private void StartWedding(Session session, GameMsg_C2S_StartWedding request)
        {
            Role host = session.Role;
            Room room = host.Room;
            if (room != null && room.Type == CreateRoomType.MarryRoom && room.HostID == host.RoleID && room.Players.Contains(host.LoverID))
            {
                CCoupleInfo couple = m_Couples[host.RoleID];
                couple.m_nMarriageDate = (uint)ServerTime();
                PushCoupleInfo(couple);
            }
        }
    }
}
