namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: whether the special gift
    /// is on, its activity, its end (server time) and the gifts bought, by gift.
    /// </summary>
    public class GameMsg_S2C_GetSpecialGiftInfoRes : GameMsgBase
    {
        public bool m_bOpen;
        public uint m_nActivityID;
        public uint m_nEndTime;
        public Dictionary<uint, uint> m_mapBuyCount = new Dictionary<uint, uint>();

        public GameMsg_S2C_GetSpecialGiftInfoRes() : base(GameMsgType.MSG_S2C_GetSpecialGiftInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpen);
            DataOut.PutUInt(m_nActivityID);
            DataOut.PutUInt(m_nEndTime);
            DataOut.PutUShort((ushort)m_mapBuyCount.Count);
            foreach (KeyValuePair<uint, uint> item in m_mapBuyCount)
            {
                DataOut.PutUInt(item.Key);
                DataOut.PutUInt(item.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bOpen = DataIn.GetBool();
            m_nActivityID = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_mapBuyCount.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                m_mapBuyCount[key] = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetSpecialGiftInfoRes();
        }
    }
}
