namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the courtyard visited (by its
    /// owner), the fertilizer, and how many of its fields to use it on.
    /// </summary>
    public class GameMsg_C2S_VisitOneClickFertilizer : GameMsgBase
    {
        public uint m_nVisitRoleID;
        public uint m_nFertilizeType;
        public byte m_nFertilizeNumber;

        public GameMsg_C2S_VisitOneClickFertilizer() : base(GameMsgType.MSG_C2S_VisitOneClickFertilizer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVisitRoleID);
            DataOut.PutUInt(m_nFertilizeType);
            DataOut.PutByte(m_nFertilizeNumber);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVisitRoleID = DataIn.GetUInt();
            m_nFertilizeType = DataIn.GetUInt();
            m_nFertilizeNumber = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_VisitOneClickFertilizer();
        }
    }
}
