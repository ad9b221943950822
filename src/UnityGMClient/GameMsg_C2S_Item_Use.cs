namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Item_Use : GameMsgBase
    {
        public Dictionary<long, byte> m_mapUseItem = new Dictionary<long, byte>();
        public byte m_nOptional;

        public GameMsg_C2S_Item_Use() : base(GameMsgType.MSG_C2S_Item_Use)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapUseItem.Count);
            foreach (KeyValuePair<long, byte> pair in m_mapUseItem)
            {
                DataOut.PutLong(pair.Key);
                DataOut.PutByte(pair.Value);
            }
            DataOut.PutByte(m_nOptional);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapUseItem.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long key = DataIn.GetLong();
                byte value = DataIn.GetByte();
                m_mapUseItem[key] = value;
            }
            m_nOptional = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Item_Use();
        }
    }
}
