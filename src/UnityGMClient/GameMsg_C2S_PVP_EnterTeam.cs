namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: joins the team of the player who invited; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_PVP_EnterTeam : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_PVP_EnterTeam() : base(GameMsgType.MSG_C2S_PVP_EnterTeam)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PVP_EnterTeam();
        }
    }
}
