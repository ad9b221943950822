namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The role's dance ball: the free dances left and the star it reached on each song; its fields travel in the order declared.
    /// </summary>
    public class DancePartyInfo
    {
        public uint m_nFreeNum;
        public Dictionary<uint, byte> m_mapMusicStarLevel = new Dictionary<uint, byte>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFreeNum);
            DataOut.PutUShort((ushort)m_mapMusicStarLevel.Count);
            foreach (KeyValuePair<uint, byte> kv in m_mapMusicStarLevel)
            {
                DataOut.PutUInt(kv.Key);
                DataOut.PutByte(kv.Value);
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
            return true;
        }
    }
}
