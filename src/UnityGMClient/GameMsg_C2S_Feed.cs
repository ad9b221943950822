namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Feed : GameMsgBase
    {
        public uint m_nOwnerID;
        public RewardItemElem m_feed = new RewardItemElem();

        public GameMsg_C2S_Feed() : base(GameMsgType.MSG_C2S_Feed)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nOwnerID);
            m_feed.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOwnerID = DataIn.GetUInt();
            m_feed = new RewardItemElem();
            m_feed.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Feed();
        }
    }
}
