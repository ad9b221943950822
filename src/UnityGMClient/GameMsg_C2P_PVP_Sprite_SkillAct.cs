namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2P_PVP_Sprite_SkillAct : GameMsgBase
    {
        public uint m_nTeamID;
        public uint m_nRoleID;
        public uint m_nSkillID;
        public byte m_nPos;

        public GameMsg_C2P_PVP_Sprite_SkillAct() : base(GameMsgType.MSG_C2P_PVP_Sprite_SkillAct)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTeamID);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUInt(m_nSkillID);
            DataOut.PutByte(m_nPos);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTeamID = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_nSkillID = DataIn.GetUInt();
            m_nPos = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2P_PVP_Sprite_SkillAct();
        }
    }
}
