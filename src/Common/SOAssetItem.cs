/*
 * SOAssetHelp gives the root "AssetData/" for data assets. Each item class below maps a music or
 * animation name to one ScriptableObject data asset in the activity package. The classes differ
 * only in sub folder, name suffix and result type. The constructor fixes the path, completion
 * casts the loaded object to the expected type, and Dispose drops it.
 */
using UnityEngine;
using YooAsset;
using Dance.MusicTool;
using UYooAsset;
using Dance.DanceAnim;
using UnityEngine.Timeline;

namespace Common
{
/// <summary>
/// SO数据文件的路径助手类
/// </summary>
public class SOAssetHelp
{
    /// <summary>
    /// FullPath in each class below joins this root, the sub folder and the name with no extra
    /// separator.
    /// </summary>
    public static string AssetAbsPath = "AssetData/";                  //画控制数据根目录
}

/// <summary>
/// SO数据文件资源，用于加载后返回该资源
/// </summary>
public class MusicDataAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string MusicName;

    public MusicData AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Example: "song01" keeps MusicName "song01" and gives Name "song01_asset", so the path is
    /// "AssetData/Music/song01_asset".
    /// </summary>
    public MusicDataAssetItem(string musicName)
    {
        SubFolder = "Music/";
        MusicName = musicName;
        Name = musicName + "_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        // A loaded object of another type leaves AssetData null; the same as-cast pattern holds in
        // the classes below.
        this.AssetData = req.AssetObject as MusicData;
    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}


/// <summary>
/// 舞蹈动画触发策划编辑器数据文件资源，用于加载后返回该资源
/// </summary>
public class DanceAnimAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string DanceAnimName;

    public DanceAnimData AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Example: "idle" gives Name "idle_asset" and the path "AssetData/DanceAnim/idle_asset".
    /// </summary>
    public DanceAnimAssetItem(string _danceAnimName)
    {
        SubFolder = "DanceAnim/";
        DanceAnimName = _danceAnimName;
        Name = DanceAnimName + "_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.AssetData = req.AssetObject as DanceAnimData;


    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}



/// <summary>
/// 情绪编辑器数据文件资源，用于加载后返回该资源
/// </summary>
public class MusicEmotionAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string MusicName;

    public DanceEmotionConfig AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Unlike the other classes, MusicName also gets a suffix here. "song01" gives MusicName
    /// "song01_emotion", Name "song01_emotion_asset" and the path
    /// "AssetData/DanceEmotion/song01_emotion_asset".
    /// </summary>
    public MusicEmotionAssetItem(string musicName)
    {
        SubFolder = "DanceEmotion/";
        MusicName = musicName + "_emotion";
        Name = musicName + "_emotion_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.AssetData = req.AssetObject as DanceEmotionConfig;


    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}
/// <summary>
/// 音游轨迹编辑器数据文件资源，用于加载后返回该资源
/// </summary>
public class TrackLineAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string MusicName;

    public TrackDanceEditorData AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Example: "song01" gives the path "AssetData/trackdata/song01_track_asset", with MusicName
    /// left as "song01".
    /// </summary>
    public TrackLineAssetItem(string musicName)
    {
        SubFolder = "trackdata/";
        MusicName = musicName;
        Name = musicName + "_track_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.AssetData = req.AssetObject as TrackDanceEditorData;


    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}
/// <summary>
/// VOS谱面编辑器数据文件资源，用于加载后返回该资源
/// </summary>
public class VOSMusicAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string MusicName;

    public VOSMusicData AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Example: "song01" gives the path "AssetData/vosdata/song01_vos_asset".
    /// </summary>
    public VOSMusicAssetItem(string musicName)
    {
        SubFolder = "vosdata/";
        MusicName = musicName;
        Name = musicName + "_vos_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.AssetData = req.AssetObject as VOSMusicData;


    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}
/// <summary>
/// 舞球编辑器数据文件资源，用于加载后返回该资源
/// </summary>
public class DanceBallMusicAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;

    public string MusicName;

    public DanceBubbleData AssetData;
    public override string FullPath => $"{SOAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }

    /// <summary>
    /// Example: "song01" gives the path "AssetData/danceballdata/song01_danceball_asset", and the
    /// loaded asset is read as DanceBubbleData.
    /// </summary>
    public DanceBallMusicAssetItem(string musicName)
    {
        SubFolder = "danceballdata/";
        MusicName = musicName;
        Name = musicName + "_danceball_asset";
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        this.AssetData = req.AssetObject as DanceBubbleData;
    }

    protected override void Dispose()
    {
        this.AssetData = null;
    }
}
}
