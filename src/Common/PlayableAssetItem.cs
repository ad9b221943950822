/*
 * PlayableAssetHelp.HasAsset looks up the music configuration for a row whose f_Resources equals
 * the asset name and whose f_Camera is 1. PlayableAssetItem.Load calls it first and, when it
 * fails, swaps in a random default camera name before handing off to the base load. The loaded
 * timeline is held as a TimelineAsset until Dispose.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using YooAsset;
using System.Linq;
using System.Text;
using UYooAsset;
using UnityEngine.Timeline;

namespace Common
{
/// <summary>
/// 播放数据文件的路径助手类
/// </summary>
public class PlayableAssetHelp
{
    public static bool HasAsset(string subfolder,string assetName)
    {
        
        // The subfolder argument is not used. Each call copies all configured rows into a list and
        // scans them, and the first row whose f_Resources matches is taken.
        var find = Config_t_music.Singleton.configDic.Values.ToList().Find(x => x.f_Resources == assetName);
        if(find == null)
        {
            return false;
        }
        // A missing row and an f_Camera value other than 1 both count as no asset.
        return find.f_Camera == 1;
    }
    public static string AssetAbsPath = "timeline/";                  //播放动画资源根目录
    public static string SubFolder_camera = "timeline/";               //镜头动画场景根目录
    
    private static StringBuilder getPathResult = new StringBuilder();

    
}

/// <summary>
/// 播放数据文件资源，用于加载后返回该资源
/// </summary>
public class PlayableAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public TimelineAsset playableAsset;
    public override string FullPath => $"{PlayableAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }
    /// <summary>
    /// With one entry, Random.Range(0, 1) (upper bound exclusive) always returns 0, so "default1"
    /// is always chosen.
    /// </summary>
    public static string[] defaultCameras = new string[]
    {
        "default1",
    };

    public PlayableAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }

    public override void Load(Action callback)
    {
        // The callback is stored in m_finHandle, and the parameterless base Load is called
        // afterwards.
        this.m_finHandle = callback;
        if (!PlayableAssetHelp.HasAsset(SubFolder,Name))
        {
            int index = UnityEngine.Random.Range(0, defaultCameras.Length);
            // Name is overwritten for good, so FullPath then becomes "timeline/" + SubFolder +
            // "default1".
            Name = defaultCameras[index];
        }
        base.Load();
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.playableAsset = req.AssetObject as TimelineAsset;
    }

    protected override void Dispose()
    {
        this.playableAsset = null;
    }
}
}
