namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeHomePetName : GameMsgBase
    {
        public byte m_nType;
        public string m_strName = "";

        public GameMsg_C2S_ChangeHomePetName() : base(GameMsgType.MSG_C2S_ChangeHomePetName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeHomePetName();
        }
    }
}
