namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyHandbookRewardRes : GameMsgBase
    {
        public uint code;

        public GameMsg_S2C_BabyHandbookRewardRes() : base(GameMsgType.MSG_S2C_BabyHandbookRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(code);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            code = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyHandbookRewardRes();
        }
    }
}
