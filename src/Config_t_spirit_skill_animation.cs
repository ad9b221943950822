/*
 * Loads the spirit skill animation table. GetConfig returns the first row whose f_Sex and
 * f_AniName both match, or null when no row does.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;
using UnityGMClient;
using Common;

public class Config_t_spirit_skill_animation : ScriptableObject
{
    public Item_t_spirit_skill_animation[] Array;
    public Item_t_spirit_skill_animation GetConfig(string name, uint sex)
    {
        // Searches through the static Singleton rather than this instance, copying the array into
        // a list and scanning it linearly on every call.
        return Config_t_spirit_skill_animation.Singleton.Array.ToList().Find(x => x.f_Sex == sex && x.f_AniName == name);
    }
    public static Config_t_spirit_skill_animation Singleton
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
        var item = new NormalAssetItem("data/t_spirit_skill_animation.u");
        item.Load(() =>
        {
            Config_t_spirit_skill_animation.Singleton = item.AssetObj as Config_t_spirit_skill_animation;
        });
    }
}
