/*
 * Defines idol road chapter rows and the table that serves them by f_ChapterID. A chapter turns
 * its '|'-separated string columns into cached lists on first read. Level IDs are looked up in
 * Config_t_idolroad_level, and reward and cost strings are parsed through GameHelper.ParseRewards.
 * The _M columns feed the Male properties and the _W columns feed the Female ones. The first and
 * last event IDs come from the chapter's ordered levels.
 */
using System;
using System.Collections.Generic;
using Common;

[Serializable]
public class Item_t_idolroad_chapter
{
    /// <summary>
    /// Not serialized, so it is rebuilt on first read after load, and then kept even if
    /// Config_t_idolroad_level changes.
    /// </summary>
    [NonSerialized]
    List<Item_t_idolroad_level> sortedLevelList = null;

    public uint f_ChapterID;
    public string f_ChapterName_old;
    public string f_Chapter_Res;
    public string f_LevelID_List;
    public string f_EventNum_M;
    public string f_Rewards_M;
    public string f_Costs_M;
    public string f_EventNum_W;
    public string f_Rewards_W;
    public string f_Costs_W;

    /// <summary>
    /// Takes FirstEventID from the first level listed, or 0 when the chapter resolves no levels.
    /// </summary>
    public uint FirstLevelAndEvent
    {
        get
        {
            if (SortedLevelList.Count > 0)
            {
                return SortedLevelList[0].FirstEventID;
            }
            return 0;
        }
    }

    /// <summary>
    /// Takes LastEventID from the last level listed, or 0 when there are none.
    /// </summary>
    public uint LastLevelAndEvent
    {
        get
        {
            if (SortedLevelList.Count > 0)
            {
                return SortedLevelList[SortedLevelList.Count - 1].LastEventID;
            }
            return 0;
        }
    }


    public List<Item_t_idolroad_level> SortedLevelList
    {
        get
        {
            if(sortedLevelList==null)
            {
                sortedLevelList = new List<Item_t_idolroad_level>();
                // Levels keep the order written in f_LevelID_List and are not sorted here. An
                // empty string splits into one empty entry, which uint.Parse rejects with
                // FormatException.
                string[] levelArray = f_LevelID_List.Split('|');
                for (int i = 0, iLen = levelArray.Length; i < iLen; i++)
                {
                    uint levelId = uint.Parse(levelArray[i]);
                    // Config_t_idolroad_level must be loaded before the first read, since its
                    // Singleton is used directly.
                    Item_t_idolroad_level levelConfig = Config_t_idolroad_level.Singleton.GetItemById(levelId);
                    // IDs with no level row are skipped, so the list can be shorter than the
                    // string, and it may be empty.
                    if (levelConfig != null)
                    {
                        sortedLevelList.Add(levelConfig);
                    }
                }
            }
            return sortedLevelList;
        }
    }

    [NonSerialized]
    List<uint> maleGetRewardConditionList = null;
    public List<uint> MaleGetRewardConditionList
    {
        get
        {
            if (maleGetRewardConditionList == null)
            {
                maleGetRewardConditionList = new List<uint>();
                // f_EventNum_M holds '|'-separated numbers, e.g. "5|10|20" gives [5, 10, 20]. An
                // empty or non-numeric entry throws FormatException.
                string[] conditions = f_EventNum_M.Split('|');
                for (int i = 0, iLen = conditions.Length; i < iLen; i++)
                {
                    maleGetRewardConditionList.Add(uint.Parse(conditions[i]));
                }
            }
            return maleGetRewardConditionList;
        }
    }

    [NonSerialized]
    List<GameHelper.RewardItem> maleRewardList = null;
    public List<GameHelper.RewardItem> MaleRewardList
    {
        get
        {
            if (maleRewardList == null)
            {
                // Parsed once. Later reads return the same list object.
                maleRewardList = GameHelper.ParseRewards(f_Rewards_M);
            }
            return maleRewardList;
        }
    }

    [NonSerialized]
    List<GameHelper.RewardItem> maleExchangeComsumeList = null;
    public List<GameHelper.RewardItem> MaleExchangeComsumeList
    {
        get
        {
            if (maleExchangeComsumeList == null)
            {
                maleExchangeComsumeList = GameHelper.ParseRewards(f_Costs_M);
            }
            return maleExchangeComsumeList;
        }
    }

    [NonSerialized]
    List<uint> femaleGetRewardConditionList = null;
    public List<uint> FemaleGetRewardConditionList
    {
        get
        {
            if (femaleGetRewardConditionList == null)
            {
                femaleGetRewardConditionList = new List<uint>();
                // Same format and rules as the _M condition column.
                string[] conditions = f_EventNum_W.Split('|');
                for (int i = 0, iLen = conditions.Length; i < iLen; i++)
                {
                    femaleGetRewardConditionList.Add(uint.Parse(conditions[i]));
                }
            }
            return femaleGetRewardConditionList;

        }
    }

    [NonSerialized]
    List<GameHelper.RewardItem> femaleRewardList = null;
    public List<GameHelper.RewardItem> FemaleRewardList
    {
        get
        {
            if (femaleRewardList == null)
            {
                femaleRewardList = GameHelper.ParseRewards(f_Rewards_W);
            }
            return femaleRewardList;
        }
    }

    [NonSerialized]
    List<GameHelper.RewardItem> feMaleExchangeComsumeList = null;
    public List<GameHelper.RewardItem> FemaleExchangeComsumeList
    {
        get
        {
            if (feMaleExchangeComsumeList == null)
            {
                feMaleExchangeComsumeList = GameHelper.ParseRewards(f_Costs_W);
            }
            return feMaleExchangeComsumeList;
        }
    }

    public string f_ChapterName
    {
        get
        {
            return Localization.Get(f_ChapterName_old);
        }
    }
}

public class Config_t_idolroad_chapter : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_idolroad_chapter> configDict = null;
    public Item_t_idolroad_chapter[] Array;

    //外部调用
    public Dictionary<uint, Item_t_idolroad_chapter> ConfigDict
    {
        get
        {
            if (configDict == null)
            {
                configDict = new Dictionary<uint, Item_t_idolroad_chapter>();
                foreach (var config in Array)
                {
                    // Assigns by indexer, so if two rows share f_ChapterID the later one replaces
                    // the earlier.
                    configDict[config.f_ChapterID] = config;
                }
            }
            return configDict;
        }
    }

    /// <summary>
    /// Returns null for an unknown chapter ID instead of throwing.
    /// </summary>
    public Item_t_idolroad_chapter GetConfigById(uint id)
    {
        if (ConfigDict.ContainsKey(id))
        {
            return ConfigDict[id];
        }
        return null;
    }

    public static Config_t_idolroad_chapter Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_idolroad_chapter.u");
        item.Load(() =>
        {
            // Singleton stays null until this callback runs, or if the loaded asset is not this
            // type.
            Singleton = item.AssetObj as Config_t_idolroad_chapter;
        });
    }
}
