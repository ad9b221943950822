namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one ad's settings as the server sends them (the reward it gives, how often
    /// a day, the cooldown between two, the level it opens at); its fields travel in the order
    /// declared.
    /// </summary>
    public class AdInfoConfigData
    {
        public uint m_nID;
        public byte m_nType;
        public ushort m_nLevel;
        public ushort m_nLimit;
        public uint m_nCD;
        public uint m_nNextTime;
        public string m_strName = "";
        public string m_strDesc = "";
        public List<RewardItemElem> m_listRewardMale = new List<RewardItemElem>();
        public List<RewardItemElem> m_listRewardFemale = new List<RewardItemElem>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutByte(m_nType);
            DataOut.PutUShort(m_nLevel);
            DataOut.PutUShort(m_nLimit);
            DataOut.PutUInt(m_nCD);
            DataOut.PutUInt(m_nNextTime);
            DataOut.PutString(m_strName);
            DataOut.PutString(m_strDesc);
            EncodeList(DataOut, m_listRewardMale);
            EncodeList(DataOut, m_listRewardFemale);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_nType = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nLimit = DataIn.GetUShort();
            m_nCD = DataIn.GetUInt();
            m_nNextTime = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strDesc = DataIn.GetPerfixString();
            DecodeList(DataIn, m_listRewardMale);
            DecodeList(DataIn, m_listRewardFemale);
            return true;
        }

        private static void EncodeList(NetWriteBuffer DataOut, List<RewardItemElem> list)
        {
            DataOut.PutUShort((ushort)list.Count);
            foreach (RewardItemElem item in list)
            {
                item.doEncode(DataOut);
            }
        }

        private static void DecodeList(NetReadBuffer DataIn, List<RewardItemElem> list)
        {
            list.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                list.Add(item);
            }
        }
    }
}
