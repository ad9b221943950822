namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CMailInfo
    {
        public long m_nID;
        public uint m_nSenderID;
        public ushort m_nSenderLevel;
        public byte m_nSenderVIPLevel;
        public byte m_nSenderSex;
        public string m_strSenderName = "";
        public string m_strTitle = "";
        public string m_strContent = "";
        public byte m_nState;
        public uint m_nSendTime;
        public List<RewardItemElem> m_listItems = new List<RewardItemElem>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nID);
            DataOut.PutUInt(m_nSenderID);
            DataOut.PutUShort(m_nSenderLevel);
            DataOut.PutByte(m_nSenderVIPLevel);
            DataOut.PutByte(m_nSenderSex);
            DataOut.PutString(m_strSenderName);
            DataOut.PutString(m_strTitle);
            DataOut.PutString(m_strContent);
            DataOut.PutByte(m_nState);
            DataOut.PutUInt(m_nSendTime);
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (RewardItemElem item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetLong();
            m_nSenderID = DataIn.GetUInt();
            m_nSenderLevel = DataIn.GetUShort();
            m_nSenderVIPLevel = DataIn.GetByte();
            m_nSenderSex = DataIn.GetByte();
            m_strSenderName = DataIn.GetPerfixString();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_nState = DataIn.GetByte();
            m_nSendTime = DataIn.GetUInt();
            m_listItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listItems.Add(info);
            }
            return true;
        }
    }
}
