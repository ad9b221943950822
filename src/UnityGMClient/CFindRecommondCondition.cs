namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: whom the server recommends as friends: the sex (0 male, 1 female, 2 any),
    /// the birth years and the constellation; its fields travel in the order declared.
    /// </summary>
    public class CFindRecommondCondition
    {
        public byte m_nSex = (byte)ClientData.Sex_Type.Both;
        public ushort m_nYearMin;
        public ushort m_nYearMax;
        public byte m_nConstellation;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSex);
            DataOut.PutUShort(m_nYearMin);
            DataOut.PutUShort(m_nYearMax);
            DataOut.PutByte(m_nConstellation);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nSex = DataIn.GetByte();
            m_nYearMin = DataIn.GetUShort();
            m_nYearMax = DataIn.GetUShort();
            m_nConstellation = DataIn.GetByte();
            return true;
        }
    }
}
