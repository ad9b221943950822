namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_HomeBuyOrderTimes : GameMsgBase
    {
        public uint m_nCount;

        public GameMsg_C2S_HomeBuyOrderTimes() : base(GameMsgType.MSG_C2S_HomeBuyOrderTimes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_HomeBuyOrderTimes();
        }
    }
}
