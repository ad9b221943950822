namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleSeparateRequest : GameMsgBase
    {
        public uint m_nCoupleID;

        public GameMsg_C2S_CoupleSeparateRequest() : base(GameMsgType.MSG_C2S_CoupleSeparateRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCoupleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCoupleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CoupleSeparateRequest();
        }
    }
}
