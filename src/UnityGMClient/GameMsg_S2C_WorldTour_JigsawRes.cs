namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the puzzle locked on, and each puzzle's lit pieces (one bit a piece); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_JigsawRes : GameMsgBase
    {
        public uint m_nResult;
        public byte m_nLockJigsawID;
        public Dictionary<byte, uint> m_mapJigsaw = new Dictionary<byte, uint>();

        public GameMsg_S2C_WorldTour_JigsawRes() : base(GameMsgType.MSG_S2C_WorldTour_JigsawRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutByte(m_nLockJigsawID);
            DataOut.PutUShort((ushort)m_mapJigsaw.Count);
            foreach (KeyValuePair<byte, uint> pair in m_mapJigsaw)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nLockJigsawID = DataIn.GetByte();
            m_mapJigsaw.Clear();
            ushort jigsawCount = DataIn.GetUShort();
            for (int i = 0; i < jigsawCount; ++i)
            {
                byte key = DataIn.GetByte();
                m_mapJigsaw[key] = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_JigsawRes();
        }
    }
}
