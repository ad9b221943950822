namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: whether it is the
    /// spirits' gala time now, and the seconds left until the spirits next refresh.
    /// </summary>
    public class GameMsg_S2C_SyncSpriteRefreshPointState : GameMsgBase
    {
        public bool m_bIsGala;
        public uint m_nRefreshLeftTime;

        public GameMsg_S2C_SyncSpriteRefreshPointState() : base(GameMsgType.MSG_S2C_SyncSpriteRefreshPointState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bIsGala);
            DataOut.PutUInt(m_nRefreshLeftTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bIsGala = DataIn.GetBool();
            m_nRefreshLeftTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncSpriteRefreshPointState();
        }
    }
}
