namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: claims a dance ball gift with the role's ball points (the answer is the ball's state); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_GetGift : GameMsgBase
    {
        public uint m_nRewardID;

        public GameMsg_C2S_DanceParty_GetGift() : base(GameMsgType.MSG_C2S_DanceParty_GetGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRewardID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRewardID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_GetGift();
        }
    }
}
