namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DeleteAquarium : GameMsgBase
    {
        public List<long> m_nFishIDs = new List<long>();

        public GameMsg_C2S_DeleteAquarium() : base(GameMsgType.MSG_C2S_DeleteAquarium)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_nFishIDs.Count);
            foreach (long item in m_nFishIDs)
            {
                DataOut.PutLong(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFishIDs.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long item = DataIn.GetLong();
                m_nFishIDs.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DeleteAquarium();
        }
    }
}
