namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetAchievementReward : GameMsgBase
    {
        public uint m_nPoints;

        public GameMsg_C2S_GetAchievementReward() : base(GameMsgType.MSG_C2S_GetAchievementReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPoints);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPoints = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetAchievementReward();
        }
    }
}
