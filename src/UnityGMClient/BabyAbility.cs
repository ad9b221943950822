namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class BabyAbility
    {
        public uint m_nLevel;
        public uint m_nExp;
        public uint m_nFinishTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nLevel);
            DataOut.PutUInt(m_nExp);
            DataOut.PutUInt(m_nFinishTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUInt();
            m_nExp = DataIn.GetUInt();
            m_nFinishTime = DataIn.GetUInt();
            return true;
        }
    }
}
