/*
 * Defines player-match rows (match count, wait time in seconds, robot quality string) and loads
 * the table asset into the static Singleton.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_match_rule
{
  /// <summary>
  /// 玩家匹配人数 uint
  /// </summary>
  public uint f_MatchNumber;
  /// <summary>
  /// 玩家匹配时间(秒) uint
  /// </summary>
  public uint f_MatchTime;
  /// <summary>
  /// 机器人品质 string
  /// </summary>
  public string f_RobotQuality;
}

public class Config_t_match_rule : ScriptableObject
{
    public Item_t_match_rule[] Array;

    public static Config_t_match_rule Singleton { get; private set; }
    /// <summary>
    /// Init only starts the load, so callers must not read Singleton before the Load callback has
    /// assigned it.
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_match_rule.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_match_rule;
        });
    }
}
