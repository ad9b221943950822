namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A pet of a courtyard: its kind and the name its owner gave it. Its fields travel in the
    /// order declared.
    /// </summary>
    public class HomePetInfo
    {
        public byte m_nTypeID;
        public string m_strName = "";

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nTypeID);
            DataOut.PutString(m_strName);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nTypeID = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            return true;
        }
    }
}
