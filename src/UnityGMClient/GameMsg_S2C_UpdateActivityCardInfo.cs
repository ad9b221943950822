namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateActivityCardInfo : GameMsgBase
    {
        public Dictionary<byte, uint> m_mapCard = new Dictionary<byte, uint>();
        public Dictionary<byte, uint> m_mapRecord = new Dictionary<byte, uint>();

        public GameMsg_S2C_UpdateActivityCardInfo() : base(GameMsgType.MSG_S2C_UpdateActivityCardInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapCard.Count);
            foreach (KeyValuePair<byte, uint> pair in m_mapCard)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            DataOut.PutUShort((ushort)m_mapRecord.Count);
            foreach (KeyValuePair<byte, uint> pair in m_mapRecord)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapCard.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                byte key1 = DataIn.GetByte();
                uint value1 = DataIn.GetUInt();
                m_mapCard[key1] = value1;
            }
            m_mapRecord.Clear();
            ushort cnt4 = DataIn.GetUShort();
            for (int i4 = 0; i4 < cnt4; ++i4)
            {
                byte key4 = DataIn.GetByte();
                uint value4 = DataIn.GetUInt();
                m_mapRecord[key4] = value4;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateActivityCardInfo();
        }
    }
}
