namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SynActivityMystic : GameMsgBase
    {
        public bool isOpen;

        public GameMsg_S2C_SynActivityMystic() : base(GameMsgType.MSG_S2C_SynActivityMystic)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(isOpen);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            isOpen = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynActivityMystic();
        }
    }
}
