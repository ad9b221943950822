namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DestroyBlindBoxRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nID;
        public bool m_bRecycle;

        public GameMsg_S2C_DestroyBlindBoxRes() : base(GameMsgType.MSG_S2C_DestroyBlindBoxRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nID);
            DataOut.PutBool(m_bRecycle);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nID = DataIn.GetUInt();
            m_bRecycle = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DestroyBlindBoxRes();
        }
    }
}
