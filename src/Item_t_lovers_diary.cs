/// <summary>
/// Diary rows that pair a period in days with a value. Config_t_lovers_diary loads them from
/// data/t_lovers_diary.u into Singleton through the load callback.
/// </summary>
[System.Serializable]
public class Item_t_lovers_diary
{
    public uint f_ID; //积分编号
    public uint f_Frequency; //周期（天）
    public uint f_LoversValue; //默契值
}


public class Config_t_lovers_diary : UnityEngine.ScriptableObject
{
    public Item_t_lovers_diary[] Array;
    public static Config_t_lovers_diary Singleton
    {
        get;
        private set;
    }
    public static void Init()
    {
        // Singleton stays unset until that load calls back.
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_lovers_diary.u");
        item.Load(delegate ()
        {
            Singleton = item.AssetObj as Config_t_lovers_diary;
        });
    }
}
