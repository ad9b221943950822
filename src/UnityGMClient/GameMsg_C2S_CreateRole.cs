namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Asks to create the logged-in account's role with the chosen name and model.
    /// </summary>
    public class GameMsg_C2S_CreateRole : GameMsgBase
    {
        public string m_strRoleName = "";
        public byte m_nModelID;
        public byte m_nSex;

        public GameMsg_C2S_CreateRole() : base(GameMsgType.MSG_C2S_CreateRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoleName);
            DataOut.PutByte(m_nModelID);
            DataOut.PutByte(m_nSex);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoleName = DataIn.GetPerfixString();
            m_nModelID = DataIn.GetByte();
            m_nSex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CreateRole();
        }
    }
}
