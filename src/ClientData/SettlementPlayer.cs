namespace ClientData
{
    /// <summary>
    /// 结算的一个舞者: a dancer's result at the end of a dance: who and in which room place, the
    /// score and grade, how many notes of each level, the best combo, the place among the dancers
    /// and, in a couple dance, the love earned.
    /// </summary>
    public class SettlementPlayer
    {
        public uint roleId;
        public string name = "";
        public Sex_Type sexType;
        public RoomPlayerData playerData;
        public int score;
        public eSettlementLevel level = eSettlementLevel.D;
        /// <summary>1 for the best score.</summary>
        public int rank;
        public int perfectCount;
        public int greatCount;
        public int coolCount;
        public int badCount;
        public int missCount;
        public int comboCount;
        public int loveValue;
    }
}
