namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CRankPlayerInfo
    {
        public BasePlayerInfo m_Info = new BasePlayerInfo();
        public uint m_ModelID;
        public List<uint> m_ListEquip = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_Info.doEncode(DataOut);
            DataOut.PutUInt(m_ModelID);
            DataOut.PutUShort((ushort)m_ListEquip.Count);
            foreach (uint item in m_ListEquip)
            {
                DataOut.PutUInt(item);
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
                uint item = DataIn.GetUInt();
                m_ListEquip.Add(item);
            }
            return true;
        }
    }
}
