using System.Collections.Generic;

namespace Modules.UI
{
    /// <summary>
    /// The challenge gather window's data from the tables: the reward preview's rows, one for
    /// each ranking of the team battle reward table.
    /// </summary>
    public static class BulimData
    {
        public static List<BulimGatherRewardRowCell> GetBulimGatherReward()
        {
            List<BulimGatherRewardRowCell> rows = new List<BulimGatherRewardRowCell>();
            foreach (Item_t_teambattle_reward item in Config_t_teambattle_reward.Singleton.Array)
            {
                BulimGatherRewardRowCell row = new BulimGatherRewardRowCell();
                row.Ranking = item.f_Ranking;
                row.Rewards = GameHelper.ParseItemList(item.f_Reward, true);
                rows.Add(row);
            }
            return rows;
        }
    }
}
