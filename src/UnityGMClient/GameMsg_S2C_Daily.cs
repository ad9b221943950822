namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Daily : GameMsgBase
    {
        public List<FishDailyInfo> m_listDaily = new List<FishDailyInfo>();

        public GameMsg_S2C_Daily() : base(GameMsgType.MSG_S2C_Daily)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listDaily.Count);
            foreach (FishDailyInfo item in m_listDaily)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listDaily.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                FishDailyInfo info = new FishDailyInfo();
                info.doDecode(DataIn);
                m_listDaily.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Daily();
        }
    }
}
