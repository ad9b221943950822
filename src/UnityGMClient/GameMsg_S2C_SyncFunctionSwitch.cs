namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncFunctionSwitch : GameMsgBase
    {
        public List<ushort> m_listClosedSwitch = new List<ushort>();

        public GameMsg_S2C_SyncFunctionSwitch() : base(GameMsgType.MSG_S2C_SyncFunctionSwitch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listClosedSwitch.Count);
            foreach (ushort item in m_listClosedSwitch)
            {
                DataOut.PutUShort(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listClosedSwitch.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ushort item = DataIn.GetUShort();
                m_listClosedSwitch.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncFunctionSwitch();
        }
    }
}
