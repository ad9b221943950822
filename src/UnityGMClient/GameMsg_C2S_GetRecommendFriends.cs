namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the players the server suggests as friends; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetRecommendFriends : GameMsgBase
    {
        public bool m_bRefresh;
        public CFindRecommondCondition m_Condition = new CFindRecommondCondition();

        public GameMsg_C2S_GetRecommendFriends() : base(GameMsgType.MSG_C2S_GetRecommendFriends)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bRefresh);
            m_Condition.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bRefresh = DataIn.GetBool();
            m_Condition.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRecommendFriends();
        }
    }
}
