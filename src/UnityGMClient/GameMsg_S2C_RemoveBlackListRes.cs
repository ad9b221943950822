namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a player taken off the black list (m_nMsgCode 0: done); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_RemoveBlackListRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRoleID;

        public GameMsg_S2C_RemoveBlackListRes() : base(GameMsgType.MSG_S2C_RemoveBlackListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveBlackListRes();
        }
    }
}
