namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the current sign and the
    /// sand put into each star so far.
    /// </summary>
    public class GameMsg_S2C_StarSign_SyncInfo : GameMsgBase
    {
        public uint m_nCurrStarSignID;
        public List<StarSignRecord> m_listRecords = new List<StarSignRecord>();

        public GameMsg_S2C_StarSign_SyncInfo() : base(GameMsgType.MSG_S2C_StarSign_SyncInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCurrStarSignID);
            DataOut.PutUShort((ushort)m_listRecords.Count);
            foreach (StarSignRecord item in m_listRecords)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurrStarSignID = DataIn.GetUInt();
            m_listRecords.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                StarSignRecord item = new StarSignRecord();
                item.doDecode(DataIn);
                m_listRecords.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarSign_SyncInfo();
        }
    }
}
