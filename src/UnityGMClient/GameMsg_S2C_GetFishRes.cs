namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFishRes : GameMsgBase
    {
        public uint m_nCapacity;
        public List<FishInfo> m_listFish = new List<FishInfo>();
        public List<uint> m_listHandbook = new List<uint>();
        public List<uint> m_listHandbookReward = new List<uint>();
        public List<RewardItemElem> m_listDeadFish = new List<RewardItemElem>();
        public uint m_nCollectCount;
        public List<uint> m_listSendFamily = new List<uint>();

        public GameMsg_S2C_GetFishRes() : base(GameMsgType.MSG_S2C_GetFishRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCapacity);
            DataOut.PutUShort((ushort)m_listFish.Count);
            foreach (FishInfo item in m_listFish)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listHandbook.Count);
            foreach (uint item in m_listHandbook)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUShort((ushort)m_listHandbookReward.Count);
            foreach (uint item in m_listHandbookReward)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUShort((ushort)m_listDeadFish.Count);
            foreach (RewardItemElem item in m_listDeadFish)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nCollectCount);
            DataOut.PutUShort((ushort)m_listSendFamily.Count);
            foreach (uint item in m_listSendFamily)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCapacity = DataIn.GetUInt();
            m_listFish.Clear();
            ushort cnt2 = DataIn.GetUShort();
            for (int i2 = 0; i2 < cnt2; ++i2)
            {
                FishInfo item2 = new FishInfo();
                item2.doDecode(DataIn);
                m_listFish.Add(item2);
            }
            m_listHandbook.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                uint item3 = DataIn.GetUInt();
                m_listHandbook.Add(item3);
            }
            m_listHandbookReward.Clear();
            ushort cnt4 = DataIn.GetUShort();
            for (int i4 = 0; i4 < cnt4; ++i4)
            {
                uint item4 = DataIn.GetUInt();
                m_listHandbookReward.Add(item4);
            }
            m_listDeadFish.Clear();
            ushort cnt5 = DataIn.GetUShort();
            for (int i5 = 0; i5 < cnt5; ++i5)
            {
                RewardItemElem item5 = new RewardItemElem();
                item5.doDecode(DataIn);
                m_listDeadFish.Add(item5);
            }
            m_nCollectCount = DataIn.GetUInt();
            m_listSendFamily.Clear();
            ushort cnt7 = DataIn.GetUShort();
            for (int i7 = 0; i7 < cnt7; ++i7)
            {
                uint item7 = DataIn.GetUInt();
                m_listSendFamily.Add(item7);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFishRes();
        }
    }
}
