using UnityEngine;
using Common;

/// <summary>
/// Help entries; the name and description are keys, while the icon and value strings are used as
/// stored.
/// </summary>
[System.Serializable]
public class Item_t_master_tips
{
  /// <summary>
  /// 帮助ID uint
  /// </summary>
  public uint f_ID;
  /// <summary>
  /// 名称 string
  /// </summary>
  public string f_Name_old;
  /// <summary>
  /// 图标 string
  /// </summary>
  public string f_IconName;
  /// <summary>
  /// 对应值 string
  /// </summary>
  public string f_Value;
  /// <summary>
  /// 描述 string
  /// </summary>
  public string f_Desc_old;
  /// <summary>
  /// Both texts are translated on every read, so callers see the current language.
  /// </summary>
  public string f_Name {get{return Localization.Get(f_Name_old);}}
  public string f_Desc {get{return Localization.Get(f_Desc_old);}}
}

/// <summary>
/// Becomes readable only after the asynchronous bundle load finishes.
/// </summary>
public class Config_t_master_tips : ScriptableObject
{
    public Item_t_master_tips[] Array;

    public static Config_t_master_tips Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_master_tips.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_master_tips;
        });
    }
}
