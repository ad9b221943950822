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
            ushort cnt2 = DataIn.GetUShort();
            for (int i2 = 0; i2 < cnt2; ++i2)
            {
                CSinglesInfo item2 = new CSinglesInfo();
                item2.doDecode(DataIn);
                m_listSingles.Add(item2);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_RequestSingleListResult();
        }
    }
}
