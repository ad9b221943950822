/// <summary>
/// One billboard row. Config_t_blindbox_billboard loads an array of these rows from
/// data/t_blindbox_billboard.u into a static Singleton.
/// </summary>
[System.Serializable]
public class Item_t_blindbox_billboard
{
    public uint f_BillboardID; //公告
    public string f_AdvertisingPicture; //广告牌图片
    public ushort f_Link; //跳转链接
    public string f_UpTime; //上架时间
    public string f_DownTime; //下架时间
}


public class Config_t_blindbox_billboard : UnityEngine.ScriptableObject
{
    public Item_t_blindbox_billboard[] Array;
    /// <summary>
    /// Singleton stays unset until the load callback runs. Its setter is private, so in this class
    /// only LoadFromBundle assigns it.
    /// </summary>
    public static Config_t_blindbox_billboard Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_blindbox_billboard.u");
        item.Load(delegate ()
        {
            Singleton = item.AssetObj as Config_t_blindbox_billboard;
        });
    }
}
