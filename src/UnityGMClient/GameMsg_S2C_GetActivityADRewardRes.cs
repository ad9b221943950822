namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityADRewardRes : GameMsgBase
    {
        public byte m_nVIPLeft;
        public ushort m_nNum;
        public uint m_nOption;
        /// <summary>When the server counted this claim, the start of the next cooldown.</summary>
        public uint m_nUpdateTime;

        public GameMsg_S2C_GetActivityADRewardRes() : base(GameMsgType.MSG_S2C_GetActivityADRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nVIPLeft);
            DataOut.PutUShort(m_nNum);
            DataOut.PutUInt(m_nOption);
            DataOut.PutUInt(m_nUpdateTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVIPLeft = DataIn.GetByte();
            m_nNum = DataIn.GetUShort();
            m_nOption = DataIn.GetUInt();
            m_nUpdateTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityADRewardRes();
        }
    }
}
