namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: send a family exchange gift to a member; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SendFamilyMemberExchangeGift : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nExchangeID;
        public bool m_bBuy;

        public GameMsg_C2S_SendFamilyMemberExchangeGift() : base(GameMsgType.MSG_C2S_SendFamilyMemberExchangeGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUInt(m_nExchangeID);
            DataOut.PutBool(m_bBuy);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nExchangeID = DataIn.GetUInt();
            m_bBuy = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SendFamilyMemberExchangeGift();
        }
    }
}
