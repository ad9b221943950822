/*
 * Holds the limited-time purchase table as a Unity asset, indexed by f_Id, with GetConfig
 * returning null for an unknown ID. Singleton is set by the Load callback started by Init and
 * stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_activity_Limitedtimepurchase : ScriptableObject
{
    private Dictionary<uint, Item_t_activity_Limitedtimepurchase> m_configDic;
    public Item_t_activity_Limitedtimepurchase[] Array;
    
    public Dictionary<uint,Item_t_activity_Limitedtimepurchase> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic =  new Dictionary<uint, Item_t_activity_Limitedtimepurchase>();
                // Built once on first access. A repeated f_Id keeps the last row, and rows added
                // to Array later are not indexed.
                int length = Array.Length;
                for (int i = 0; i < length; i++)
                {
                    m_configDic[Array[i].f_Id] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activity_Limitedtimepurchase GetConfig(uint id)
    {
        if (!configDic.ContainsKey(id))
        {
            return null;
        }
        return configDic[id];
    }


    /// <summary>
    /// Shared instance read by callers; it is also null if the loaded asset is not this type.
    /// </summary>
    public static Config_t_activity_Limitedtimepurchase Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_Limitedtimepurchase.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_Limitedtimepurchase;
        });
    }
}
