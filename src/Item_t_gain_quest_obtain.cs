/// <summary>
/// One outfit entry per tab with sex group, suit group, localized name and unlock level.
/// Config_t_gain_quest_obtain loads all rows from data/t_gain_quest_obtain.u into Singleton.
/// </summary>
[System.Serializable]
public class Item_t_gain_quest_obtain
{
    public uint f_Tab; //分页
    public uint f_SexGroup; //男女组浏览性别
    public uint f_SuitGroup; //服装固定怪物
    public string f_SuitName_old; //服装名称
    public string f_SuitName => Localization.Get(f_SuitName_old);
    public uint f_SuitLevelLock; //使用等级解锁
}


public class Config_t_gain_quest_obtain : UnityEngine.ScriptableObject
{
    public Item_t_gain_quest_obtain[] Array;
    public static Config_t_gain_quest_obtain Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_gain_quest_obtain.u");
        item.Load(delegate ()
        {
            // Singleton stays null until this callback runs, and is null if the asset is another
            // type.
            Singleton = item.AssetObj as Config_t_gain_quest_obtain;
        });
    }
}
