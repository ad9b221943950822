/*
 * Holds per-task hint rows whose text is a localization key, and loads the table into Singleton
 * from the bundle.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_quest_hint
{
  /// <summary>
  /// 任务ID uint
  /// </summary>
  public uint f_TaskID;
  /// <summary>
  /// 任务提示文本 string
  /// </summary>
  public string f_TaskHint_old;
  /// <summary>
  /// Looked up on every read, so it follows the language active at that moment; f_TaskHint_old
  /// keeps the raw key.
  /// </summary>
  public string f_TaskHint {get{return Localization.Get(f_TaskHint_old);}}
}

public class Config_t_quest_hint : ScriptableObject
{
    public Item_t_quest_hint[] Array;

    public static Config_t_quest_hint Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_quest_hint.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_quest_hint;
        });
    }
}
