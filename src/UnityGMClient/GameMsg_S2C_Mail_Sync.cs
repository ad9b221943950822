namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Mail_Sync : GameMsgBase
    {
        public List<CMailInfo> list = new List<CMailInfo>();

        public GameMsg_S2C_Mail_Sync() : base(GameMsgType.MSG_S2C_Mail_Sync)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)list.Count);
            foreach (CMailInfo item in list)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            list.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CMailInfo info = new CMailInfo();
                info.doDecode(DataIn);
                list.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mail_Sync();
        }
    }
}
