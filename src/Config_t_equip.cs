using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

[Serializable]
public class Item_t_equip
{
    byte skinColor_r = 150;
    byte skinColor_g = 150;
    byte skinColor_b = 150;
    byte[] skinColor;

    public uint f_ItemID;
    public string f_Name {
        get {
            return Localization.Get(f_Name_old);
        }
    }
    public string f_Name_old;
    public string f_Model;
    public ushort f_CanAction;
    public ushort f_EnterAction;
    public string f_EnterEffect;
    public ushort f_StandbyAction;
    public ushort f_RestAction;
    public byte f_RidePosition;
    public ushort f_FaceType;
    public string f_SkinValue;
    public float f_Speed;
    public ushort f_CanEffect;
    public ushort f_FollowingFody;
    public string f_PutonEffAudio;
    public string f_MoveEffAudio;
    public uint f_SuitID;
    public ushort f_SpicialAction;
    public uint f_DefaultRotation;
    public uint f_GroupID;

    public byte SkinColor_R
    {
        get
        {
            if (skinColor == null)
            {
                if (!string.IsNullOrEmpty(f_SkinValue))
                {
                    var str = f_SkinValue.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        skinColor_r = byte.Parse(str[0]);
                        skinColor_g = byte.Parse(str[1]);
                        skinColor_b = byte.Parse(str[2]);
                    }
                    catch(Exception e)
                    {
                        Debug.LogWarning("Invalid skin color format:" + f_SkinValue + ", exception:" + e.Message);
                    }
                }
                skinColor = new byte[3];
                skinColor[0] = skinColor_r;
                skinColor[1] = skinColor_g;
                skinColor[2] = skinColor_b;
            }
            return skinColor_r;
        }
    }

    public byte SkinColor_G
    {
        get
        {
            if (skinColor == null)
            {
                if (!string.IsNullOrEmpty(f_SkinValue))
                {
                    var str = f_SkinValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        skinColor_r = byte.Parse(str[0]);
                        skinColor_g = byte.Parse(str[1]);
                        skinColor_b = byte.Parse(str[2]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("Invalid skin color format:" + f_SkinValue + ", exception:" + e.Message);
                    }
                }
                skinColor = new byte[3];
                skinColor[0] = skinColor_r;
                skinColor[1] = skinColor_g;
                skinColor[2] = skinColor_b;
            }
            return skinColor_g;
        }
    }

    public byte SkinColor_B
    {
        get
        {
            if (skinColor == null)
            {
                if (!string.IsNullOrEmpty(f_SkinValue))
                {
                    var str = f_SkinValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        skinColor_r = byte.Parse(str[0]);
                        skinColor_g = byte.Parse(str[1]);
                        skinColor_b = byte.Parse(str[2]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("Invalid skin color format:" + f_SkinValue + ", exception:" + e.Message);
                    }
                }
                skinColor = new byte[3];
                skinColor[0] = skinColor_r;
                skinColor[1] = skinColor_g;
                skinColor[2] = skinColor_b;
            }
            return skinColor_b;
        }
    }

    public bool IsSuit
    {
        get
        {
            return f_SuitID != 0;
        }
    }

    public bool IsGroup
    {
        get
        {
            return f_GroupID != 0;
        }
    }
}

public class Config_t_equip : ScriptableObject
{
    Dictionary<uint, Item_t_equip> m_configDic = null;
    public Dictionary<uint, Item_t_equip> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_equip>();
                m_suitDic = new Dictionary<uint, List<Item_t_equip>>();
                m_groupDic = new Dictionary<uint, List<Item_t_equip>>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_ItemID] = one;
                    if (one.IsSuit)
                    {
                        if (!m_suitDic.ContainsKey(one.f_SuitID))
                        {
                            m_suitDic[one.f_SuitID] = new List<Item_t_equip>();
                        }
                        m_suitDic[one.f_SuitID].Add(one);
                    }
                    if (one.IsGroup)
                    {
                        if (!m_groupDic.ContainsKey(one.f_GroupID))
                        {
                            m_groupDic[one.f_GroupID] = new List<Item_t_equip>();
                        }
                        m_groupDic[one.f_GroupID].Add(one);
                    }
                }
            }
            return m_configDic;
        }
    }

    public Item_t_equip GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        if (key != 0)
        {
            Debug.LogError(string.Format("<color=#00EAFF>t_equip</color>  not find f_ItemID:{0}", key));
        }

        return null;
    }

    Dictionary<uint, List<Item_t_equip>> m_suitDic = null;
    public List<Item_t_equip> GetSuit(uint key)
    {
        if (configDic != null && m_suitDic.ContainsKey(key))
        {
            return m_suitDic[key]; 
        }
        return null;
    }
    Dictionary<uint, List<Item_t_equip>> m_groupDic = null;
    public List<Item_t_equip> GetGroup(uint key)
    {
        if (m_groupDic.ContainsKey(key))
        {
            return m_groupDic[key];
        }
        return null;
    }
	public Item_t_equip[] Array;

	public static Config_t_equip Singleton
	{
		get;
		private set;
	}

	public static void Init()
	{
		LoadFromBundle ();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem ("data/t_equip.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_equip;
		});
	}
}
