/// <summary>
/// Maps a rank and a sacrifice rank to a reward string.
/// </summary>
[System.Serializable]
public class Item_t_god_rank_reward
{
    public uint f_RankIndex; //排行名次
    public uint f_SacrificeRank; //祭祀堂排行名次
    public string f_RankRewards; //奖励物品
}
