using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

public class DiscolorChannelData
{
    public int materialId;
    public int channelId;
}

[Serializable]
public class Item_t_discolor
{
    public uint consumeItemId = 0;  
    public int consumeItemCount = 0;
    private List<string> listMaterials;
    private List<DiscolorChannelData> channelData;
    public uint f_ID;
    public string f_MaterialName;
    public string f_Channel;
    public uint f_Sex;
    public string f_DyeingConsume;
    public List<DiscolorChannelData> ChannelData
    {
        get
        {
            ParseData();
            return channelData;
        }
    }
    public List<string> ListMaterials
    {
        get
        {
            ParseData();
            return listMaterials;
        }
    }
    
    public void ParseData()
    {
        channelData = new List<DiscolorChannelData>();
        listMaterials = new List<string>();
        var materials = f_MaterialName.Split('|');
        var channels = f_Channel.Split('|');

        for (int i = 0;i < materials.Length;i++)
        {
            listMaterials.Add(materials[i]);
            var channel = channels[i].Split(',');
            for (int j = 0; j < channel.Length; j++)
            {
                int chanId = 0;
                if (int.TryParse(channel[j], out chanId))
                {
                    channelData.Add(new DiscolorChannelData() { materialId = i, channelId = chanId - 1 });
                }
            }
        }
        var consumes = f_DyeingConsume.Split(',');
        consumeItemId = UInt32.Parse(consumes[0]);
        consumeItemCount = Int32.Parse(consumes[1]);
    }
    
}



public class Config_t_discolor : ScriptableObject
{
    Dictionary<uint, Item_t_discolor> m_configDic = null;
    public Dictionary<uint, Item_t_discolor> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_discolor>();
                foreach (var one in Array)
                {
                    one.ParseData();
                    m_configDic[one.f_ID] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_discolor GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        return null;
    }

    public List<Item_t_discolor> AllDiscolor
    {
        get
        {
            List<Item_t_discolor> list = new List<Item_t_discolor>();
            foreach (var one in configDic)
            {
                list.Add(one.Value);
            }
            return list;
        }
    }
    
	public Item_t_discolor[] Array;

	public static Config_t_discolor Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_discolor.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_discolor;
		});
	}
}
