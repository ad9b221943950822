namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DeleteAquariumRes : GameMsgBase
    {
        public ushort m_nResult;
        public List<long> m_listFishID = new List<long>();

        public GameMsg_S2C_DeleteAquariumRes() : base(GameMsgType.MSG_S2C_DeleteAquariumRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUShort((ushort)m_listFishID.Count);
            foreach (long item in m_listFishID)
            {
                DataOut.PutLong(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_listFishID.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long item = DataIn.GetLong();
                m_listFishID.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DeleteAquariumRes();
        }
    }
}
