namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CRankRowInfo
    {
        public List<CRankPlayerInfo> m_listPlayersInfo = new List<CRankPlayerInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listPlayersInfo.Count);
            foreach (CRankPlayerInfo item in m_listPlayersInfo)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_listPlayersInfo.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CRankPlayerInfo info = new CRankPlayerInfo();
                info.doDecode(DataIn);
                m_listPlayersInfo.Add(info);
            }
            return true;
        }
    }
}
