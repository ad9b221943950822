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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte key = DataIn.GetByte();
                uint value = DataIn.GetUInt();
                mysticDic[key] = value;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityMysticRes();
        }
    }
}
