namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The role's dance ball: the free dances left, the star it reached on each song, its ball points and the gift groups it claimed; its fields travel in the order declared.
    /// </summary>
    public class DancePartyInfo
    {
        public uint m_nFreeNum;
        public Dictionary<uint, byte> m_mapMusicStarLevel = new Dictionary<uint, byte>();
        public uint m_nPoint;
        public List<uint> m_listGotGiftGroup = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFreeNum);
            DataOut.PutUShort((ushort)m_mapMusicStarLevel.Count);
            foreach (KeyValuePair<uint, byte> kv in m_mapMusicStarLevel)
            {
                DataOut.PutUInt(kv.Key);
                DataOut.PutByte(kv.Value);
            }
            DataOut.PutUInt(m_nPoint);
            DataOut.PutUShort((ushort)m_listGotGiftGroup.Count);
            for (int i = 0; i < m_listGotGiftGroup.Count; ++i)
            {
                DataOut.PutUInt(m_listGotGiftGroup[i]);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nFreeNum = DataIn.GetUInt();
            m_mapMusicStarLevel.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                m_mapMusicStarLevel[key] = DataIn.GetByte();
            }
            m_nPoint = DataIn.GetUInt();
            m_listGotGiftGroup.Clear();
            ushort groupCount = DataIn.GetUShort();
            for (int i = 0; i < groupCount; ++i)
            {
                m_listGotGiftGroup.Add(DataIn.GetUInt());
            }
            return true;
        }
    }
}
