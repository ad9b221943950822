using System;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// One asset loaded from a package through YooAssetLoadAot: FullPath names it, packageType its
/// package. Load starts the load (asynchronously unless AsyncMode is false), OnLoadedComplete
/// takes what the item keeps from it, then the callback runs. Destroy drops what the item keeps
/// and gives the asset back to its package.
/// </summary>
public abstract class LoadingBundle
{
    protected Action m_finHandle;
    private AssetOperationHandle m_handle;
    private bool m_destroyed;

    public abstract string FullPath { get; }

    protected abstract PackageType packageType { get; }

    protected virtual bool AsyncMode => true;

    public bool IsLoaded { get; private set; }

    public virtual void Load(Action onSuccess)
    {
        m_finHandle = onSuccess;
        Load();
    }

    public void Load()
    {
        m_destroyed = false;
        if (AsyncMode)
            YooAssetLoadAot.Single.LoadAsync(FullPath, packageType, OnLoaded);
        else
            YooAssetLoadAot.Single.LoadSync(FullPath, packageType, OnLoaded);
    }

    private void OnLoaded(AssetOperationHandle handle)
    {
        // An item destroyed while its load was under way takes nothing from it.
        if (m_destroyed)
        {
            handle.Release();
            return;
        }
        m_handle = handle;
        OnLoadedComplete(handle);
        IsLoaded = true;
        Action callback = m_finHandle;
        m_finHandle = null;
        if (callback != null)
            callback();
    }

    protected AllAssetsOperationHandle LoadAllSync<TObject>() where TObject : UnityEngine.Object
    {
        return YooAssetLoadAot.Single.LoadAllSync<TObject>(FullPath, packageType);
    }

    protected abstract void OnLoadedComplete(AssetOperationHandle req);

    protected abstract void Dispose();

    public void Destroy()
    {
        m_destroyed = true;
        m_finHandle = null;
        IsLoaded = false;
        Dispose();
        if (m_handle != null)
        {
            m_handle.Release();
            m_handle = null;
        }
    }
}
}
