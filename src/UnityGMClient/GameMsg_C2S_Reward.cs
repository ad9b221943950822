namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Reward : GameMsgBase
    {
        public long m_nFishID;

        public GameMsg_C2S_Reward() : base(GameMsgType.MSG_C2S_Reward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nFishID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFishID = DataIn.GetLong();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Reward();
        }
    }
}
