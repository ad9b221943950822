/// <summary>
/// Pairs each tab with its unlock level. Config_t_gain_quest_obtain_tab loads the rows from
/// data/t_gain_quest_obtain_tab.u and sets Singleton in the load callback.
/// </summary>
[System.Serializable]
public class Item_t_gain_quest_obtain_tab
{
    public uint f_Tab; //分页
    public uint f_LevelLock; //使用等级解锁
}


public class Config_t_gain_quest_obtain_tab : UnityEngine.ScriptableObject
{
    public Item_t_gain_quest_obtain_tab[] Array;
    public static Config_t_gain_quest_obtain_tab Singleton
    {
        get;
        private set;
    }
    /// <summary>
    /// Each call starts a new load, which reassigns Singleton when it finishes.
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_gain_quest_obtain_tab.u");
        item.Load(delegate ()
        {
            Singleton = item.AssetObj as Config_t_gain_quest_obtain_tab;
        });
    }
}
