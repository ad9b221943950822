namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. The server time at which
    /// the magic array's cooldown ends, and the spirits placed in its slots (an empty id for an
    /// empty slot).
    /// </summary>
    public class GameMsg_S2C_Sprite_GetMagicArrayListRes : GameMsgBase
    {
        public int m_nCDEndTime;
        public List<string> m_listSingleIDs = new List<string>();

        public GameMsg_S2C_Sprite_GetMagicArrayListRes() : base(GameMsgType.MSG_S2C_Sprite_GetMagicArrayListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCDEndTime);
            DataOut.PutUShort((ushort)m_listSingleIDs.Count);
            foreach (string id in m_listSingleIDs)
            {
                DataOut.PutString(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCDEndTime = DataIn.GetInt();
            m_listSingleIDs.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_listSingleIDs.Add(DataIn.GetPerfixString());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_GetMagicArrayListRes();
        }
    }
}
