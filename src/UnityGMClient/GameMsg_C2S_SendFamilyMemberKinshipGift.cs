namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the player gives a family member some of one bag item (by its single id) to
    /// raise their kinship; its fields travel in the order declared. The answer is
    /// GameMsg_S2C_SendFamilyMemberKinshipGiftRes.
    /// </summary>
    public class GameMsg_C2S_SendFamilyMemberKinshipGift : GameMsgBase
    {
        public uint m_nRoleID;
        public long m_nItemSingleID;
        public byte m_nCount;

        public GameMsg_C2S_SendFamilyMemberKinshipGift() : base(GameMsgType.MSG_C2S_SendFamilyMemberKinshipGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutLong(m_nItemSingleID);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nItemSingleID = DataIn.GetLong();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SendFamilyMemberKinshipGift();
        }
    }
}
