namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// One fish of an aquarium: its own id, its kind (the fish's item), how fed it is (0: hungry)
    /// and what it has dropped for collecting. Its fields travel in the order declared.
    /// </summary>
    public class FishInfo
    {
        public long m_nFishID;
        public uint m_nFishType;
        public uint m_nHunger;
        public List<RewardItemElem> m_listDrop = new List<RewardItemElem>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nFishID);
            DataOut.PutUInt(m_nFishType);
            DataOut.PutUInt(m_nHunger);
            DataOut.PutUShort((ushort)m_listDrop.Count);
            foreach (RewardItemElem item in m_listDrop)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nFishID = DataIn.GetLong();
            m_nFishType = DataIn.GetUInt();
            m_nHunger = DataIn.GetUInt();
            m_listDrop.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listDrop.Add(item);
            }
            return true;
        }
    }
}
