/*
 * Defines a row type whose consume string becomes an unlock cost, plus a table asset indexed by
 * f_ID. Item_t_Transformation parses f_consume only on the first ListUnlockClothCellRate read and
 * keeps the result. Config_t_Transformation builds its dictionary lazily from Array and gets its
 * Singleton from the callback of an asset load started by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockClothCellRate
{
    public byte currencyType;
    public uint count; //消耗货币或者消耗的道具数量 
    public uint timeliness; //天
}

[System.Serializable]
public class Item_t_Transformation
{
    public uint f_ID; //ID
    public string f_consume; //消耗，货币类型,货币数量,天数
    public uint f_toopenup;

    private UnlockClothCellRate listUnlockClothCellRate;
    public UnlockClothCellRate ListUnlockClothCellRate
    {
        get
        {
            if (listUnlockClothCellRate == null)
            {
                listUnlockClothCellRate = new UnlockClothCellRate();
                // The string is split on commas with empty pieces dropped, so "1,,100,7" still
                // yields the fields 1, 100 and 7. A string with fewer than three fields makes the
                // read of index 2 throw.
                string[] carraySum = f_consume.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

                // Field order is currency type, count, days, so "2,500,30" gives currencyType 2,
                // count 500 and timeliness 30. A non-numeric part, or a currency type above 255,
                // makes Parse throw.
                listUnlockClothCellRate = new UnlockClothCellRate()
                {
                    timeliness = uint.Parse(carraySum[2]),
                    currencyType = byte.Parse(carraySum[0]),
                    count = uint.Parse(carraySum[1]),
                };
            }
            return listUnlockClothCellRate;
        }
    }
}
public class Config_t_Transformation : ScriptableObject
{
    private Dictionary<uint, Item_t_Transformation> m_configDic;
    public Item_t_Transformation[] Array;
    
    public Dictionary<uint,Item_t_Transformation> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_Transformation>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    // Later rows with the same f_ID replace earlier ones.
                    m_configDic[Array[i].f_ID] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_Transformation GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    public static Config_t_Transformation Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_Transformation.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_Transformation;
        });
    }
}
