namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetQuestListRes : GameMsgBase
    {
        public List<QuestInfo> m_listQuest = new List<QuestInfo>();

        public GameMsg_S2C_GetQuestListRes() : base(GameMsgType.MSG_S2C_GetQuestListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listQuest.Count);
            foreach (QuestInfo item in m_listQuest)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listQuest.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                QuestInfo info = new QuestInfo();
                info.doDecode(DataIn);
                m_listQuest.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetQuestListRes();
        }
    }
}
