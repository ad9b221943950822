namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: runs the spirit sports meeting.
    /// </summary>
    public class GameMsg_C2S_Sprite_DoSportsMeeting : GameMsgBase
    {
        public GameMsg_C2S_Sprite_DoSportsMeeting() : base(GameMsgType.MSG_C2S_Sprite_DoSportsMeeting)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_DoSportsMeeting();
        }
    }
}
