namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyStudy : GameMsgBase
    {
        public uint m_nBabyID;
        public byte m_nStudyType;

        public GameMsg_C2S_BabyStudy() : base(GameMsgType.MSG_C2S_BabyStudy)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutByte(m_nStudyType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_nStudyType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyStudy();
        }
    }
}
