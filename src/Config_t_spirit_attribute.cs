/*
 * Stores attribute rows with an id plus name and tip keys that are localized on read, and loads
 * the table asset into the static Singleton.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_spirit_attribute
{
  /// <summary>
  /// 属性ID uint
  /// </summary>
  public uint f_AttributeID;
  /// <summary>
  /// 属性名称 string
  /// </summary>
  public string f_AttributeName_old;
  /// <summary>
  /// 属性提示 string
  /// </summary>
  public string f_AttributeTips_old;
  /// <summary>
  /// Neither property caches: each read of the name or tips calls Localization.Get with the stored
  /// key again.
  /// </summary>
  public string f_AttributeName {get{return Localization.Get(f_AttributeName_old);}}
  public string f_AttributeTips {get{return Localization.Get(f_AttributeTips_old);}}
}

public class Config_t_spirit_attribute : ScriptableObject
{
    public Item_t_spirit_attribute[] Array;

    public static Config_t_spirit_attribute Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_spirit_attribute.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_spirit_attribute;
        });
    }
}
