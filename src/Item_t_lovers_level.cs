/// <summary>
/// Maps each lovers level to its cumulative value. Config_t_lovers_level loads the rows from
/// data/t_lovers_level.u and publishes them as Singleton when loading completes.
/// </summary>
[System.Serializable]
public class Item_t_lovers_level
{
    public uint f_LoversLevel; //默契等级
    public uint f_LoversValue; //累积默契值
}


public class Config_t_lovers_level : UnityEngine.ScriptableObject
{
    public Item_t_lovers_level[] Array;
    public static Config_t_lovers_level Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_lovers_level.u");
        item.Load(delegate ()
        {
            // Null if the asset is another type.
            Singleton = item.AssetObj as Config_t_lovers_level;
        });
    }
}
