namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the skill type then in use (eSpiritSkillType, None for none) follows.
    /// </summary>
    public class GameMsg_S2C_Sprite_UseStarSkillRes : GameMsgBase
    {
        public uint m_nRes;
        public byte m_nSkillType;

        public GameMsg_S2C_Sprite_UseStarSkillRes() : base(GameMsgType.MSG_S2S_Sprite_UseStarSkillRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutByte(m_nSkillType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nSkillType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_UseStarSkillRes();
        }
    }
}
