namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a page of the yacht parties; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Party_List : GameMsgBase
    {
        public ushort m_nPage;

        public GameMsg_C2S_Party_List() : base(GameMsgType.MSG_C2S_Party_List)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Party_List();
        }
    }
}
