namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateBabyHandbook : GameMsgBase
    {
        public Dictionary<uint, byte> newHandBookDic = new Dictionary<uint, byte>();

        public GameMsg_S2C_UpdateBabyHandbook() : base(GameMsgType.MSG_S2C_UpdateBabyHandbook)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)newHandBookDic.Count);
            foreach (KeyValuePair<uint, byte> pair in newHandBookDic)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutByte(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            newHandBookDic.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                byte value = DataIn.GetByte();
                newHandBookDic[key] = value;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBabyHandbook();
        }
    }
}
