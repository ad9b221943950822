namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CheckChargeRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nChargeID;
        public uint m_nAccountID;

        public GameMsg_S2C_CheckChargeRes() : base(GameMsgType.MSG_S2C_CheckChargeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nChargeID);
            DataOut.PutUInt(m_nAccountID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nChargeID = DataIn.GetUInt();
            m_nAccountID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckChargeRes();
        }
    }
}
