namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFirstChargeRewardRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public byte m_nRewardType;

        public GameMsg_S2C_GetFirstChargeRewardRes() : base(GameMsgType.MSG_S2C_GetFirstChargeRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutByte(m_nRewardType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRewardType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFirstChargeRewardRes();
        }
    }
}
