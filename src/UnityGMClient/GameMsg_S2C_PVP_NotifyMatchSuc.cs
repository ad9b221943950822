namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server: the team's match is found; it has no fields.
    /// </summary>
    public class GameMsg_S2C_PVP_NotifyMatchSuc : GameMsgBase
    {
        public GameMsg_S2C_PVP_NotifyMatchSuc() : base(GameMsgType.MSG_S2C_PVP_NotifyMatchSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PVP_NotifyMatchSuc();
        }
    }
}
