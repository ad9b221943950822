namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_SearchRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public PartyBriefInfo m_party = new PartyBriefInfo();

        public GameMsg_S2C_Party_SearchRes() : base(GameMsgType.MSG_S2C_Party_SearchRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_party.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_party = new PartyBriefInfo();
            m_party.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_SearchRes();
        }
    }
}
