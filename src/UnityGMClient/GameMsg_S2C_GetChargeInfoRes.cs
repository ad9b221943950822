namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetChargeInfoRes : GameMsgBase
    {
        public List<uint> m_listChargeID = new List<uint>();
        public byte m_nRewardType;
        public bool m_bHasCardCharged;
        public bool m_bHasCharged;
        public bool m_bHasGiftCharged;

        public GameMsg_S2C_GetChargeInfoRes() : base(GameMsgType.MSG_S2C_GetChargeInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listChargeID.Count);
            foreach (uint item in m_listChargeID)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutByte(m_nRewardType);
            DataOut.PutBool(m_bHasCardCharged);
            DataOut.PutBool(m_bHasCharged);
            DataOut.PutBool(m_bHasGiftCharged);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listChargeID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                m_listChargeID.Add(item);
            }
            m_nRewardType = DataIn.GetByte();
            m_bHasCardCharged = DataIn.GetBool();
            m_bHasCharged = DataIn.GetBool();
            m_bHasGiftCharged = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetChargeInfoRes();
        }
    }
}
