namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: start (true) or stop the carried spirit's skill of that type (eSpiritSkillType).
    /// </summary>
    public class GameMsg_C2S_Sprite_UseStarSkill : GameMsgBase
    {
        public bool m_bUse;
        public byte m_nSkillType;

        public GameMsg_C2S_Sprite_UseStarSkill() : base(GameMsgType.MSG_C2S_Sprite_UseStarSkill)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bUse);
            DataOut.PutByte(m_nSkillType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bUse = DataIn.GetBool();
            m_nSkillType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_UseStarSkill();
        }
    }
}
