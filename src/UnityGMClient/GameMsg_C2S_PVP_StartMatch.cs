namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: starts matching the team for the dance modes chosen; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_PVP_StartMatch : GameMsgBase
    {
        public List<byte> m_listMode = new List<byte>();

        public GameMsg_C2S_PVP_StartMatch() : base(GameMsgType.MSG_C2S_PVP_StartMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listMode.Count);
            foreach (byte item in m_listMode)
            {
                DataOut.PutByte(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listMode.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listMode.Add(DataIn.GetByte());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PVP_StartMatch();
        }
    }
}
