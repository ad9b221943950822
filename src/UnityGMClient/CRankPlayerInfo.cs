namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CRankPlayerInfo
    {
        public BasePlayerInfo m_Info = new BasePlayerInfo();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_Info.doEncode(DataOut);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_Info = new BasePlayerInfo();
            m_Info.doDecode(DataIn);
            return true;
        }
    }
}
