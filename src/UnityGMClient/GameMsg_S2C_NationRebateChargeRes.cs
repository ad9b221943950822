namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NationRebateChargeRes : GameMsgBase
    {
        public List<RechargeBuyCount> m_listCharge = new List<RechargeBuyCount>();

        public GameMsg_S2C_NationRebateChargeRes() : base(GameMsgType.MSG_S2C_NationRebateChargeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listCharge.Count);
            foreach (RechargeBuyCount item in m_listCharge)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listCharge.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RechargeBuyCount info = new RechargeBuyCount();
                info.doDecode(DataIn);
                m_listCharge.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NationRebateChargeRes();
        }
    }
}
