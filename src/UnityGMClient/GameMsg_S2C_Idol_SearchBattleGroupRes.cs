namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the battle histories of
    /// the groups asked for.
    /// </summary>
    public class GameMsg_S2C_Idol_SearchBattleGroupRes : GameMsgBase
    {
        public List<IdolBattleHistory> m_listHistory = new List<IdolBattleHistory>();

        public GameMsg_S2C_Idol_SearchBattleGroupRes() : base(GameMsgType.MSG_S2C_Idol_SearchBattleGroupRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listHistory.Count);
            for (int i = 0; i < m_listHistory.Count; ++i)
            {
                m_listHistory[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listHistory.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                IdolBattleHistory history = new IdolBattleHistory();
                history.doDecode(DataIn);
                m_listHistory.Add(history);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_SearchBattleGroupRes();
        }
    }
}
