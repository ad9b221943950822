namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The idol throne: 0 no champion this week, 1 a champion, 2 the champion group was dismissed; the group, its win streak and its members; its fields travel in the order declared.
    /// </summary>
    public class IdolThroneInfo
    {
        public byte m_Status;
        public IdolBattleGroupInfo m_groupInfo = new IdolBattleGroupInfo();
        public uint m_nWinCount;
        public List<IdolThroneBtnsItem> m_ListIdolThroneBtnsItem = new List<IdolThroneBtnsItem>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Status);
            m_groupInfo.doEncode(DataOut);
            DataOut.PutUInt(m_nWinCount);
            DataOut.PutUShort((ushort)m_ListIdolThroneBtnsItem.Count);
            for (int i = 0; i < m_ListIdolThroneBtnsItem.Count; ++i)
            {
                m_ListIdolThroneBtnsItem[i].doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_Status = DataIn.GetByte();
            m_groupInfo = new IdolBattleGroupInfo();
            m_groupInfo.doDecode(DataIn);
            m_nWinCount = DataIn.GetUInt();
            m_ListIdolThroneBtnsItem.Clear();
            ushort itemCount = DataIn.GetUShort();
            for (int i = 0; i < itemCount; ++i)
            {
                IdolThroneBtnsItem elem = new IdolThroneBtnsItem();
                elem.doDecode(DataIn);
                m_ListIdolThroneBtnsItem.Add(elem);
            }
            return true;
        }
    }
}
