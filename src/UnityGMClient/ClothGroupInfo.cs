namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one outfit, its slot, name, the VIP level that opens it and its clothes
    /// (item single id by place); its fields travel in the order declared.
    /// </summary>
    public class ClothGroupInfo
    {
        public byte m_nGroupID;
        public string m_strName = "";
        public Dictionary<byte, long> m_mapCloths = new Dictionary<byte, long>();
        public uint m_nOpenVipLevel;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGroupID);
            DataOut.PutString(m_strName);
            EncodeCloths(DataOut, m_mapCloths);
            DataOut.PutUInt(m_nOpenVipLevel);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            m_mapCloths = DecodeCloths(DataIn);
            m_nOpenVipLevel = DataIn.GetUInt();
            return true;
        }

        public static void EncodeCloths(NetWriteBuffer DataOut, Dictionary<byte, long> cloths)
        {
            DataOut.PutUShort((ushort)cloths.Count);
            foreach (KeyValuePair<byte, long> kv in cloths)
            {
                DataOut.PutByte(kv.Key);
                DataOut.PutLong(kv.Value);
            }
        }

        public static Dictionary<byte, long> DecodeCloths(NetReadBuffer DataIn)
        {
            Dictionary<byte, long> cloths = new Dictionary<byte, long>();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte pos = DataIn.GetByte();
                cloths[pos] = DataIn.GetLong();
            }
            return cloths;
        }
    }
}
