namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the stars of the partner's rings together changed; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Ring_NotifyStarChange : GameMsgBase
    {
        public uint m_nCoupleRingStar;

        public GameMsg_S2C_Ring_NotifyStarChange() : base(GameMsgType.MSG_S2C_Ring_NotifyStarChange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCoupleRingStar);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCoupleRingStar = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Ring_NotifyStarChange();
        }
    }
}
