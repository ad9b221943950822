namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A player that the rank hall shows on its platforms: who it is and what it wears, each item
    /// with its colour.
    /// </summary>
    public class CRankHallPlayerInfo
    {
        public BasePlayerInfo m_Info = new BasePlayerInfo();
        public Dictionary<uint, byte> m_ListEquip = new Dictionary<uint, byte>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_Info.doEncode(DataOut);
            DataOut.PutUShort((ushort)m_ListEquip.Count);
            foreach (KeyValuePair<uint, byte> item in m_ListEquip)
            {
                DataOut.PutUInt(item.Key);
                DataOut.PutByte(item.Value);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_Info = new BasePlayerInfo();
            m_Info.doDecode(DataIn);
            m_ListEquip.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint itemID = DataIn.GetUInt();
                m_ListEquip[itemID] = DataIn.GetByte();
            }
            return true;
        }
    }
}
