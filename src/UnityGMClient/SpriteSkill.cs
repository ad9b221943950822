namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class SpriteSkill
    {
        public uint m_nSkillID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSkillID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nSkillID = DataIn.GetUInt();
            return true;
        }
    }
}
