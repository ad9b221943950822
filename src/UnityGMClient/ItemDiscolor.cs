namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: a dyed item's colours, by colour
    /// channel (RGBA, a byte each, red highest).
    /// </summary>
    public class ItemDiscolor
    {
        public Dictionary<byte, uint> m_mapColor = new Dictionary<byte, uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapColor.Count);
            foreach (KeyValuePair<byte, uint> item in m_mapColor)
            {
                DataOut.PutByte(item.Key);
                DataOut.PutUInt(item.Value);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_mapColor.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte key = DataIn.GetByte();
                m_mapColor[key] = DataIn.GetUInt();
            }
            return true;
        }
    }
}
