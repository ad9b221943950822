namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyExecuteActionRes : GameMsgBase
    {
        public EExecuteActionRes m_nRes;
        public uint m_nBabyID;
        public uint m_nActionID;

        public GameMsg_S2C_BabyExecuteActionRes() : base(GameMsgType.MSG_S2C_BabyExecuteActionRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nRes);
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nActionID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = (EExecuteActionRes)DataIn.GetByte();
            m_nBabyID = DataIn.GetUInt();
            m_nActionID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyExecuteActionRes();
        }
    }
}
