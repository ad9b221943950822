/*
 * Holds the animation card rows as a Unity asset keyed by f_id, loaded from
 * "data/t_animation_card.u" into Singleton. It also checks a card against the carried baby's
 * locked actions and filters the cards that match fixed type and player count values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_animation_card : ScriptableObject
{
    private Dictionary<uint, Item_t_animation_card> m_configDic = null;
    public Dictionary<uint, Item_t_animation_card> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_animation_card>();
                // Built once on first access; a duplicate f_id keeps the last row.
                foreach (var item in Array)
                {
                    m_configDic[item.f_id] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_animation_card[] Array;

    public Item_t_animation_card GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        return null;
    }

    /// <summary>
    /// Static, and it reads the baby carried by the ClientBaby singleton rather than this asset's
    /// data. It returns true on the first locked action equal to card.f_id, and false when the list
    /// is empty or has no match.
    /// </summary>
    public static bool IsLockedBabyAction(Item_t_animation_card card)
    {
        var baby = UnityGMClient.Network.Utility.CSingleton<ClientBaby>.Singleton.GetCarriedBaby();
        foreach (var action in baby.lockedActionList)
        {
            if (action == card.f_id)
            {
                return true;
            }

        }
        return false;
    }

    public List<Item_t_animation_card> GetAllMountCard()
    {
        List<Item_t_animation_card> ret = new List<Item_t_animation_card>();
        foreach (var card in configDic)
        {
            // Both fields must equal 2. A card with f_type 2 but f_player_count 1 is left out.
            if (card.Value.f_type == 2 && card.Value.f_player_count == 2)
            {
                ret.Add(card.Value);
            }
        }
        return ret;
    }

    #region Static
    public static Config_t_animation_card Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_animation_card.u");
        asset.Load(() => { Singleton = asset.AssetObj as Config_t_animation_card; });
    }
    #endregion
}
