// A stand-in for the game's server (see GameServer.cs): the marriage. A wedding room made in the
// marry lobby is told to the maker's lover, whose client offers to go there; its enter request is
// answered by the rooms part as any other (README, "Where jobs end").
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
    }
}
