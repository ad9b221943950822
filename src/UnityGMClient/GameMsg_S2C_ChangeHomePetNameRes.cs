namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ChangeHomePetNameRes : GameMsgBase
    {
        public ushort m_nResult;
        public byte m_nType;
        public string m_strName = "";

        public GameMsg_S2C_ChangeHomePetNameRes() : base(GameMsgType.MSG_S2C_ChangeHomePetNameRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutByte(m_nType);
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nType = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeHomePetNameRes();
        }
    }
}
