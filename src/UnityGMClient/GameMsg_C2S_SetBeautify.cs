namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the decoration in use in each slot (0: none); its fields travel in the order
    /// declared.
    /// </summary>
    public class GameMsg_C2S_SetBeautify : GameMsgBase
    {
        public Dictionary<EBeautifySetting, ushort> m_mapBeautify = new Dictionary<EBeautifySetting, ushort>();

        public GameMsg_C2S_SetBeautify() : base(GameMsgType.MSG_C2S_SetBeautify)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapBeautify.Count);
            foreach (KeyValuePair<EBeautifySetting, ushort> item in m_mapBeautify)
            {
                DataOut.PutByte((byte)item.Key);
                DataOut.PutUShort(item.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapBeautify.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                EBeautifySetting key = (EBeautifySetting)DataIn.GetByte();
                m_mapBeautify[key] = DataIn.GetUShort();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SetBeautify();
        }
    }
}
