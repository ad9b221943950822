namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Item_SyncFinishHandbook : GameMsgBase
    {
        public List<uint> m_HandbookIdList = new List<uint>();
        public List<uint> m_GotAdditionalList = new List<uint>();
        public Dictionary<byte, uint> m_ActivityIdRewardTimeDict = new Dictionary<byte, uint>();
        public uint m_nEndTime;

        public GameMsg_S2C_Item_SyncFinishHandbook() : base(GameMsgType.MSG_S2C_Item_SyncFinishHandbook)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_HandbookIdList.Count);
            foreach (uint item in m_HandbookIdList)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUShort((ushort)m_GotAdditionalList.Count);
            foreach (uint item in m_GotAdditionalList)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUShort((ushort)m_ActivityIdRewardTimeDict.Count);
            foreach (KeyValuePair<byte, uint> pair in m_ActivityIdRewardTimeDict)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            DataOut.PutUInt(m_nEndTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_HandbookIdList.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                uint item1 = DataIn.GetUInt();
                m_HandbookIdList.Add(item1);
            }
            m_GotAdditionalList.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                uint item3 = DataIn.GetUInt();
                m_GotAdditionalList.Add(item3);
            }
            m_ActivityIdRewardTimeDict.Clear();
            ushort cnt5 = DataIn.GetUShort();
            for (int i5 = 0; i5 < cnt5; ++i5)
            {
                byte key5 = DataIn.GetByte();
                uint value5 = DataIn.GetUInt();
                m_ActivityIdRewardTimeDict[key5] = value5;
            }
            m_nEndTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Item_SyncFinishHandbook();
        }
    }
}
