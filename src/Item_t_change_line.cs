/// <summary>
/// Maps a line ID to a line name. Config_t_change_line loads the row array from
/// data/t_change_line.u and exposes it through Singleton after the load callback fires.
/// </summary>
[System.Serializable]
public class Item_t_change_line
{
    public uint f_LineID; //线路编号
    public string f_LineName; //线路中文名（通线表fromcode）
}


public class Config_t_change_line : UnityEngine.ScriptableObject
{
    public Item_t_change_line[] Array;
    public static Config_t_change_line Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_change_line.u");
        item.Load(delegate ()
        {
            // If the cast fails, Singleton is null.
            Singleton = item.AssetObj as Config_t_change_line;
        });
    }
}
