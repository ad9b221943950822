namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetVIPLevelUpReward : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_GetVIPLevelUpReward() : base(GameMsgType.MSG_C2S_GetVIPLevelUpReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetVIPLevelUpReward();
        }
    }
}
