namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_VisitRes : GameMsgBase
    {
        public ushort m_nResult;
        public OtherRolerFish m_RolerFish = new OtherRolerFish();
        public uint m_nCollectCount;

        public GameMsg_S2C_VisitRes() : base(GameMsgType.MSG_S2C_VisitRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            m_RolerFish.doEncode(DataOut);
            DataOut.PutUInt(m_nCollectCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_RolerFish = new OtherRolerFish();
            m_RolerFish.doDecode(DataIn);
            m_nCollectCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_VisitRes();
        }
    }
}
