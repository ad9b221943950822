namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateCharge : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nChargeID;
        public string m_strOrderId = "";
        public uint m_nGetGem;
        public uint m_nPaymentType;
        public byte m_nRewardType;

        public GameMsg_S2C_UpdateCharge() : base(GameMsgType.MSG_S2C_UpdateCharge)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nChargeID);
            DataOut.PutString(m_strOrderId);
            DataOut.PutUInt(m_nGetGem);
            DataOut.PutUInt(m_nPaymentType);
            DataOut.PutByte(m_nRewardType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nChargeID = DataIn.GetUInt();
            m_strOrderId = DataIn.GetPerfixString();
            m_nGetGem = DataIn.GetUInt();
            m_nPaymentType = DataIn.GetUInt();
            m_nRewardType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCharge();
        }
    }
}
