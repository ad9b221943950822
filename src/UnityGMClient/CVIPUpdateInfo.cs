namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CVIPUpdateInfo
    {
        public byte m_nLevel;
        public uint m_nGrowth;
        public uint m_nRewardTime;
        public bool m_bHideVIP;
        public List<byte> m_listRecord = new List<byte>();
        public List<uint> m_listCharge = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            DataOut.PutUInt(m_nGrowth);
            DataOut.PutUInt(m_nRewardTime);
            DataOut.PutBool(m_bHideVIP);
            DataOut.PutUShort((ushort)m_listRecord.Count);
            foreach (byte item in m_listRecord)
            {
                DataOut.PutByte(item);
            }
            DataOut.PutUShort((ushort)m_listCharge.Count);
            foreach (uint item in m_listCharge)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nGrowth = DataIn.GetUInt();
            m_nRewardTime = DataIn.GetUInt();
            m_bHideVIP = DataIn.GetBool();
            m_listRecord.Clear();
            ushort cnt5 = DataIn.GetUShort();
            for (int i5 = 0; i5 < cnt5; ++i5)
            {
                byte item5 = DataIn.GetByte();
                m_listRecord.Add(item5);
            }
            m_listCharge.Clear();
            ushort cnt7 = DataIn.GetUShort();
            for (int i7 = 0; i7 < cnt7; ++i7)
            {
                uint item7 = DataIn.GetUInt();
                m_listCharge.Add(item7);
            }
            return true;
        }
    }
}
