namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the couple's actions; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleAction_Sync : GameMsgBase
    {
        public List<CoupleAction> m_listAction = new List<CoupleAction>();

        public GameMsg_S2C_CoupleAction_Sync() : base(GameMsgType.GameMsg_S2C_CoupleAction_Sync)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listAction.Count);
            foreach (CoupleAction item in m_listAction)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listAction.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CoupleAction item = new CoupleAction();
                item.doDecode(DataIn);
                m_listAction.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleAction_Sync();
        }
    }
}
