namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RefreshCoupleQuest : GameMsgBase
    {
        public uint m_nQuestID;
        public bool m_bMaxQuality;

        public GameMsg_C2S_RefreshCoupleQuest() : base(GameMsgType.MSG_C2S_RefreshCoupleQuest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nQuestID);
            DataOut.PutBool(m_bMaxQuality);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUInt();
            m_bMaxQuality = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RefreshCoupleQuest();
        }
    }
}
