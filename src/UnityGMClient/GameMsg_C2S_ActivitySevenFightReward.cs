namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the reward of a day's quest.
    /// </summary>
    public class GameMsg_C2S_ActivitySevenFightReward : GameMsgBase
    {
        public byte m_nDay;

        public GameMsg_C2S_ActivitySevenFightReward() : base(GameMsgType.MSG_C2S_ActivitySevenFightReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nDay);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDay = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ActivitySevenFightReward();
        }
    }
}
