namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: leaves the team; it has no fields.
    /// </summary>
    public class GameMsg_C2S_PVP_LeaveTeam : GameMsgBase
    {
        public GameMsg_C2S_PVP_LeaveTeam() : base(GameMsgType.MSG_C2S_PVP_LeaveTeam)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PVP_LeaveTeam();
        }
    }
}
