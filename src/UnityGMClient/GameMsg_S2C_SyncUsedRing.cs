namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the ring items given at weddings, with the partner of each; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncUsedRing : GameMsgBase
    {
        public List<UsedRingInfo> m_listRing = new List<UsedRingInfo>();

        public GameMsg_S2C_SyncUsedRing() : base(GameMsgType.MSG_S2C_SyncUsedRing)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRing.Count);
            foreach (UsedRingInfo item in m_listRing)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRing.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                UsedRingInfo item = new UsedRingInfo();
                item.doDecode(DataIn);
                m_listRing.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncUsedRing();
        }
    }
}
