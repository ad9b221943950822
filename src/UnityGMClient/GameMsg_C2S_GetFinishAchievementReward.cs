namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetFinishAchievementReward : GameMsgBase
    {
        public uint m_nAchieveID;
        public byte m_nEvent;

        public GameMsg_C2S_GetFinishAchievementReward() : base(GameMsgType.MSG_C2S_GetFinishAchievementReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nAchieveID);
            DataOut.PutByte(m_nEvent);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAchieveID = DataIn.GetUInt();
            m_nEvent = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetFinishAchievementReward();
        }
    }
}
