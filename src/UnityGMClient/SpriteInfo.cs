namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared. One spirit the role owns.
    /// </summary>
    public class SpriteInfo
    {
        public string m_strSingleID = "";
        public uint m_nConfigID;
        public uint m_nLevel;
        public byte m_nStarLevel;
        public byte m_nState;
        public byte m_nTakeSkillType;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strSingleID);
            DataOut.PutUInt(m_nConfigID);
            DataOut.PutUInt(m_nLevel);
            DataOut.PutByte(m_nStarLevel);
            DataOut.PutByte(m_nState);
            DataOut.PutByte(m_nTakeSkillType);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_strSingleID = DataIn.GetPerfixString();
            m_nConfigID = DataIn.GetUInt();
            m_nLevel = DataIn.GetUInt();
            m_nStarLevel = DataIn.GetByte();
            m_nState = DataIn.GetByte();
            m_nTakeSkillType = DataIn.GetByte();
            return true;
        }
    }
}
