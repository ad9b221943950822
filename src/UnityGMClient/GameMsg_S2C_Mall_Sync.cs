namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Mall_Sync : GameMsgBase
    {
        public List<MallData> m_listData = new List<MallData>();

        public GameMsg_S2C_Mall_Sync() : base(GameMsgType.MSG_S2C_Mall_Sync)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listData.Count);
            foreach (MallData item in m_listData)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listData.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                MallData info = new MallData();
                info.doDecode(DataIn);
                m_listData.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mall_Sync();
        }
    }
}
