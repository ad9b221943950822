namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared. Claims an ad's reward once its video is
    /// watched, or with one of the VIP's skips.
    /// </summary>
    public class GameMsg_C2S_GetActivityADReward : GameMsgBase
    {
        public uint m_nADID;
        public bool m_bUseVIP;
        public uint m_nOption;

        public GameMsg_C2S_GetActivityADReward() : base(GameMsgType.MSG_C2S_GetActivityADReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nADID);
            DataOut.PutBool(m_bUseVIP);
            DataOut.PutUInt(m_nOption);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nADID = DataIn.GetUInt();
            m_bUseVIP = DataIn.GetBool();
            m_nOption = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivityADReward();
        }
    }
}
