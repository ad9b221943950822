using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Who holds the party: the host of the party's room.
    /// </summary>
    public partial class ClientParty
    {
        /// <summary>Whether the player is in a party and hosts its room.</summary>
        public bool IsPartyOwner
        {
            get
            {
                RoomPlayerData me = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo;
                return myPartyInfo.m_nPartyID != 0 && me != null && me.isHost;
            }
        }
    }
}
