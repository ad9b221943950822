namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ReceiveEggWelfareRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public byte m_nIndex;

        public GameMsg_S2C_ReceiveEggWelfareRes() : base(GameMsgType.MSG_S2C_ReceiveEggWelfareRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutByte(m_nIndex);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nIndex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveEggWelfareRes();
        }
    }
}
