namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the team as it now stands, after a member joins or leaves or its state changes; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_PVP_SyncTeamInfo : GameMsgBase
    {
        public PVPTeamInfo pvpTeamInfo = new PVPTeamInfo();

        public GameMsg_S2C_PVP_SyncTeamInfo() : base(GameMsgType.MSG_S2C_PVP_SyncTeamInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            pvpTeamInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            pvpTeamInfo = new PVPTeamInfo();
            pvpTeamInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PVP_SyncTeamInfo();
        }
    }
}
