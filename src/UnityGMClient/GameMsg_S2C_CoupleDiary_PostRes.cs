namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the post's result code; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleDiary_PostRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_CoupleDiary_PostRes() : base(GameMsgType.MSG_S2C_CoupleDiary_PostRes)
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
            return new GameMsg_S2C_CoupleDiary_PostRes();
        }
    }
}
