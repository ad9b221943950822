namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: changes how the player moves in the room (walking, flying, driving, on a spirit), from a point in the room's own space; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoleMoveType : GameMsgBase
    {
        public byte m_nMoveType;
        public float m_fX;
        public float m_fY;
        public float m_fZ;

        public GameMsg_C2S_ChangeRoleMoveType() : base(GameMsgType.MSG_C2S_ChangeRoleMoveType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nMoveType);
            DataOut.PutFloat(m_fX);
            DataOut.PutFloat(m_fY);
            DataOut.PutFloat(m_fZ);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMoveType = DataIn.GetByte();
            m_fX = DataIn.GetFloat();
            m_fY = DataIn.GetFloat();
            m_fZ = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoleMoveType();
        }
    }
}
