using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The rankings the client holds: the rank hall's players.
    /// </summary>
    public class ClientRank : CSingleton<ClientRank>
    {
        public RankHallData CurrRankData = new RankHallData();
    }
}
