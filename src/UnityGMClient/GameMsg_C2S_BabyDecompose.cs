namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyDecompose : GameMsgBase
    {
        public Dictionary<long, byte> m_mapItems = new Dictionary<long, byte>();
        public string m_strCode = "";

        public GameMsg_C2S_BabyDecompose() : base(GameMsgType.MSG_C2S_BabyDecompose)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapItems.Count);
            foreach (KeyValuePair<long, byte> pair in m_mapItems)
            {
                DataOut.PutLong(pair.Key);
                DataOut.PutByte(pair.Value);
            }
            DataOut.PutString(m_strCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long key = DataIn.GetLong();
                byte value = DataIn.GetByte();
                m_mapItems[key] = value;
            }
            m_strCode = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyDecompose();
        }
    }
}
