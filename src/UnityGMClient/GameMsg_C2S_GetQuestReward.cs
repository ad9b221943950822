namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetQuestReward : GameMsgBase
    {
        public uint m_nActivenessScore;

        public GameMsg_C2S_GetQuestReward() : base(GameMsgType.MSG_C2S_GetQuestReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nActivenessScore);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nActivenessScore = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetQuestReward();
        }
    }
}
