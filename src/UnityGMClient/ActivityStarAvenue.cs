namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class ActivityStarAvenue
    {
        public uint m_nLevel;
        public uint m_nLight;
        public List<int> m_listNormalRecord = new List<int>();
        public List<int> m_listRedRecord = new List<int>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nLevel);
            DataOut.PutUInt(m_nLight);
            PutList(DataOut, m_listNormalRecord);
            PutList(DataOut, m_listRedRecord);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUInt();
            m_nLight = DataIn.GetUInt();
            GetList(DataIn, m_listNormalRecord);
            GetList(DataIn, m_listRedRecord);
            return true;
        }

        private static void PutList(NetWriteBuffer DataOut, List<int> list)
        {
            DataOut.PutUShort((ushort)list.Count);
            foreach (int item in list)
            {
                DataOut.PutInt(item);
            }
        }

        private static void GetList(NetReadBuffer DataIn, List<int> list)
        {
            list.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                list.Add(DataIn.GetInt());
            }
        }
    }
}
