namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the partner made a wedding room (its id and password); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyCreateWeddingRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public string m_strRoomPwd = "";

        public GameMsg_S2C_NotifyCreateWeddingRoom() : base(GameMsgType.MSG_S2C_NotifyCreateWeddingRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strRoomPwd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyCreateWeddingRoom();
        }
    }
}
