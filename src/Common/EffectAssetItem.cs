/*
 * EffectAssetHelp holds folder prefixes for effect assets. EffectAssetItem joins
 * EffectAssetHelp.AssetAbsPath, one of those prefixes and an effect name into a path. It then
 * loads that path from the model package and holds the result as a GameObject until Dispose.
 */
using YooAsset;
using UnityEngine;
using System;
using UYooAsset;

namespace Common
{
/// <summary>
/// 特效助手
/// </summary>
public class EffectAssetHelp
{
    /// <summary>
    /// Each prefix ends in "/" because FullPath concatenates its parts with no separator between
    /// them.
    /// </summary>
    public static string AssetAbsPath = "Effect/";   //特效资源根目录
    public static string Subfolder_Cloth = "Cloth/";   //服装特效资源根目录
    public static string Subfolder_UI = "UI/";   //UI特效资源根目录
    public static string Subfolder_Taiko = "UI/taigu/";   //太鼓UI特效资源根目录
    public static string Subfolder_UI_Dance = "UI/Dance/";   //舞蹈UI特效
    public static string Subfolder_UI_StarSign = "UI/StarSign/";   //星座UI特效资源根目录
    public static string Subfolder_UI_Spirit = "UI/Spirit/";   //精灵UI特效资源根目录
    public static string Subfolder_Scene = "Scene/";   //场景特效资源根目录
    public static string Subfolder_Scene_Spirit = "Scene/Spirit/";   //场景精灵特效资源根目录
    public static string Subfolder_Scene_God = "Scene/shouhusheng/";   //场景守护神特效资源根目录
    public static string Subfolder_Scene_Dance = "Scene/Dance/";   //场景舞蹈特效资源根目录
    /// <summary>
    /// Several prefixes here and below are written in lower case while others start with a capital,
    /// so each string is used exactly as spelled.
    /// </summary>
    public static string Subfolder_Scene_StarSign = "scene/starsignmodel/";
    public static string Subfolder_UI_Liwu = "UI/Liwu/";   //礼物特效资源
    public static string Subfolder_UI_WaitRoom = "UI/WaitRoom/";   //等待房特效资源
    public static string Subfolder_UI_StarlightTheatre = "ui/starlighttheatre/";   //星光剧场特效资源
    public static string Subfolder_UI_Society = "UI/Society/";   //社区特效资源
    public static string Subfolder_UI_Ring = "ui/jiezhi/";   //戒指特效资源
    public static string Subfolder_UI_SevenDays = "ui/7day/"; //七日特效资源
    public static string Subfolder_UI_BlindBox = "ui/beautifulcard/"; //盲盒特效资源
    public static string Subfolder_UI_Info = "ui/mingpianbaijin/";   //名片布景特效资源
    public static string Subfolder_UI_GuideHelp = "ui/help/";   //引导弹窗
    public static string Subfolder_UI_Kaiqi = "ui/kaiqi/";   //开启特效资源
    public static string Subfolder_UI_Pingjia = "UI/pingjia/";   //评价场景
    public static string Subfolder_Scene_JingLingCheng = "Scene/jinglingcheng/";   //精灵城沿途特效
    public static string Subfolder_UI_ChatWindow = "ui/chatwindow/";   //语音特效特效
}

public class EffectAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    /// <summary>
    /// Example: sub folder Subfolder_UI_Dance with name "X" gives "Effect/UI/Dance/X".
    /// </summary>
    public override string FullPath => $"{EffectAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    public EffectAssetItem(string subfolder, string name)
    {
        SubFolder = subfolder;
        Name = name;
    }
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        // If the loaded object is not a GameObject, the as-cast leaves Prefab null.
        Prefab = req.AssetObject as UnityEngine.GameObject;
    }
    protected override void Dispose()
    {
        Prefab = null;
    }
}
}
