using Common;
using UnityEngine;

/// <summary>
/// A UITexture that loads what it shows itself: SetMainTexture names a texture under "Image/"
/// (a folder and a name, as ImageAssetItem takes them), SetIconTexture and texIcon an item's
/// icon under "ItemIcon/". The texture it held before is given back when another is set and when
/// the widget is destroyed.
/// </summary>
public class UITextureEx : UITexture
{
    private ImageAssetItem m_ImageAsset;

    /// <summary>The name of the item icon shown; setting it loads that icon.</summary>
    public string texIcon
    {
        get { return m_ImageAsset != null && m_ImageAsset.Path == "ItemIcon/" ? m_ImageAsset.Name : null; }
        set { SetMainTexture("ItemIcon/", value); }
    }

    public void SetMainTexture(string strPath, string strName, bool bDontDestroy = false, bool isPopWnd = false, bool isShare = false)
    {
        if (!strPath.EndsWith("/"))
        {
            strPath += "/";
        }
        // The same texture asked again keeps the one loading or shown; one cleared from
        // mainTexture meanwhile is loaded again.
        if (m_ImageAsset != null && m_ImageAsset.Path == strPath && m_ImageAsset.Name == strName
            && (!m_ImageAsset.IsLoaded || mainTexture == m_ImageAsset.TexObject))
        {
            return;
        }
        ClearTexture();
        if (string.IsNullOrEmpty(strName))
        {
            return;
        }
        ImageAssetItem asset = new ImageAssetItem(strPath, strName, bDontDestroy, isPopWnd, isShare);
        m_ImageAsset = asset;
        asset.Load(() =>
        {
            if (m_ImageAsset == asset)
            {
                mainTexture = asset.TexObject;
            }
        });
    }

    /// <summary>Shows the icon of the item that the item table gives for the id.</summary>
    public void SetIconTexture(uint itemId)
    {
        Item_t_item item = Config_t_item.Singleton.GetConfig(itemId);
        SetMainTexture("ItemIcon/", item == null || string.IsNullOrEmpty(item.f_IconName) ? "0_default" : item.f_IconName);
    }

    public void ClearTexture()
    {
        mainTexture = null;
        if (m_ImageAsset != null)
        {
            m_ImageAsset.Destroy();
            m_ImageAsset = null;
        }
    }

    void OnDestroy()
    {
        ClearTexture();
    }
}
