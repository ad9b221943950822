using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

[Serializable]
public class Item_t_default_fashion
{
    [NonSerialized]
    uint[] clothesID;
    public uint f_IndexesId;
    public string f_SetIcon;
    public string f_Model;
    public uint f_Gender;
    public string f_SetCloth;
    public string f_Action1;
    public string f_Action2;
    public string f_rewad;
    public uint[] ClothesID
    {
        get
        {
            if (clothesID != null)
            {
                return clothesID;
            }
            clothesID = GameHelper.ParseUIntsArray(f_SetCloth);
            return clothesID;
        }
    }
}

// 默认时装
public class Config_t_default_fashion : ScriptableObject
{
    Dictionary<uint, Item_t_default_fashion> m_configDic = null;
    public Dictionary<uint, Item_t_default_fashion> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_default_fashion>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_IndexesId] = one;
                }
                return m_configDic;
            }
            return m_configDic;
        }
    }

    public Item_t_default_fashion GetConfig(uint modelIndex)
    {
        if (configDic.ContainsKey(modelIndex))
        {
            return configDic[modelIndex];
        }
        return null;
    }
    public List<ClientData.ClientItemData> EliminateDefault(List<ClientData.ClientItemData> originList)
    {
        List<ClientData.ClientItemData> list = new List<ClientData.ClientItemData>();
        List<uint> originalList = new List<uint>();
        for (uint i = 1; i <= configDic.Count; i++)
        {
            foreach (uint ItemID in configDic[i].ClothesID)
            {
                originalList.Add(ItemID);
            }
        }
        bool result = false;
        foreach (ClientData.ClientItemData ClientItemData in originList)
        {
            result = false;
            for (int i = 0; i < originalList.Count; i++)
            {
                if (originalList[i] == ClientItemData.ItemID)
                {
                    result = true;
                    break;
                }
            }
            if (result == false)
            {
                list.Add(ClientItemData);
            }
        }
        return list;
    }
    public string GetGift()
    {
        if (configDic != null)
        {
            return configDic[7].f_rewad;
        }
        return null;
    }

    public string GetAction1(uint modelIndex)
    {
        if (configDic.ContainsKey(modelIndex))
        {
            return configDic[modelIndex].f_Action1;
        }
        return null;
    }

    public string GetAction2(uint modelIndex)
    {
        if (configDic.ContainsKey(modelIndex))
        {
            return configDic[modelIndex].f_Action2;
        }
        return null;
    }

    public string GetAction3(uint modelIndex)
    {
        if (configDic.ContainsKey(modelIndex))
        {
            return configDic[modelIndex].f_Action1;
        }
        return null;
    }

    public string GetAction4(uint modelIndex)
    {
        if (configDic.ContainsKey(modelIndex))
        {
            return configDic[modelIndex].f_Action1;
        }
        return null;
    }

    public Item_t_default_fashion[] Array;

    public static Config_t_default_fashion Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_default_fashion.u");

        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_default_fashion;
        });
    }
}
