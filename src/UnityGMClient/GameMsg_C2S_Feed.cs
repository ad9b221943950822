namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Feed : GameMsgBase
    {
        public uint m_nOwnerID;
        public RewardItemElem m_feed = new RewardItemElem();
        /// <summary>
        /// The fish fed at once, one food each; empty when the food is dropped for the fish to eat.
        /// </summary>
        public List<long> m_listFishID = new List<long>();

        public GameMsg_C2S_Feed() : base(GameMsgType.MSG_C2S_Feed)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nOwnerID);
            m_feed.doEncode(DataOut);
            DataOut.PutUShort((ushort)m_listFishID.Count);
            foreach (long item in m_listFishID)
            {
                DataOut.PutLong(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOwnerID = DataIn.GetUInt();
            m_feed = new RewardItemElem();
            m_feed.doDecode(DataIn);
            m_listFishID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listFishID.Add(DataIn.GetLong());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Feed();
        }
    }
}
