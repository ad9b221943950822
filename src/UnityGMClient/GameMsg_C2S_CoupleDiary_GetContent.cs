namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: one page (from 1) of the entries of the couple with this DB index; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleDiary_GetContent : GameMsgBase
    {
        public uint m_nCoupleID;
        public uint m_nPage;

        public GameMsg_C2S_CoupleDiary_GetContent() : base(GameMsgType.MSG_C2S_CoupleDiary_GetContent)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCoupleID);
            DataOut.PutUInt(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCoupleID = DataIn.GetUInt();
            m_nPage = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CoupleDiary_GetContent();
        }
    }
}
