/// <summary>
/// Reward rows grouped by quest group, each with a cap on cumulative output.
/// Config_t_luckyroulette_reward loads them from data/t_luckyroulette_reward.u into Singleton.
/// </summary>
[System.Serializable]
public class Item_t_luckyroulette_reward
{
    public uint f_QuestGroup; //天天抽奖活动第一波组对id（同一组对的天天抽奖数据ID一致）
    public uint f_CumulativeNum; //累计产出道具最大值（个）
    public string f_Reward; //奖励ID
}


public class Config_t_luckyroulette_reward : UnityEngine.ScriptableObject
{
    public Item_t_luckyroulette_reward[] Array;
    public static Config_t_luckyroulette_reward Singleton
    {
        get;
        private set;
    }
    public static void Init()
    {
        // Every Init starts a fresh load, and the last load to finish sets Singleton.
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_luckyroulette_reward.u");
        item.Load(delegate ()
        {
            Singleton = item.AssetObj as Config_t_luckyroulette_reward;
        });
    }
}
