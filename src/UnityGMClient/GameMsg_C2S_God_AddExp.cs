namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_God_AddExp : GameMsgBase
    {
        public uint itemId;
        public byte itemCount;

        public GameMsg_C2S_God_AddExp() : base(GameMsgType.MSG_C2S_God_AddExp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(itemId);
            DataOut.PutByte(itemCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            itemId = DataIn.GetUInt();
            itemCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_God_AddExp();
        }
    }
}
