namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server: the shop's goods after a refresh, as a shop's list gives them.
    /// </summary>
    public class GameMsg_S2C_WorldTour_ExchangeRefreshRes : GameMsg_S2C_WorldTour_GetExchangeListRes
    {
        public GameMsg_S2C_WorldTour_ExchangeRefreshRes() : base(GameMsgType.MSG_S2C_WorldTour_ExchangeRefreshRes)
        {
        }

        public static new GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_ExchangeRefreshRes();
        }
    }
}
