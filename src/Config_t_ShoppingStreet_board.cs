/*
 * Holds the rows of the shopping street board table as a Unity asset and looks them up by f_ID.
 * Init asks Common.NormalAssetItem to load the asset, and the Load callback sets Singleton.
 * Singleton therefore stays null until that callback has run, and it is also null if the loaded
 * object is not this type. configDic and GetConfig then read the shared Array.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_ShoppingStreet_board : ScriptableObject
{
    private Dictionary<uint, Item_t_ShoppingStreet_board> m_configDic;
    public Item_t_ShoppingStreet_board[] Array;
    
    public Dictionary<uint,Item_t_ShoppingStreet_board> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_ShoppingStreet_board>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    // The index is built once, on first access. With duplicate f_ID values the
                    // later row overwrites the earlier one, and changes made to Array afterwards
                    // are not seen.
                    m_configDic[Array[i].f_ID] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_ShoppingStreet_board GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }


    public static Config_t_ShoppingStreet_board Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_ShoppingStreet_board.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_ShoppingStreet_board;
        });
    }
}
