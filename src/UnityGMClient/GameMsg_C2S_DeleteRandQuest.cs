namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DeleteRandQuest : GameMsgBase
    {
        public uint m_nQuestID;

        public GameMsg_C2S_DeleteRandQuest() : base(GameMsgType.MSG_C2S_DeleteRandQuest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nQuestID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DeleteRandQuest();
        }
    }
}
