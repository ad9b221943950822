namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the group's offering moved on (a new score, stage or god); its
    /// fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_God_SyncSacrificeInfo : GameMsgBase
    {
        public GodSacrificeInfo info = new GodSacrificeInfo();

        public GameMsg_S2C_God_SyncSacrificeInfo() : base(GameMsgType.MSG_S2C_God_SyncSacrificeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_SyncSacrificeInfo();
        }
    }
}
