/*
 * Describes the skills used in star sign challenge stages, indexed by f_SkillID in
 * Config_t_star_sign_skill. Three judge-range properties each turn one '|'-separated interval
 * string into a float array on first read and cache it. The cache fields start as empty arrays, so
 * an empty array rather than null means the string has not been parsed. The name and description
 * are localization keys that are resolved on every read. The table becomes available through
 * Singleton once the Load callback started by Init has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;
using LitJson;
using iGUI;
using ClientData;
using XEvent;
using UnityGMClient.Network.Utility;

/// <summary>
/// 闯关技能id
/// </summary>
[Serializable]
public class Item_t_star_sign_skill
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public uint f_SkillID;
    /// <summary>
    /// 技能名 旧的直接填写名称
    /// </summary>
    public string f_SkillName_old;
    /// <summary>
    /// 技能图标
    /// </summary>
    public string f_SkillIcon;
    /// <summary>
    /// 技能描述 旧的直接填写名称
    /// </summary>
    public string f_SkillIllustration_old;
    /// <summary>
    /// 技能类型 1
    /// </summary>
    public ushort f_SkillType;
    /// <summary>
    /// 执行效果代码
    /// </summary>
    public uint f_SkillEffect;
    /// <summary>
    /// 狂热奔放/狂热品尝/狂热自由系数
    /// </summary>
    public uint f_FrenzyCoefficient;
    /// <summary>
    /// 狂热品鉴作用类型（col）
    /// </summary>
    public string f_CrazyDetermineWeight;
    /// <summary>
    /// 冷淡烹饪名作用类型系数
    /// </summary>
    public uint f_WeakCoefficient;
    /// <summary>
    /// 冷淡烹饪名距离最高通过分判定区间几百之下，最低通过分判定区间几百之间
    /// </summary>
    public string f_LaymanDetermineIntervalBB;
    /// <summary>
    /// 冷淡烹饪名AU角距离最高通过分判定区间几百之下，最低通过分判定区间几百之间
    /// </summary>
    public string f_LaymanDetermineIntervalAU;
    /// <summary>
    /// 冷淡烹饪名距离最高通过分判定区间几百之下，最低通过分判定区间几百之间
    /// </summary>
    public string f_LaymanDetermineIntervalDY;
    /// <summary>
    /// 科学技能使用最大时间
    /// </summary>
    public uint f_SkillDurationBB;
    /// <summary>
    /// 科学技能使用最大时间
    /// </summary>
    public uint f_SkillDurationAU;
    /// <summary>
    /// 科学技能使用最大时间
    /// </summary>
    public uint f_SkillDurationDY;
    /// <summary>
    /// 冷淡烹饪名据距离过关线距离判定范围介于【0，X】范围内通过，否则为不通过
    /// </summary>
    public string f_LaymanDetermineIntervalGJ;
    /// <summary>
    /// 科学技能使用最大时间
    /// </summary>
    public uint f_SkillDurationGJ;

    /// <summary>
    /// 酷手判定区间
    /// </summary>
    public float[] KuShouJudgeRangeBB
    {
        // Parses only while the cache is empty and the source string is non-empty. Example:
        // "0.5|1.2" becomes {0.5f, 1.2f}. A string with only separators, such as "|", yields an
        // empty array, so it is split again on every read.
        get
        {
            if (kuShouJudgeRangeBB.Length == 0 && !string.IsNullOrEmpty(f_LaymanDetermineIntervalBB))
            {
                string[] str = f_LaymanDetermineIntervalBB.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                kuShouJudgeRangeBB = new float[str.Length];
                for (int i = 0, e = str.Length; i < e; ++i)
                {
                    // Invariant culture makes '.' the decimal separator whatever the device locale
                    // is, so table values parse the same everywhere.
                    kuShouJudgeRangeBB[i] = float.Parse(str[i], CultureInfo.InvariantCulture);
                }
            }
            return kuShouJudgeRangeBB;
        }
    }
    /// <summary>
    /// 酷手判定区间
    /// </summary>
    public float[] KuShouJudgeRangeAu
    {
        get
        {
            // Uses the same parse-once rule as the BB range, reading from
            // f_LaymanDetermineIntervalAU.
            if (kuShouJudgeRangeAu.Length == 0 && !string.IsNullOrEmpty(f_LaymanDetermineIntervalAU))
            {
                string[] str = f_LaymanDetermineIntervalAU.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                kuShouJudgeRangeAu = new float[str.Length];
                for (int i = 0, e = str.Length; i < e; ++i)
                {
                    kuShouJudgeRangeAu[i] = float.Parse(str[i], CultureInfo.InvariantCulture);
                }
            }
            return kuShouJudgeRangeAu;
        }
    }
    /// <summary>
    /// 酷手判定区间
    /// </summary>
    public float[] KuShouJudgeRangeDynamic
    {
        get
        {
            // Uses the same parse-once rule, reading from f_LaymanDetermineIntervalDY, and caches
            // the result in kuShouJudgeRangeDy.
            if (kuShouJudgeRangeDy.Length == 0 && !string.IsNullOrEmpty(f_LaymanDetermineIntervalDY))
            {
                string[] str = f_LaymanDetermineIntervalDY.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                kuShouJudgeRangeDy = new float[str.Length];
                for (int i = 0, e = str.Length; i < e; ++i)
                {
                    kuShouJudgeRangeDy[i] = float.Parse(str[i], CultureInfo.InvariantCulture);
                }
            }
            return kuShouJudgeRangeDy;
        }
    }

    /// <summary>
    /// 技能名 旧的直接填写名称
    /// </summary>
    public string f_SkillName
    {
        // f_SkillName_old is treated as a localization key, so a missing key depends on what
        // Localization.Get returns for it.
        get { return Localization.Get(f_SkillName_old); }
    }

    /// <summary>
    /// 技能描述 旧的直接填写名称
    /// </summary>
    public string f_SkillIllustration
    {
        get { return Localization.Get(f_SkillIllustration_old); }
    }

    /// <summary>
    /// The getters read Length on these fields without a null check, so they must start as non-null
    /// empty arrays.
    /// </summary>
    private float[] kuShouJudgeRangeBB = new float[] { };
    private float[] kuShouJudgeRangeAu = new float[] { };
    private float[] kuShouJudgeRangeDy = new float[] { };
}

public class Config_t_star_sign_skill : ScriptableObject
{
    private Dictionary<uint, Item_t_star_sign_skill> m_configDic = null;
    public Dictionary<uint, Item_t_star_sign_skill> configDic
    {
        get
        {
            if (null == m_configDic)
            {
                m_configDic = new Dictionary<uint, Item_t_star_sign_skill> { };
                foreach (Item_t_star_sign_skill itemConfig in Array)
                {
                    // Skill IDs are indexed once on first access, and a duplicate ID keeps the
                    // last row in Array.
                    m_configDic[itemConfig.f_SkillID] = itemConfig;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_star_sign_skill GetConfig(uint key)
    {
        // An unknown skill ID gives null.
        if (configDic.ContainsKey(key)) { return configDic[key]; }
        return null;
    }

    public Item_t_star_sign_skill[] Array;
    public static Config_t_star_sign_skill Singleton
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
        var item = new NormalAssetItem("data/t_star_sign_skill.u");
        item.Load(() =>
        {
            // Singleton stays null until this callback runs, or if the asset is not this type.
            Config_t_star_sign_skill.Singleton = item.AssetObj as Config_t_star_sign_skill;
        });
    }
}
