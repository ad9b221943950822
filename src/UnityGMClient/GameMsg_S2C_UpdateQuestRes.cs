namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateQuestRes : GameMsgBase
    {
        public QuestInfo m_Quest = new QuestInfo();

        public GameMsg_S2C_UpdateQuestRes() : base(GameMsgType.MSG_S2C_UpdateQuestRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_Quest.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Quest.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateQuestRes();
        }
    }
}
