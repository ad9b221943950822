namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Queued by the link itself when a connect attempt ends; never sent on the wire.
    /// </summary>
    public class GameMsg_Connect : GameMsgBase
    {
        public bool m_bSucceed;

        public GameMsg_Connect(bool succeed) : base(GameMsgType.MSG_System_Connect)
        {
            m_bSucceed = succeed;
        }
    }
}
