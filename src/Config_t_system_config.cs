using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

/// <summary>
/// System settings keyed by f_id. The named settings are the rows whose f_ClassName names them,
/// parsed as f_ClassNameType says.
/// </summary>
public class Config_t_system_config : ScriptableObject
{
    private Dictionary<uint, Item_t_system_config> m_configDic;
    public Item_t_system_config[] Array;

    public Dictionary<uint, Item_t_system_config> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_system_config>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_id] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_id. Returns null when it is missing.
    /// </summary>
    public Item_t_system_config GetConfig(uint id)
    {
        Item_t_system_config config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// One step of the combo bonus: past combo, notes score ratio percent.
    /// </summary>
    public struct BubbleComboRatio
    {
        public uint combo;
        public uint ratio;
    }

    Dictionary<string, Item_t_system_config> m_classDic;

    /// <summary>
    /// The f_value of the row whose f_ClassName is name; null when there is none.
    /// </summary>
    string GetValue(string name)
    {
        if (m_classDic == null)
        {
            m_classDic = new Dictionary<string, Item_t_system_config>();
            for (int i = 0; i < Array.Length; i++)
            {
                if (!string.IsNullOrEmpty(Array[i].f_ClassName))
                    m_classDic[Array[i].f_ClassName] = Array[i];
            }
        }
        Item_t_system_config config;
        return m_classDic.TryGetValue(name, out config) ? config.f_value : null;
    }

    uint GetUint(string name)
    {
        string value = GetValue(name);
        return string.IsNullOrEmpty(value) ? 0 : uint.Parse(value);
    }

    float GetFloat(string name)
    {
        string value = GetValue(name);
        return string.IsNullOrEmpty(value) ? 0f : float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A '|'-separated list of floats.
    /// </summary>
    float[] GetFloats(string name)
    {
        string value = GetValue(name) ?? string.Empty;
        string[] parts = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        float[] result = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
            result[i] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
        return result;
    }

    /// <summary>
    /// '|'-separated "combo,ratio" steps, in ascending combo.
    /// </summary>
    BubbleComboRatio[] GetComboRatios(string name)
    {
        string value = GetValue(name) ?? string.Empty;
        string[] parts = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        BubbleComboRatio[] result = new BubbleComboRatio[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            string[] pair = parts[i].Split(',');
            result[i].combo = uint.Parse(pair[0]);
            result[i].ratio = uint.Parse(pair[1]);
        }
        return result;
    }

    public float[] BubbleJudgeRange { get { return GetFloats("BubbleJudgeRange"); } }
    public BubbleComboRatio[] BubbleComboRank { get { return GetComboRatios("BubbleComboRank"); } }
    public uint SingleNotePoint { get { return GetUint("SingleNotePoint"); } }
    public uint DoubleNotePoint { get { return GetUint("DoubleNotePoint"); } }
    public uint LongNotePoint { get { return GetUint("LongNotePoint"); } }
    public uint SlideNotePoint { get { return GetUint("SlideNotePoint"); } }
    public uint BubbleBadRatio { get { return GetUint("BubbleBadRatio"); } }
    public uint BubbleCoolRatio { get { return GetUint("BubbleCoolRatio"); } }
    public uint BUbbleGreateRatio { get { return GetUint("BUbbleGreateRatio"); } }
    public uint BubblePerfectRatio { get { return GetUint("BubblePerfectRatio"); } }
    public uint BubbleCritNoteRatio { get { return GetUint("BubbleCritNoteRatio"); } }
    public uint BubbleCritNoteScore { get { return GetUint("BubbleCritNoteScore"); } }
    public uint BubbleCritRoundRatio { get { return GetUint("BubbleCritRoundRatio"); } }
    public float SlideNoteLimitTime { get { return GetFloat("SlideNoteLimitTime"); } }
    public float[] VOSJudgeRange { get { return GetFloats("VOSJudgeRange"); } }
    public BubbleComboRatio[] VOSComboRank { get { return GetComboRatios("VOSComboRank"); } }
    public uint VOSSingleNotePoint { get { return GetUint("VOSSingleNotePoint"); } }
    public uint VOSDoubleNotePoint { get { return GetUint("VOSDoubleNotePoint"); } }
    public uint VOSLongNotePoint { get { return GetUint("VOSLongNotePoint"); } }
    public uint VOSSlideNotePoint { get { return GetUint("VOSSlideNotePoint"); } }
    public uint VOSBadRatio { get { return GetUint("VOSBadRatio"); } }
    public uint VOSCoolRatio { get { return GetUint("VOSCoolRatio"); } }
    public uint VOSGreateRatio { get { return GetUint("VOSGreateRatio"); } }
    public uint VOSPerfectRatio { get { return GetUint("VOSPerfectRatio"); } }
    public uint VOSCritNoteRatio { get { return GetUint("VOSCritNoteRatio"); } }
    public uint VOSCritNoteScore { get { return GetUint("VOSCritNoteScore"); } }
    public uint VOSCritRoundRatio { get { return GetUint("VOSCritRoundRatio"); } }
    public int ChatCharLimit { get { return (int)GetUint("ChatCharLimit"); } }
    public uint VipLevelAntiKick { get { return GetUint("VipLevelAntiKick"); } }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_system_config Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_system_config.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_system_config;
        });
    }
}
