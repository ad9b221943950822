namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the couple diary's check-ins and intimacy, and the posts made today; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleDiary_SynInfo : GameMsgBase
    {
        public CoupleDiary m_diary = new CoupleDiary();
        public uint m_nPublishCount;

        public GameMsg_S2C_CoupleDiary_SynInfo() : base(GameMsgType.MSG_S2C_CoupleDiary_SynInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_diary.doEncode(DataOut);
            DataOut.PutUInt(m_nPublishCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_diary = new CoupleDiary();
            m_diary.doDecode(DataIn);
            m_nPublishCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleDiary_SynInfo();
        }
    }
}
