namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetGrowthLineReward : GameMsgBase
    {
        public uint m_nFuncID;

        public GameMsg_C2S_GetGrowthLineReward() : base(GameMsgType.MSG_C2S_GetGrowthLineReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFuncID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFuncID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetGrowthLineReward();
        }
    }
}
