/*
 * Holds game-wide static switches and the startup sequence. Init is called with a host
 * MonoBehaviour and keeps the screen awake, stores the host in Mono and fits the UI root to narrow
 * screens. It then starts audio, client quality, NGUI sizing and the base class's Initial, in that
 * order. YooAssetUrl builds the asset bundle base address in one of two ways: from a locally saved
 * path written by SetYooAssetUrl, or from the package's FTP address. Update forwards each tick to
 * TimerManager.
 */
using UnityEngine;
using Common;
using UnityEngine.UI;
using SeldaLor.Service;
using LuaInterface;
using System;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using ClientData;

public class GameDefine : GameDefineAot
{
    /// <summary>
    /// Set by Init; stays null until Init has run.
    /// </summary>
    static public MonoBehaviour Mono;

    /// <summary>
    /// Width-to-height ratio below which InitUI switches the UI root to fit width. For example,
    /// 1280x960 gives 1.33 and fits width, while 1920x1080 gives 1.78 and leaves the root as
    /// configured.
    /// </summary>
    public static float MinAsp = 1.5f;

    /// <summary>
    /// 是否显示角色创建配音选项
    /// </summary>
    public static bool IsShowCreateRoleDub = false;
    
    /// <summary>
    /// 是否开启游戏中引导配音 
    /// </summary>
    public static bool IsOpenGuideAudio = true;
    /// <summary>
    /// 是否开启随机背景音乐选择 
    /// </summary>
    public static bool RandomBGMBySelect = true;
    /// <summary>
    /// 城市任务的红点显示开关
    /// </summary>
    public static bool IsOpenSpiritCityRedPoint_Task = true;
    /// <summary>
    /// 城市魔灵的红点显示开关
    /// </summary>
    public static bool IsOpenSpiritCityRedPoint_Trainer = true;

    /// <summary>
    /// 开启进入游戏回调
    /// </summary>
    public static bool IsOpenEnterGame = false;

    /// <summary>
    /// 开启删除账号能力
    /// </summary>
    public static bool ISOpenDelAccount = false;

    /// <summary>
    /// A model's sex (Player.PlayerSex) under the names the screens compare it with.
    /// </summary>
    public static class PlayerSex
    {
        public const Sex_Type Male = Sex_Type.Boy;
    }

    /// <summary>
    /// 开启lua入口(打lua热更包时 开启ab加入走lua流程 打原包安装 此开关无效)
    /// </summary>
    public static bool IsOpenLua = true;

    /// <summary>
    /// 是否选中过发色选择
    /// </summary>
    public static bool IsAuditToggleChoose = false;

    /// <summary>
    /// 是否打开审核举报系统
    /// </summary>
    public static bool IsAuditReportOpen = true;

    public static bool IsBagPreviewOpen = true;
    #region Init
    public static bool IsTrackOpen = true;

    public static bool IsMotionOpen = true;

    public static bool IsStaticFaceOpen = true;

    static public void SetYooAssetUrl(string url)
    {
        // Stored under the same PlayerPrefs key that YooAssetUrl reads, so the path persists
        // between runs.
        PlayerPrefs.SetString("Local_AssetBundlePath", url);
    }
    static public string YooAssetUrl(bool isLocalAssetPath = false, bool withFile = true)
    {
        if (GameConfig.UseLocalAsset || isLocalAssetPath)
        {
            var path = PlayerPrefs.GetString("Local_AssetBundlePath");

            // A missing directory is only logged; the path is still returned.
            if (!System.IO.Directory.Exists(path))
            {
                Debug.LogError("AsssetBundle 路径不正确，Config重新设置");

            }
            // The trailing slash lets callers append a bundle file name directly.
            if (!path.EndsWith("/"))
            {
                path += "/";
            }
            if (!withFile)
                return path;
            return "file://" + path;
        }
        else
        {
            // Remote branch: the FTP base address plus the fixed Android bundle folder.
            return PackageConfig.Singleton.GetFtpUrl() + "/Bundles/Android/";
        }
    }
    static public void Init(MonoBehaviour mono)
    {

        //禁止休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Mono = mono;
        // InitUI runs before the managers start. It needs a scene object named "UI Root" that
        // carries a UIRoot.
        InitUI();

        AudioManager.Init();
        ClientQuality.instance.Initial();
        GameHelper.InitNGUISize();
        GameDefineAot.Initial();
    }
    static void InitUI()
    {
        UIRoot root = GameObject.Find("UI Root").GetComponent<UIRoot>();

        float width = Screen.width;
        float height = Screen.height;
        // Both operands are float, so the ratio keeps its fraction instead of truncating.
        float aspRatio = width / height;
        Debug.Log(string.Format("Aspect ratio: {0}, size: ({1}, {2})", aspRatio, width, height));
        // Only screens narrower than MinAsp are changed; wider ones keep the UIRoot's own fit
        // settings.
        if (aspRatio < MinAsp)
        {
            root.fitWidth = true;
            root.fitHeight = false;
        }
    }

    #endregion
    static public void Update()
    {
        TimerManager.Update();
    }
}
