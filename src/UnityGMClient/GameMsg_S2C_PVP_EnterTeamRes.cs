namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_PVP_EnterTeamRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public PVPTeamInfo pvpTeamInfo = new PVPTeamInfo();

        public GameMsg_S2C_PVP_EnterTeamRes() : base(GameMsgType.MSG_S2C_PVP_EnterTeamRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            pvpTeamInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            pvpTeamInfo = new PVPTeamInfo();
            pvpTeamInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PVP_EnterTeamRes();
        }
    }
}
