namespace ClientData
{
    /// <summary>
    /// One row of the popularity ranking.
    /// </summary>
    public class PopularityRankData
    {
        public uint _Ranking;
        public uint _RoleID;
        public uint _PopularityValue;
        public OtherPlayerInfo _OtherPlayer;
    }
}
