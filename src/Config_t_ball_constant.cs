/*
 * Holds the single-row ball constants as a serializable item and loads the asset that contains
 * them into a static Singleton. Several text fields store a raw key and expose a property that
 * passes it through Localization.Get on every read. Two pipe-separated fields are parsed on demand
 * into cached lists by the getter methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientData;

[Serializable]
public class Item_t_ball_constant
{
    /// <summary>
    /// Cache for GetLisHideCloths, filled from f_ClothType and never cleared.
    /// </summary>
    private List<ItemCloth_3rdType> hideCloth = new List<ItemCloth_3rdType>();

    public uint f_Index;
    public uint f_PieceLevelLimit;
    public uint f_BallEndCountdown;
    public string f_BallSlogan_old;
    public string f_BallSlogan { get { return Localization.Get(f_BallSlogan_old); } }
    public string f_BGM;
    public string f_GiftSlogan_old;
    public string f_GiftSlogan { get { return Localization.Get(f_GiftSlogan_old); } }
    public string f_RankPoint_old;
    public string f_RankPoint { get { return Localization.Get(f_RankPoint_old); } }
    public string f_RankAward_old;
    public string f_RankAward { get { return Localization.Get(f_RankAward_old); } }
    public string f_PassItemFree;

    public string f_UnlockPieceNum;
    private List<int> unlockNeedFinishCount = new List<int>();
    public uint f_UnlockPieceRank;

    public uint f_LoveValueReward;

    public uint f_NPCPointProbability;

    public string f_MusicID;

    public string f_ClothType;

    /// <summary>
    /// Parses f_ClothType, a '|'-separated list of byte values, into cloth types; for example "2|5"
    /// gives [2, 5]. The list is refilled only when its size differs from the segment count, and
    /// existing entries are kept. A non-numeric segment makes byte.Parse throw.
    /// </summary>
    public List<ItemCloth_3rdType> GetLisHideCloths()
    {
        var splits = f_ClothType.Split('|');
        if (splits.Length != hideCloth.Count)
        {
            for (int i = 0, length = splits.Length; i < length; i++)
            {
                var clothType = byte.Parse(splits[i]);
                if (!hideCloth.Contains((ItemCloth_3rdType)clothType))
                    hideCloth.Add((ItemCloth_3rdType)clothType);
            }
        }
        return hideCloth;
    }


    public List<int> GetLisUnlockNeedFinishCount()
    {
        // A non-empty cache is returned as is, so f_UnlockPieceNum is parsed only once; for
        // example "3|5|8" becomes [3, 5, 8].
        if (unlockNeedFinishCount != null && unlockNeedFinishCount.Count != 0)
            return unlockNeedFinishCount;

        var splits = f_UnlockPieceNum.Split('|');
        if (splits.Length != unlockNeedFinishCount.Count)
        {
            foreach (var v in splits)
                unlockNeedFinishCount.Add(int.Parse(v));
        }

        return unlockNeedFinishCount;
    }
};

public class Config_t_ball_constant : ScriptableObject
{
    public Item_t_ball_constant[] Array = null;

    public static Config_t_ball_constant Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_ball_constant.u");
            // Singleton is assigned only inside this callback; if the loaded asset is not this
            // type, the as cast stores null.
            item.Load(() =>
            {
                Config_t_ball_constant.Singleton = item.AssetObj as Config_t_ball_constant;
            });
        }


};
