namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a kinship gift (0 when given) with the member's
    /// kinship after it; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SendFamilyMemberKinshipGiftRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRoleID;
        public uint m_nKinshipValue;

        public GameMsg_S2C_SendFamilyMemberKinshipGiftRes() : base(GameMsgType.MSG_S2C_SendFamilyMemberKinshipGiftRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUInt(m_nKinshipValue);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_nKinshipValue = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFamilyMemberKinshipGiftRes();
        }
    }
}
