namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_StarSign_InjectSandRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public StarSignRecord m_record = new StarSignRecord();
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_StarSign_InjectSandRes() : base(GameMsgType.MSG_S2C_StarSign_InjectSandRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_record.doEncode(DataOut);
            DataOut.PutUShort((ushort)m_listRewards.Count);
            foreach (RewardItemElem item in m_listRewards)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_record = new StarSignRecord();
            m_record.doDecode(DataIn);
            m_listRewards.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listRewards.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarSign_InjectSandRes();
        }
    }
}
