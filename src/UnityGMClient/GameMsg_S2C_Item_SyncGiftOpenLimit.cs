namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Item_SyncGiftOpenLimit : GameMsgBase
    {
        public Dictionary<ulong, string> m_mapGiftOpenLimit = new Dictionary<ulong, string>();
        public Dictionary<uint, uint> m_mapGiftOpenNum = new Dictionary<uint, uint>();

        public GameMsg_S2C_Item_SyncGiftOpenLimit() : base(GameMsgType.MSG_S2C_Item_SyncGiftOpenLimit)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapGiftOpenLimit.Count);
            foreach (KeyValuePair<ulong, string> pair in m_mapGiftOpenLimit)
            {
                DataOut.PutULong(pair.Key);
                DataOut.PutString(pair.Value);
            }
            DataOut.PutUShort((ushort)m_mapGiftOpenNum.Count);
            foreach (KeyValuePair<uint, uint> pair in m_mapGiftOpenNum)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapGiftOpenLimit.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                ulong key1 = DataIn.GetULong();
                string value1 = DataIn.GetPerfixString();
                m_mapGiftOpenLimit[key1] = value1;
            }
            m_mapGiftOpenNum.Clear();
            ushort cnt4 = DataIn.GetUShort();
            for (int i4 = 0; i4 < cnt4; ++i4)
            {
                uint key4 = DataIn.GetUInt();
                uint value4 = DataIn.GetUInt();
                m_mapGiftOpenNum[key4] = value4;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Item_SyncGiftOpenLimit();
        }
    }
}
