/*
 * Defines exchange rows grouped by activity type, each with a lazily parsed material cost and its
 * own PlayerPrefs key. It also defines the asset that serves these rows by type, and by type plus
 * ID. GetItemsByActivityType filters Array once per type and caches the list. GetExchargeItemByID
 * builds a per-type ID dictionary on top of that list. Singleton is set by the Load callback
 * started by Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;

[System.Serializable]
public class Item_t_activity_exchange
{
    public uint f_ID;
    public uint f_Type;
    public string f_MaterialNeed;
    public string f_RewardMale;
    public string f_RewardFemale;
    public uint f_LimitNum;

    [System.NonSerialized]
    private UnityGMClient.RewardItemElem material;
    public UnityGMClient.RewardItemElem Material
    {
        get
        {
            if (material == null)
            {
                // Parsed on the first read; if ParseRewardItem returns null, the parse is repeated
                // on the next read.
                material = GameHelper.ParseRewardItem(this.f_MaterialNeed);
            }

            return material;
        }
    }

    [System.NonSerialized]
    private string playerPrefsKey;
    public string PlayerPrefsKey
    {
        get
        {
            if (string.IsNullOrEmpty(playerPrefsKey))
            {
                // For example, ID 12 gives "UI_IdolActivity_ExchargeItem_12".
                playerPrefsKey = "UI_IdolActivity_ExchargeItem_" + f_ID.ToString();
            }
            
            return playerPrefsKey;
        }
    }
}
public class Config_t_activity_exchange : ScriptableObject
{
    [System.NonSerialized]
    private Dictionary<uint, List<Item_t_activity_exchange>> dict;
    [System.NonSerialized]
    private Dictionary<uint, Dictionary<uint, Item_t_activity_exchange>> tempDict;
    public Item_t_activity_exchange[] Array;
    
    public List<Item_t_activity_exchange> GetItemsByActivityType(uint activityType)
    {
        if(dict == null)
        {
            dict = new Dictionary<uint, List<Item_t_activity_exchange>>();
        }

        if (dict.ContainsKey(activityType))
        {
            return dict[activityType];
        }

        List<Item_t_activity_exchange> restultlist = new List<Item_t_activity_exchange>();

        for (int i = 0, max = Array.Length; i < max; i ++)
        {
            if (Array[i].f_Type == activityType)
            {
                restultlist.Add(Array[i]);
            }
        }

        // An empty list is cached as well. Callers receive the shared cached list, so changing it
        // changes later results for that type.
        dict[activityType] = restultlist;

        return dict[activityType];
    }

    public Item_t_activity_exchange GetExchargeItemByID(uint activityType, uint id)
    {
        if (tempDict == null)
        {
            tempDict = new Dictionary<uint, Dictionary<uint, Item_t_activity_exchange>>();
        }

        if (!tempDict.ContainsKey(activityType))
        {
            Dictionary<uint, Item_t_activity_exchange> local_dict = new Dictionary<uint, Item_t_activity_exchange>();

            List<Item_t_activity_exchange> local_list = GetItemsByActivityType(activityType);

            foreach (var resultItem in local_list)
            {
                // A repeated f_ID within one type keeps the last row.
                local_dict[resultItem.f_ID] = resultItem;
            }

            tempDict[activityType] = local_dict;
        }

        // Unlike the GetConfig methods of the other tables, an ID missing for that type throws
        // KeyNotFoundException instead of returning null.
        return tempDict[activityType][id];
    }
    public static Config_t_activity_exchange Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_exchange.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_exchange;
        });
    }
}
