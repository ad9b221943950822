namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: waters the couple's love tree with this many love tree coins; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WaterMarryTree : GameMsgBase
    {
        public uint m_nCount;

        public GameMsg_C2S_WaterMarryTree() : base(GameMsgType.MSG_C2S_WaterMarryTree)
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
            return new GameMsg_C2S_WaterMarryTree();
        }
    }
}
