namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityADRewardRes : GameMsgBase
    {
        public uint m_nVIPLeft;
        public uint m_nNum;
        public uint m_nOption;

        public GameMsg_S2C_GetActivityADRewardRes() : base(GameMsgType.MSG_S2C_GetActivityADRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVIPLeft);
            DataOut.PutUInt(m_nNum);
            DataOut.PutUInt(m_nOption);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVIPLeft = DataIn.GetUInt();
            m_nNum = DataIn.GetUInt();
            m_nOption = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityADRewardRes();
        }
    }
}
