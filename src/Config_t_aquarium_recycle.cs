using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;

[Serializable]
public class Item_t_aquarium_recycle
{
    public uint f_FishID = 0;

    public string f_Reward;

    public GameHelper.RewardItem GetRecycleItem()
    {
        string[] tmpArr = f_Reward.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        GameHelper.RewardItem item = new GameHelper.RewardItem();
        if (tmpArr != null && tmpArr.Length > 0)
        {
            item.ItemID = UInt32.Parse(tmpArr[0]);
            item.ItemCount = int.Parse(tmpArr[1]);
            item.HoldTime = long.Parse(tmpArr[2]);
        }

        return item;
    }
}


#if UNITY_EDITOR
/// <summary>
/// 配置文件：c:\svn\DailyDev\Script\Design\策划配置表\t_aquarium_recycle.txt
/// </summary>
[CreateAssetMenu(fileName = "Config_t_aquarium_recycle", menuName = "CreateConfigs/Config_t_aquarium_recycle", order = 1)]
#endif
public class Config_t_aquarium_recycle : ScriptableObject
{
    private Dictionary<uint, Item_t_aquarium_recycle> m_configDic = null;
    public Dictionary<uint, Item_t_aquarium_recycle> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_aquarium_recycle>();
                foreach (var item in Array)
                {
                    m_configDic[item.f_FishID] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_aquarium_recycle[] Array;

    public Item_t_aquarium_recycle GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_aquarium_recycle Singleton { get; private set; }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }

    /// <summary>
    /// 从AssetBundle中加载
    /// </summary>
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_aquarium_recycle.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_aquarium_recycle;
        });
    }
    #endregion
}
