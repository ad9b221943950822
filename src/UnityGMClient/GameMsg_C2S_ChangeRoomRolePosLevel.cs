namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: raises (or lowers) the rank of the player at a place of the wedding room; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomRolePosLevel : GameMsgBase
    {
        public short m_nRolePos;
        public bool m_bPromote;

        public GameMsg_C2S_ChangeRoomRolePosLevel() : base(GameMsgType.MSG_C2S_ChangeRoomRolePosLevel)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nRolePos);
            DataOut.PutBool(m_bPromote);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRolePos = DataIn.GetShort();
            m_bPromote = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoomRolePosLevel();
        }
    }
}
