namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ActivityStarAvenueReward : GameMsgBase
    {
        public bool m_bLight;
        public int m_nLevel;

        public GameMsg_C2S_ActivityStarAvenueReward() : base(GameMsgType.MSG_C2S_ActivityStarAvenueReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bLight);
            DataOut.PutInt(m_nLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bLight = DataIn.GetBool();
            m_nLevel = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ActivityStarAvenueReward();
        }
    }
}
