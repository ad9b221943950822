using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The room's players as the dance and the room windows read them, and the action cards
    /// being played in the room, by the role that plays them.
    /// </summary>
    public partial class ClientRoomInfo
    {
        /// <summary>Set when the room's players go into the dance.</summary>
        public bool isEnterDance;

        private Dictionary<uint, RoomPlayerAniCardInfo> m_AnimCards = new Dictionary<uint, RoomPlayerAniCardInfo>();

        /// <summary>The players who dance: in a dance room, everyone in it.</summary>
        public List<RoomPlayerData> GetListDancer()
        {
            return new List<RoomPlayerData>(m_AllPlayer);
        }

        public void ResetAllDancersWaiteState()
        {
            for (int i = 0; i < m_AllPlayer.Count; i++)
            {
                m_AllPlayer[i].roleState = RoleRoomState.Wait;
            }
        }

        /// <summary>The opponent that a match brought into the room: the player who is not the own role.</summary>
        public RoomPlayerData GetMatchedPlayerData()
        {
            uint self = ClientPlayer.Singleton.RoleInfo.RoleID;
            return m_AllPlayer.Find(p => p.roleId != self);
        }

        /// <summary>The name of a player of the room; empty for one who is not in it.</summary>
        public string GetEnteredPlayerName(uint roleId)
        {
            RoomPlayerData player = GetPlayerById(roleId);
            return player != null ? player.roleName : "";
        }

        /// <summary>The card a role plays or has played on it; null when it has none.</summary>
        public RoomPlayerAniCardInfo GetAnimCardInfo(uint roleId)
        {
            RoomPlayerAniCardInfo info;
            if (m_AnimCards.TryGetValue(roleId, out info))
            {
                return info;
            }
            foreach (RoomPlayerAniCardInfo card in m_AnimCards.Values)
            {
                if (card.RecvID == roleId)
                {
                    return card;
                }
            }
            return null;
        }

        public bool IsUseAnimCard(uint roleId)
        {
            return GetAnimCardInfo(roleId) != null;
        }

        public bool GetPlayAnimCardID(uint roleId, out uint cardID)
        {
            RoomPlayerAniCardInfo info = GetAnimCardInfo(roleId);
            cardID = info != null ? info.CardID : 0;
            return info != null;
        }

        /// <summary>The role on whom this role plays its card; 0 when it plays none or plays alone.</summary>
        public uint GetUseAnimCardRecvID(uint roleId)
        {
            RoomPlayerAniCardInfo info;
            return m_AnimCards.TryGetValue(roleId, out info) ? info.RecvID : 0;
        }

        /// <summary>A role starts a card, which ends the one it played before.</summary>
        public void SetAnimCard(RoomPlayerAniCardInfo info)
        {
            m_AnimCards[info.SendID] = info;
        }

        /// <summary>The card that a role plays, or that is played on it, ends.</summary>
        public void RemoveAnimCard(uint roleId)
        {
            RoomPlayerAniCardInfo info = GetAnimCardInfo(roleId);
            if (info != null)
            {
                m_AnimCards.Remove(info.SendID);
            }
        }
    }
}
