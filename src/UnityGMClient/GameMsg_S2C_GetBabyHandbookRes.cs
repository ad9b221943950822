namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetBabyHandbookRes : GameMsgBase
    {
        public Dictionary<uint, byte> handBookDic = new Dictionary<uint, byte>();

        public GameMsg_S2C_GetBabyHandbookRes() : base(GameMsgType.MSG_S2C_GetBabyHandbookRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)handBookDic.Count);
            foreach (KeyValuePair<uint, byte> pair in handBookDic)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutByte(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            handBookDic.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                byte value = DataIn.GetByte();
                handBookDic[key] = value;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBabyHandbookRes();
        }
    }
}
