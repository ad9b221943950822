namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the lucky roulette's box of a quest group.
    /// </summary>
    public class GameMsg_C2S_GetRouletteCountReward : GameMsgBase
    {
        public byte m_nQuestGroup;

        public GameMsg_C2S_GetRouletteCountReward() : base(GameMsgType.MSG_C2S_GetRouletteCountReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuestGroup);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestGroup = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRouletteCountReward();
        }
    }
}
