namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a divorce asked (m_nMsgCode 0: divorced); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ApplyForDivorceRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_ApplyForDivorceRes() : base(GameMsgType.MSG_S2C_ApplyForDivorceRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ApplyForDivorceRes();
        }
    }
}
