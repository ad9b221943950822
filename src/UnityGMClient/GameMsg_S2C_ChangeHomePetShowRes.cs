namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ChangeHomePetShowRes : GameMsgBase
    {
        public ushort m_nResult;
        public byte m_nPos;
        public uint m_nType;

        public GameMsg_S2C_ChangeHomePetShowRes() : base(GameMsgType.MSG_S2C_ChangeHomePetShowRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutByte(m_nPos);
            DataOut.PutUInt(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nPos = DataIn.GetByte();
            m_nType = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeHomePetShowRes();
        }
    }
}
