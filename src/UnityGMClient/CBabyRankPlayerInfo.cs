namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: a parent of a baby ranking's row,
    /// with the model and what it wears, each item with its colours.
    /// </summary>
    public class CBabyRankPlayerInfo
    {
        public BasePlayerInfo m_Info = new BasePlayerInfo();
        public uint m_ModelID;
        public Dictionary<uint, ItemDiscolor> m_ListEquip = new Dictionary<uint, ItemDiscolor>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_Info.doEncode(DataOut);
            DataOut.PutUInt(m_ModelID);
            DataOut.PutUShort((ushort)m_ListEquip.Count);
            foreach (KeyValuePair<uint, ItemDiscolor> item in m_ListEquip)
            {
                DataOut.PutUInt(item.Key);
                item.Value.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_Info = new BasePlayerInfo();
            m_Info.doDecode(DataIn);
            m_ModelID = DataIn.GetUInt();
            m_ListEquip.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint itemID = DataIn.GetUInt();
                ItemDiscolor discolor = new ItemDiscolor();
                discolor.doDecode(DataIn);
                m_ListEquip[itemID] = discolor;
            }
            return true;
        }
    }
}
