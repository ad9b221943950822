namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_RequestSingleListResult : GameMsgBase
    {
        public string m_strError = "";
        public List<CSinglesInfo> m_listSingles = new List<CSinglesInfo>();

        public GameMSG_S2C_RequestSingleListResult() : base(GameMsgType.MSG_S2C_RequestSingleListResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strError);
            DataOut.PutUShort((ushort)m_listSingles.Count);
            foreach (CSinglesInfo item in m_listSingles)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_listSingles.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CSinglesInfo info = new CSinglesInfo();
                info.doDecode(DataIn);
                m_listSingles.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_RequestSingleListResult();
        }
    }
}
