namespace ClientData
{
    /// <summary>
    /// 派对游戏: a party room's game once it has ended: who scored best, and the diamonds and gold
    /// the host put up that the winner takes.
    /// </summary>
    public class ClientPartyGame
    {
        public uint maxScoreID;
        public uint rewardGem;
        public uint rewardGold;
    }
}
