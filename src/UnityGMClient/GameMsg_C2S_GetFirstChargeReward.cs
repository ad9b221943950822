namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetFirstChargeReward : GameMsgBase
    {
        public byte m_nRewardType;

        public GameMsg_C2S_GetFirstChargeReward() : base(GameMsgType.MSG_C2S_GetFirstChargeReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRewardType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRewardType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetFirstChargeReward();
        }
    }
}
