namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Idol_WorshipRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<RewardItemElem> m_RewardLsit = new List<RewardItemElem>();

        public GameMsg_S2C_Idol_WorshipRes() : base(GameMsgType.MSG_S2C_Idol_WorshipRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_RewardLsit.Count);
            foreach (RewardItemElem item in m_RewardLsit)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_RewardLsit.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_RewardLsit.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_WorshipRes();
        }
    }
}
