namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_QuestAction : GameMsgBase
    {
        public uint m_nAction;
        public uint m_nParam;

        public GameMsg_C2S_QuestAction() : base(GameMsgType.MSG_C2S_QuestAction)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nAction);
            DataOut.PutUInt(m_nParam);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAction = DataIn.GetUInt();
            m_nParam = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_QuestAction();
        }
    }
}
