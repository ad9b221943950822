namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CollectRes : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nOwnerID;
        public long m_nFishID;
        public uint m_nCollectCount;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_CollectRes() : base(GameMsgType.MSG_S2C_CollectRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutLong(m_nFishID);
            DataOut.PutUInt(m_nCollectCount);
            DataOut.PutUShort((ushort)m_listReward.Count);
            foreach (RewardItemElem item in m_listReward)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nOwnerID = DataIn.GetUInt();
            m_nFishID = DataIn.GetLong();
            m_nCollectCount = DataIn.GetUInt();
            m_listReward.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listReward.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CollectRes();
        }
    }
}
