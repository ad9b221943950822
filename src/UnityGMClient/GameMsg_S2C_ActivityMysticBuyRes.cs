namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ActivityMysticBuyRes : GameMsgBase
    {
        public uint code;
        public byte id;

        public GameMsg_S2C_ActivityMysticBuyRes() : base(GameMsgType.MSG_S2C_ActivityMysticBuyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(code);
            DataOut.PutByte(id);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            code = DataIn.GetUInt();
            id = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivityMysticBuyRes();
        }
    }
}
