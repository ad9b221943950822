namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DestroyBlindBox : GameMsgBase
    {
        public uint m_nID;
        public bool m_bRecycle;

        public GameMsg_C2S_DestroyBlindBox() : base(GameMsgType.MSG_C2S_DestroyBlindBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutBool(m_bRecycle);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_bRecycle = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DestroyBlindBox();
        }
    }
}
