namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a member of a master's house as others see them (the player, their likes and
    /// the city they set); its fields travel in the order declared.
    /// </summary>
    public class MasterPlayerBase
    {
        public BasePlayerInfo basePlayer = new BasePlayerInfo();
        public uint m_nBeLike;
        public uint m_nCity;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            basePlayer.doEncode(DataOut);
            DataOut.PutUInt(m_nBeLike);
            DataOut.PutUInt(m_nCity);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            basePlayer.doDecode(DataIn);
            m_nBeLike = DataIn.GetUInt();
            m_nCity = DataIn.GetUInt();
            return true;
        }
    }
}
