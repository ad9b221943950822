/*
 * Shows one entry in the sakura or rainbow coin exchange list. Show looks up the exchange config
 * by ID and builds item data for the reward item. It then fills in the name, price, count,
 * validity, label sprite, light and flight tags, currency icon and the icon texture. The owning
 * UI_SakuraExchangeWnd later updates the cell through RefreshSelected, RefreshExchanged and
 * CheckClothEquiped. The click handlers find that window through UIManager to report selection and
 * exchange requests. Hide and OnDestroy release the loaded icon asset.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
public class UI_Cell_SakuraExchangeItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_BtnTips;
    [SerializeField]
    private GameObject m_BtnExchange;
    [SerializeField]
    private GameObject m_BtnExchangeGrey;
    [SerializeField]
    private GameObject m_ExchangedObj;
    [SerializeField]
    private UILabel m_LabelName;
	[SerializeField]
	private UILabel m_Vaildity;
    [SerializeField]
    private UILabel m_LabelCount;
    [SerializeField]
    private UILabel m_LabelPrice;
	[SerializeField]
	private UITextureEx bg;
    [SerializeField]
    private UISprite m_SpriteItemLabel;
	[SerializeField]
	private UITexture m_TxIcon;
	[SerializeField]
	private GameObject m_LightTagObj;
    [SerializeField]
    private GameObject m_IsEquipped;
    [SerializeField]
    private GameObject tagFlight;
    [SerializeField]
    private UISprite m_CurrencyIcon;

    private GameObject m_Obj;
	private Common.ImageAssetItem m_IconElem;
	private uint m_ExchangeID;
    private bool m_IsExchanged;
    private ClientItemData m_ItemData;
    private Item_t_world_exchange m_Config;

    /// <summary>
    /// Listeners are attached in Awake so they are in place before the first Show.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
        UIEventListener.Get(gameObject).onClick = OnClickSelf;
        UIEventListener.Get(m_BtnExchange).onClick = OnClickExchange;
	}

	public GameObject cachedGameObject
	{
		get
		{
            if (m_Obj == null)
            {
                m_Obj = gameObject;
            }
            return m_Obj;
		}
	}

	public uint ExchangeID
	{
		get { return m_ExchangeID; }
	}


    public void Show(uint exchangeID, bool isExchange, UI_SakuraExchangeWnd wnd, UnityGMClient.EWorldTourExchangeType exchangeType)
	{
		cachedGameObject.SetActive(true);

		m_ExchangeID = exchangeID;
        m_IsExchanged = isExchange;
        m_Config = Config_t_world_exchange.Singleton.GetConfig(exchangeID);
        // If there is no config for the ID, the cell stays active with the new ID and exchanged
        // flag but keeps its previous labels and icon.
        if (m_Config == null) {
			return;
		}

        m_ItemData = ClientItemData.CreateItem(m_Config.ExchangeItem.ItemID);
        // Equipment items get a different tips button sprite than other items.
        if (m_ItemData.IsEquip())
        {
            m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
        }
        else
        {
            m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
        }

        m_LabelName.text = m_ItemData.ConfigData.f_Name;
        m_LabelPrice.text = m_Config.MaterialItem.ItemCount.ToString();
        m_LabelCount.text = m_Config.ExchangeItem.ItemCount.ToString();

        // The validity text comes from the hold time of the first reward parsed from f_ItemID.
        // With no rewards, the label keeps whatever text it had before.
        System.Collections.Generic.List<GameHelper.RewardItem> rewardItems = GameHelper.ParseRewards(m_Config.f_ItemID);
        if (rewardItems.Count > 0)
        {
            m_Vaildity.text = CommonFunc.GetMatureDaysStr((int)rewardItems[0].HoldTime);
        }
        // The label sprite is optional. Its name is the prefix plus the label type, so type 3
        // gives "itemLevel_3".
        if (m_SpriteItemLabel)
        {
            m_SpriteItemLabel.spriteName = "itemLevel_" + m_ItemData.ConfigData.f_LabelType;
        }

        if (m_ItemData.ConfigData.f_LightEffect != 0)
        {
            m_LightTagObj.SetActive(true);
        }
        else
        {
            m_LightTagObj.SetActive(false);
        }

        if (m_IsExchanged)
        {
            m_ExchangedObj.SetActive(true);
        }
        else
        {
            m_ExchangedObj.SetActive(false);
        }

        // The flight tag shows only when the flight function switch is open and the item is listed
        // as a flight item.
        tagFlight.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight)
            && (Config_t_activateflying.Singleton.IsFlightItem(m_ItemData.ItemID)));
        // Other exchange types leave the currency sprite as it was.
        if (exchangeType == UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Sakura)
        {
            m_CurrencyIcon.spriteName = "sakuraCoin";
        }
        else if (exchangeType == UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Rainbow)
        {
            m_CurrencyIcon.spriteName = "rainbowCoin";
        }

        // The previous icon asset is destroyed before a new one is created, so each cell holds at
        // most one.
        ClearTxIcon();
        m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_ItemData.ConfigData));
        m_IconElem.Load(() =>
        {
            m_TxIcon.mainTexture = m_IconElem.TexObject;
        });

        CheckClothEquiped(wnd);
    }


	public void Hide()
	{
		ClearTxIcon();
		cachedGameObject.SetActive(false);
        // Clearing the item data makes later CheckClothEquiped calls do nothing until the next
        // Show.
        m_ItemData = null;
	}

    
    /// <summary>
    /// Shows the equipped marker when the exchange window reports that this item is being tried on.
    /// </summary>
    public void CheckClothEquiped(UI_SakuraExchangeWnd exchangeWnd)
    {
        if(m_ItemData == null)
        {
            return;
        }

        if(exchangeWnd.IsTryOnByItem(m_ItemData))
        {
            m_IsEquipped.SetActive(true);
        }
        else
        {
            m_IsEquipped.SetActive(false);
        }
    }

    /// <summary>
    /// Updates only the exchanged flag and its marker. The exchange buttons change on the next
    /// RefreshSelected call.
    /// </summary>
    public void RefreshExchanged(bool isExchange)
    {
        m_IsExchanged = isExchange;
        if(m_IsExchanged)
        {
            m_ExchangedObj.SetActive(true);
        }
        else
        {
            m_ExchangedObj.SetActive(false);
        }
    }

    /// <summary>
    /// The selected cell gets the select background and exactly one exchange button, the grey one
    /// if the entry is already exchanged. Unselected cells get the normal background and neither
    /// button.
    /// </summary>
    public void RefreshSelected(uint selectedID)
    {
        if(m_ExchangeID == selectedID)
        {
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[(int)EBackgroundType.EBgType_Select]);
            if(m_IsExchanged)
            {
                m_BtnExchangeGrey.SetActive(true);
                m_BtnExchange.SetActive(false);
            }
            else
            {
                m_BtnExchangeGrey.SetActive(false);
                m_BtnExchange.SetActive(true);
            }
        }
        else
        {
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[(int)EBackgroundType.EBgType_Normal]);
            m_BtnExchangeGrey.SetActive(false);
            m_BtnExchange.SetActive(false);
        }
    }

  
	void OnDestroy()
	{
		ClearTxIcon();
	}

	/// <summary>
	/// Clears the texture together with the asset, so the widget stops referencing the destroyed
	/// texture.
	/// </summary>
	private void ClearTxIcon()
    {
        if (m_IconElem != null) {
			m_IconElem.Destroy();
			m_IconElem = null;
			m_TxIcon.mainTexture = null;
		}
	}


    /// <summary>
    /// Reports the click to the window registered under ui_sakura_coin_exchange; the cast expects
    /// that window to be a UI_SakuraExchangeWnd.
    /// </summary>
    private void OnClickSelf(GameObject go)
    {
        (UIManager.GetUIWnd(UIFlag.ui_sakura_coin_exchange) as UI_SakuraExchangeWnd).OnClickItemSelf(m_ExchangeID, m_ItemData);
    }


    private void OnClickTips(GameObject go)
    {
        // Opens the item info UI for this cell's item data, passing the exchange window's flag
        // along with it.
        UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_sakura_coin_exchange, m_ItemData, UIFlag.none);
    }


    private void OnClickExchange(GameObject go)
    {
        // An already exchanged entry ignores exchange clicks, whatever buttons are visible.
        if(m_IsExchanged)
        {
            return;
        }
        (UIManager.GetUIWnd(UIFlag.ui_sakura_coin_exchange)as UI_SakuraExchangeWnd).OnClickItemExchange(m_Config);
    }

}
}
