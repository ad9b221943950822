/// <summary>
/// Holds three shown item IDs per entry. Config_t_item_show loads these rows from
/// data/t_item_show.u and sets Singleton when the load callback runs.
/// </summary>
[System.Serializable]
public class Item_t_item_show
{
    public uint f_ItemShowID; //道具展现编号
    public uint f_ItemIDOne; //展示道具ID1
    public uint f_ItemIDTwo; //展示道具ID2
    public uint f_ItemIDThree; //展示道具ID3
}


public class Config_t_item_show : UnityEngine.ScriptableObject
{
    public Item_t_item_show[] Array;
    public static Config_t_item_show Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_item_show.u");
        item.Load(delegate ()
        {
            // The as cast yields null if the asset is not this type.
            Singleton = item.AssetObj as Config_t_item_show;
        });
    }
}
