namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2P_PVP_GameLogin : GameMsgBase
    {
        public uint m_nTeamID;
        public uint m_nRoleID;

        public GameMsg_C2P_PVP_GameLogin() : base(GameMsgType.MSG_C2P_PVP_GameLogin)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTeamID);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTeamID = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2P_PVP_GameLogin();
        }
    }
}
