namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_ListRes : GameMsgBase
    {
        public int m_nCurPage;
        public uint m_nTotalCount;

        public GameMsg_S2C_Party_ListRes() : base(GameMsgType.MSG_S2C_Party_ListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCurPage);
            DataOut.PutUInt(m_nTotalCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_ListRes();
        }
    }
}
