namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the chat symbol groups the player has; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetSymbolRes : GameMsgBase
    {
        public List<uint> m_listGroupID = new List<uint>();

        public GameMsg_S2C_GetSymbolRes() : base(GameMsgType.MSG_S2C_GetSymbolRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listGroupID.Count);
            foreach (uint id in m_listGroupID)
            {
                DataOut.PutUInt(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listGroupID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listGroupID.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetSymbolRes();
        }
    }
}
