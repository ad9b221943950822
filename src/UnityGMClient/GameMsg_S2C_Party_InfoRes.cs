namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_InfoRes : GameMsgBase
    {
        public PartyInfo m_PartyInfo = new PartyInfo();
        public uint m_nGameTimes;

        public GameMsg_S2C_Party_InfoRes() : base(GameMsgType.MSG_S2C_Party_InfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_PartyInfo.doEncode(DataOut);
            DataOut.PutUInt(m_nGameTimes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PartyInfo = new PartyInfo();
            m_PartyInfo.doDecode(DataIn);
            m_nGameTimes = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_InfoRes();
        }
    }
}
