namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a player's application to join a master's house, and when it was made; its
    /// fields travel in the order declared.
    /// </summary>
    public class MasterApply
    {
        public MasterPlayerBase m_Player = new MasterPlayerBase();
        public uint m_nTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            m_Player.doEncode(DataOut);
            DataOut.PutUInt(m_nTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_Player.doDecode(DataIn);
            m_nTime = DataIn.GetUInt();
            return true;
        }
    }
}
