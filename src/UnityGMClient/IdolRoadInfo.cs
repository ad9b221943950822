namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the role's idol road (the event under way and the server time it ends, 0
    /// for none; the events done; the day's state); its fields travel in the order declared.
    /// </summary>
    public class IdolRoadInfo
    {
        public uint m_nEventID;
        public uint m_nTime;
        public List<uint> m_listDoneEvent = new List<uint>();
        public IdolRoadDailyInfo m_daily = new IdolRoadDailyInfo();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nEventID);
            DataOut.PutUInt(m_nTime);
            DataOut.PutUShort((ushort)m_listDoneEvent.Count);
            foreach (uint eventID in m_listDoneEvent)
            {
                DataOut.PutUInt(eventID);
            }
            m_daily.doEncode(DataOut);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nEventID = DataIn.GetUInt();
            m_nTime = DataIn.GetUInt();
            m_listDoneEvent.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listDoneEvent.Add(DataIn.GetUInt());
            }
            m_daily = new IdolRoadDailyInfo();
            m_daily.doDecode(DataIn);
            return true;
        }
    }
}
