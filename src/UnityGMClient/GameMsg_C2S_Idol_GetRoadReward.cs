namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: exchanges a chapter's footprints, at one threshold, for its reward; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_GetRoadReward : GameMsgBase
    {
        public uint m_nChapterID;
        public uint m_nFootCount;

        public GameMsg_C2S_Idol_GetRoadReward() : base(GameMsgType.MSG_C2S_Idol_GetRoadReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nChapterID);
            DataOut.PutUInt(m_nFootCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nChapterID = DataIn.GetUInt();
            m_nFootCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_GetRoadReward();
        }
    }
}
