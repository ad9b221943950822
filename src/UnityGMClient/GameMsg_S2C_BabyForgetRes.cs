namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyForgetRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nBabyID;
        public uint m_nForgetTime;

        public GameMsg_S2C_BabyForgetRes() : base(GameMsgType.MSG_S2C_BabyForgetRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nForgetTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nBabyID = DataIn.GetUInt();
            m_nForgetTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyForgetRes();
        }
    }
}
