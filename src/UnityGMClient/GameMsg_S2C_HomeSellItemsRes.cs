namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_HomeSellItemsRes : GameMsgBase
    {
        public ushort m_nResult;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_HomeSellItemsRes() : base(GameMsgType.MSG_S2C_HomeSellItemsRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUShort((ushort)m_listReward.Count);
            foreach (RewardItemElem item in m_listReward)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_listReward.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listReward.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HomeSellItemsRes();
        }
    }
}
