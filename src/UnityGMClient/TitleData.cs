namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: where the player stands with a title (eTitleStatus: 0 not had, 1 ready to
    /// activate, 2 had), when a timed one runs out (0 for never) and whether it is worn; its
    /// fields travel in the order declared.
    /// </summary>
    public class TitleData
    {
        public uint m_nTitleID;
        public byte m_nStatus;
        public uint m_nExpireTime;
        public bool m_bEquiped;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTitleID);
            DataOut.PutByte(m_nStatus);
            DataOut.PutUInt(m_nExpireTime);
            DataOut.PutBool(m_bEquiped);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nTitleID = DataIn.GetUInt();
            m_nStatus = DataIn.GetByte();
            m_nExpireTime = DataIn.GetUInt();
            m_bEquiped = DataIn.GetBool();
            return true;
        }
    }
}
