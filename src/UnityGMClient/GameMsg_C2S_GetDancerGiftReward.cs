namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetDancerGiftReward : GameMsgBase
    {
        public uint m_nGiftID;

        public GameMsg_C2S_GetDancerGiftReward() : base(GameMsgType.MSG_C2S_GetDancerGiftReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGiftID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGiftID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetDancerGiftReward();
        }
    }
}
