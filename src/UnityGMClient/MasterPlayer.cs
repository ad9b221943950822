namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one member of the master's house; its fields travel in the order declared.
    /// </summary>
    public class MasterPlayer
    {
        public MasterPlayerBase m_nBase = new MasterPlayerBase();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_nBase.doEncode(DataOut);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nBase.doDecode(DataIn);
            return true;
        }
    }
}
