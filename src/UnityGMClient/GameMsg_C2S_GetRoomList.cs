namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a page of the lobby's rooms, of a mode (or a star sign boss); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetRoomList : GameMsgBase
    {
        public bool m_bGetAll;
        public int m_nMode;
        public ushort m_nPage;

        public GameMsg_C2S_GetRoomList() : base(GameMsgType.MSG_C2S_GetRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bGetAll);
            DataOut.PutInt(m_nMode);
            DataOut.PutUShort(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bGetAll = DataIn.GetBool();
            m_nMode = DataIn.GetInt();
            m_nPage = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRoomList();
        }
    }
}
