namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a family exchange gift (m_nMsgCode 0: sent); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SendFamilyMemberExchangeGiftRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public bool m_bBuy;

        public GameMsg_S2C_SendFamilyMemberExchangeGiftRes() : base(GameMsgType.MSG_S2C_SendFamilyMemberExchangeGiftRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutBool(m_bBuy);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_bBuy = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFamilyMemberExchangeGiftRes();
        }
    }
}
