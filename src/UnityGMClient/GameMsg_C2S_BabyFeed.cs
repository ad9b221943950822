namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyFeed : GameMsgBase
    {
        public uint m_nBabyID;
        public uint m_nItemID;
        public byte m_nCount;

        public GameMsg_C2S_BabyFeed() : base(GameMsgType.MSG_C2S_BabyFeed)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nItemID);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyFeed();
        }
    }
}
