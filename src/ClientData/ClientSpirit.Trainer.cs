using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The role's spirit trainer info as the server last pushed it, and the requests that leave a
    /// catching game and join a spirit battle room.
    /// </summary>
    public partial class ClientSpirit
    {
        /// <summary>The server's last trainer info; null until it has sent one.</summary>
        public GameMsg_S2C_UpdateSpriteRoleInfo SpiritTrainerInfo;

        public bool IsInitSpiritTrainerInfo
        {
            get { return SpiritTrainerInfo != null; }
        }

        public byte CurTrainerTeamId
        {
            get { return SpiritTrainerInfo == null ? (byte)0 : SpiritTrainerInfo.m_nTeamID; }
        }

        private void OnUpdateTrainerInfo(GameMsg_S2C_UpdateSpriteRoleInfo msg)
        {
            SpiritTrainerInfo = msg;
        }

        public void SendMsgEndCatching()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_EndCatching());
        }

        public void SendMsgPVPSpriteEnterTeam(uint roomID, byte teamID)
        {
            GameMsg_C2S_Sprite_PVPEnterTeam msg = new GameMsg_C2S_Sprite_PVPEnterTeam();
            msg.m_nRoomID = roomID;
            msg.m_nTeamID = teamID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }
    }
}
