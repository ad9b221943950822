/*
 * Preview cell for a single clothing item. InitUI shows the item's name, loads its icon
 * asynchronously and sets a check sprite that records whether the item is included in the preview.
 * Clicking the item flips that state and broadcasts "ItemPreviewOnClickItem" with the item, the
 * new state and true. The tip button opens a spirit preview for spirit genes and an item info
 * window otherwise.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
/// <summary>
/// 衣服预览cell
/// </summary>
public class UI_ItemPreviewCell : UI_BaseWidget
{
    [SerializeField]
    private GameObject  m_BtnItem;

    [SerializeField]
    private UILabel     m_ItemName; 

    [SerializeField]
    private UITexture   m_ItemIcon;

    [SerializeField]
    private UISprite    m_ItemIsEquip;

    [SerializeField]
    private GameObject  m_BtnTip;

    public UISprite ItemIsEquip
    {
        get
        {
            return m_ItemIsEquip;
        }
    }
    private ClientItemData m_ItemData;
    public ClientItemData ItemData
    {
        get 
        { 
            return m_ItemData;
        }
    }
    /// <summary>
    /// 默认为界面进来 为true 在背包进来为false
    /// </summary>
    private bool m_IsClothPreview = true;
    /// <summary>
    /// Write-only; it changes the stored state but not the check sprite, so the two match again
    /// only after InitUI or a click.
    /// </summary>
    public bool IsClothPreview
    {
        set
        {
            m_IsClothPreview = value;
        }
    }
    
    private void Awake()
    {
        UIEventListener.Get(m_BtnTip).onClick  = OnClickBtnTip;
        UIEventListener.Get(m_BtnItem).onClick = OnClickItem;
    }

    /// <summary>
    /// 初始化衣服信息 预览为true 反之亦然
    /// </summary>
    public void InitUI(ClientItemData item, Modules.UI.UI_ItemInfoPreviewWnd ItemPreviewWnd,bool isCanPutOn = true)
    {
        // Keeps what SetIsShowCount(false) returns, while the name and icon below are read from
        // the passed item.
        m_ItemData = item.SetIsShowCount(false);
        m_ItemName.text = item.ConfigData.f_Name;
        // The previous icon asset is destroyed before a new one is created, so a reused cell does
        // not keep the old texture.
        ClearTxIcon();
        m_IconElem = new ImageAssetItem("ItemIcon/", ClientItem.Singleton.GetItemIconName(item.ConfigData), true, false);
        // The texture is applied in the load callback, so the icon can appear after InitUI has
        // returned.
        m_IconElem.Load(() => 
        {
            m_ItemIcon.mainTexture = m_IconElem.TexObject;
        });
        // isCanPutOn defaults to true, so callers that omit it get the checked state.
        if(isCanPutOn)
        {
            m_IsClothPreview = true;
            m_ItemIsEquip.spriteName = "clothInfo_check";
        }
        else 
        {
            m_IsClothPreview = false;
            m_ItemIsEquip.spriteName = "clothInfo_Unchecked";
        }
    }
    
    private void OnClickItem(GameObject go)
    {
        // The state is flipped first, so the sprite and the broadcast both carry the new value;
        // both branches send the same message.
        m_IsClothPreview = !m_IsClothPreview;
        if(m_IsClothPreview)
        {
            m_ItemIsEquip.spriteName = "clothInfo_check";
            Messenger<ClientItemData, bool,bool>.Broadcast("ItemPreviewOnClickItem", m_ItemData, m_IsClothPreview, true);
        }
        else
        {
            m_ItemIsEquip.spriteName = "clothInfo_Unchecked";
            Messenger<ClientItemData, bool,bool>.Broadcast("ItemPreviewOnClickItem", m_ItemData, m_IsClothPreview, true);
        }
    }


    private void OnClickBtnTip(GameObject go)
    {
        if (m_ItemData == null)
            return;

        GeneData geneData = m_ItemData.GetGeneData();
        if(geneData != null)
        {
            // Spirit genes open the spirit preview with the gene's second type and per-add
            // experience cast to uint; every other case, including missing gene data, opens the
            // item info window.
            if (geneData.geneId == EGeneID.SpiritId)
            {
                Modules.UI.UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((uint)geneData.gene2rdType,(uint)geneData.perAddExp);
            }
            else 
            {
                Modules.UI.UI_ItemInfoWnd.Create(m_ItemData, null);
            }
        }
        else
        {
            Modules.UI.UI_ItemInfoWnd.Create(m_ItemData, null);
        }

    }

    private ImageAssetItem m_IconElem;

    private void ClearTxIcon()
    {
        if (m_IconElem != null)
        {
            m_IconElem.Destroy();
            m_IconElem = null;
            m_ItemIcon.mainTexture = null;
        }
    }

    public UI_ItemPreviewCell Instantiate(Transform parent)
    {
        // Delegates to the base widget's generic Instantiate under the given parent.
        return base.Instantiate<UI_ItemPreviewCell>(parent);
    }
}
