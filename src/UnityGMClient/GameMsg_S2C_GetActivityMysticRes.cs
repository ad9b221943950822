namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityMysticRes : GameMsgBase
    {
        public Dictionary<byte, uint> mysticDic = new Dictionary<byte, uint>();

        public GameMsg_S2C_GetActivityMysticRes() : base(GameMsgType.MSG_S2C_GetActivityMysticRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)mysticDic.Count);
            foreach (KeyValuePair<byte, uint> pair in mysticDic)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mysticDic.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                byte key1 = DataIn.GetByte();
                uint value1 = DataIn.GetUInt();
                mysticDic[key1] = value1;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityMysticRes();
        }
    }
}
