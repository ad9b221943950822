namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_EndFishing : GameMsgBase
    {
        public bool m_bGetFish;

        public GameMsg_C2S_EndFishing() : base(GameMsgType.MSG_C2S_EndFishing)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bGetFish);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bGetFish = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_EndFishing();
        }
    }
}
