/*
 * A roulette event row with dates, male and female rewards and display rewards.
 * Config_t_luckyroulette loads the rows from data/t_luckyroulette.u into Singleton.
 */
using System;
[Serializable]
public class Item_t_luckyroulette
{
    /// <summary>
    /// The dates are strings and are not parsed in this type.
    /// </summary>
    public string f_BeginDate; //活动开始时间
    public string f_EndDate; //活动结束时间
    public string f_RewardMale; //最终物品（男）
    public string f_RewardFemale; //最终物品（女）
    public string f_ShowRewardM; //展示奖励（男）
    public string f_ShowRewardW; //展示奖励（女）
    public uint f_AllADNum; //大幸运的钻石
    public uint f_CDTime; //天天抽奖CD
}


public class Config_t_luckyroulette : UnityEngine.ScriptableObject
{
    public Item_t_luckyroulette[] Array;
    public static Config_t_luckyroulette Singleton
    {
        get;
        private set;
    }
    public static void Init()
    {
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_luckyroulette.u");
        item.Load(delegate ()
        {
            // Singleton is null until this callback runs, or if the cast fails.
            Singleton = item.AssetObj as Config_t_luckyroulette;
        });
    }
}
