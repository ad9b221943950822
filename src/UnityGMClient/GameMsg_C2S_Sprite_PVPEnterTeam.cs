namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: joins the spirit battle room the role was invited to, with one of its trainer
    /// teams; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Sprite_PVPEnterTeam : GameMsgBase
    {
        public uint m_nRoomID;
        public byte m_nTeamID;

        public GameMsg_C2S_Sprite_PVPEnterTeam() : base(GameMsgType.MSG_C2S_Sprite_PVPEnterTeam)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutByte(m_nTeamID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nTeamID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_PVPEnterTeam();
        }
    }
}
