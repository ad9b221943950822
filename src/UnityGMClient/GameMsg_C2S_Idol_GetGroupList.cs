namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: one page of the idol groups of a kind; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_GetGroupList : GameMsgBase
    {
        public ushort m_nPage;
        public byte m_nSearchType;
        public bool m_bIncludeMine;

        public GameMsg_C2S_Idol_GetGroupList() : base(GameMsgType.MSG_C2S_Idol_GetGroupList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            DataOut.PutByte(m_nSearchType);
            DataOut.PutBool(m_bIncludeMine);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetUShort();
            m_nSearchType = DataIn.GetByte();
            m_bIncludeMine = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_GetGroupList();
        }
    }
}
