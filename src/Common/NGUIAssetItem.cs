/*
 * Loads an NGUI prefab from the UI package at "ui/<package>/<ui>" in synchronous mode, then places
 * clones either under the shared UI camera object or under a given parent. The constructors accept
 * names, which are reduced to bare file names, or UIFlag values, which are turned into their enum
 * names with ToString.
 */
using System.IO;
using Modules.UI;
using UnityEngine;
using YooAsset;
using UYooAsset;
using System;

namespace Common
{
/// <summary>
/// NGUI资源
/// </summary>
public class NGUIAssetItem : LoadingBundle
{
    private static GameObject s_nguiRoot = null;

    public static GameObject NGUIRoot
    {
        get
        {
            // Unity's bool test on an object is false for a destroyed object as well as null, so
            // the lookup is repeated after the cached root is destroyed. If "UI Root/Camera" is
            // not found, the field stays null and the search runs again on the next call.
            if (!s_nguiRoot)
                s_nguiRoot = GameObject.Find("UI Root/Camera");
            return s_nguiRoot;
        }
    }

    private string m_packageName;
    private string m_uiName;
    private UnityEngine.Object m_prefab;

    public override string FullPath => $"ui/{m_packageName}/{m_uiName}";

    protected override PackageType packageType
    {
        get
        {
            return PackageType.UIPackage;
        }
    }

    public UnityEngine.Object Prefab
    {
        get
        {
            return m_prefab;
        }
    }

    /// <summary>
    /// 不使用异步模式,
    /// 使用异步模式加载的时候返回为null 需要使用回调取回prefab
    /// </summary>
    protected override bool AsyncMode => false;

    public NGUIAssetItem(string packageName, string uiName)
    {
        // GetFileNameWithoutExtension drops both directory and extension: "Prefabs/Login.prefab"
        // becomes "Login".
        m_packageName = Path.GetFileNameWithoutExtension(packageName);
        m_uiName = Path.GetFileNameWithoutExtension(uiName);
    }


    public NGUIAssetItem(UIFlag package, UIFlag ui)
    {
        m_packageName = package.ToString();
        m_uiName = ui.ToString();
    }

    public NGUIAssetItem(UIFlag package, string ui)
    {
        m_packageName = package.ToString();
        m_uiName = Path.GetFileNameWithoutExtension(ui);
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        m_prefab = req.AssetObject;

    }

    protected override void Dispose()
    {
        m_prefab = null;
    }

    public GameObject AddToUIRoot()
    {
        // m_prefab is set only after loading completes, so clones can be made only after that. The
        // clone is renamed so its name matches the prefab rather than the name it was created
        // with.
        GameObject res = NGUITools.AddChild(NGUIRoot, m_prefab as GameObject);
        res.name = m_prefab.name;
        return res;
    }

    public GameObject Instantiate(Transform parent)
    {
        GameObject res = NGUITools.AddChild(parent.gameObject, m_prefab as GameObject);
        res.name = m_prefab.name;
        return res;
    }
}
}
