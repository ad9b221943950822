namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request for the paid scenes' tickets; it has no fields.
    /// </summary>
    public class GameMsg_C2S_WorldTour_GetScenePay : GameMsgBase
    {
        public GameMsg_C2S_WorldTour_GetScenePay() : base(GameMsgType.MSG_C2S_WorldTour_GetScenePay)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_GetScenePay();
        }
    }
}
