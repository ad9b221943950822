namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the party of an id; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Party_Search : GameMsgBase
    {
        public uint m_nPartyID;

        public GameMsg_C2S_Party_Search() : base(GameMsgType.MSG_C2S_Party_Search)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPartyID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPartyID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Party_Search();
        }
    }
}
