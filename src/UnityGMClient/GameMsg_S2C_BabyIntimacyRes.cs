namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyIntimacyRes : GameMsgBase
    {
        public Dictionary<uint, uint> m_mapIntimacy = new Dictionary<uint, uint>();

        public GameMsg_S2C_BabyIntimacyRes() : base(GameMsgType.MSG_S2C_BabyIntimacyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapIntimacy.Count);
            foreach (KeyValuePair<uint, uint> pair in m_mapIntimacy)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapIntimacy.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                uint value = DataIn.GetUInt();
                m_mapIntimacy[key] = value;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyIntimacyRes();
        }
    }
}
