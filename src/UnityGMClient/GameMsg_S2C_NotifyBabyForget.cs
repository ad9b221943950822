namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyBabyForget : GameMsgBase
    {
        public string m_strName = "";
        public uint m_nBabyID;

        public GameMsg_S2C_NotifyBabyForget() : base(GameMsgType.MSG_S2C_NotifyBabyForget)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strName);
            DataOut.PutUInt(m_nBabyID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            m_nBabyID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBabyForget();
        }
    }
}
