namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: whether the entry may be posted, and the posts made today; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleDiary_PublishRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nPublishCount;

        public GameMsg_S2C_CoupleDiary_PublishRes() : base(GameMsgType.MSG_S2C_CoupleDiary_PublishRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nPublishCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nPublishCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleDiary_PublishRes();
        }
    }
}
