/*
 * Shows one goods entry in the mall window and routes its buttons back to UI_MallWnd. ShowUI first
 * clears any earlier data, then stores the goods and window and starts at the first price type. It
 * loads the icon and sets the name, corner mark and tags, then calls InitUI for the price area and
 * applies the selected and equipped states. The timeliness button cycles through the goods' price
 * types and redraws only the price area. Buy, send and cart actions pass the currently chosen
 * price type to the window. The window calls SetStyle and CheckIsEquipped on cells, and both
 * return early for hidden cells.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI {
	public class UI_Cell_MallGoods : MonoBehaviour
	{
		[SerializeField]
		private UILabel m_LabelName;
		[SerializeField]
		private UILabel m_LabelTimeliness;
		[SerializeField]
		private UILabel m_LabelPrice;
		[SerializeField]
		private UILabel m_LabelDiscountLine;
		[SerializeField]
		private UILabel m_LabelDisPrice;
		[SerializeField]
		private UILabel m_LabelFrontDisPrice;
		[SerializeField]
		private UILabel m_LabelMarkCommon;
		
		public UITexture m_TxIcon;

		[SerializeField]
		private UISprite m_SelectBg;
		[SerializeField]
		private UISprite m_SpriteCurrency;
		[SerializeField]
		private UISprite m_SpriteMarkCommon;
		[SerializeField]
		private UISprite m_SpriteItemLabel;
		
		[SerializeField]
		private TweenAlpha m_TaMarkCommon;
		[SerializeField]
		private TweenAlpha m_TaMarkPt;
		
		[SerializeField]
		private GameObject m_BtnTip;
		[SerializeField]
		private GameObject m_BtnTimeliness;
		[SerializeField]
		private GameObject m_BtnAddShoppingCar;
		[SerializeField]
		private GameObject m_BtnBuyGoods;
		[SerializeField]
		private GameObject m_BtnSendGoods;
		[SerializeField]
		private GameObject m_IsEquipped;
		[SerializeField]
		private GameObject lightTagObj;
		[SerializeField]
		private GameObject tagFlight;
		[SerializeField]
		private GameObject floatTrackTips;
		#pragma warning restore 649

		private GameObject m_Obj;
		public GameObject cachedGameObject
		{
			get
			{
				if (m_Obj == null)
					m_Obj = gameObject;
				return m_Obj;
			}
		}

		private ePriceType m_CurrChoosePrice;
		private ClientGoodsData m_GoodsData;
		/// <summary>
		/// True only when the goods have more than one price, so a single-price item ignores
		/// timeliness clicks.
		/// </summary>
		private bool m_CanChangeTimeliness;
		private ImageAssetItem m_IconElem;
		private UI_MallWnd m_MallWnd;
		public ClientGoodsData GoodsData
		{
			get
			{
				return m_GoodsData;
			}
		}
		/// <summary>
		/// Handlers are wired in Awake so they exist before any ShowUI call, but they dereference
		/// m_MallWnd and m_GoodsData, which are only set by ShowUI.
		/// </summary>
		void Awake()
		{
			UIEventListener.Get(m_BtnTimeliness).onClick = OnClickBtnTimeliness;
			UIEventListener.Get(m_BtnBuyGoods).onClick = OnClickBtnBuy;
			UIEventListener.Get(m_BtnAddShoppingCar).onClick = OnClickBtnShoppingCar;
			UIEventListener.Get(m_BtnTip).onClick = OnClickBtnTip;
			UIEventListener.Get(gameObject).onClick = OnClcikGoods;
			UIEventListener.Get(m_BtnSendGoods).onClick = OnClickBtnSend;
		}
		/// <summary>
		/// 显示UI
		/// </summary>
		public void ShowUI(ClientGoodsData goods, UI_MallWnd mallWnd)
		{
			// Releases the previous icon and drops the old goods and window before the new ones
			// are assigned.
			CleanData();
			
			// Equip items get a different tip button sprite from other items.
			if(goods.ItemData.IsEquip())
			{
				m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
			}
			else
			{
				m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
			}

			m_GoodsData = goods;
			m_MallWnd = mallWnd;

			m_CurrChoosePrice = goods.FirstPrice.PriceType;

			if (goods.ListPrices.Count == 1)
			{
				m_CanChangeTimeliness = false;
			}
			else
			{
				m_CanChangeTimeliness = true;
			}
			m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(goods.ItemData.ConfigData), true);
			m_IconElem.Load(() =>
			{
				m_TxIcon.mainTexture = m_IconElem.TexObject;
			});
			
			m_LabelName.text = goods.ItemData.ConfigData.f_Name;
			//设置右上角标记
			if (goods.ItemData.ConfigData.f_LightEffect != 0)
			{
				lightTagObj.SetActive(true);
			}
			else
			{
				lightTagObj.SetActive(false);
			}
			
			// Only one corner mark shows, chosen in priority order: not for sale (none), new, hot,
			// discount, or none.
			if (m_GoodsData.IsNotForSale)
			{
				m_SpriteMarkCommon.cachedGameObject.SetActive(false);
			}
			else if (m_GoodsData.IsNew)
			{
				m_LabelMarkCommon.text = Localization.Get("Goods_New");
				m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[0];
				m_SpriteMarkCommon.cachedGameObject.SetActive(true);
			}
			else if (m_GoodsData.IsHot)
			{
				m_LabelMarkCommon.text = Localization.Get("Goods_Hot");
				m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[4];
				m_SpriteMarkCommon.cachedGameObject.SetActive(true);				
			}
			else if (m_GoodsData.IsDiscount)
			{
				m_LabelMarkCommon.text = string.Format(Localization.Get("Goods_Discount"),m_GoodsData.StrDiscount);
				m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[3];
				m_SpriteMarkCommon.cachedGameObject.SetActive(true);
			}
			else
			{
				m_SpriteMarkCommon.cachedGameObject.SetActive(false);
			}
			// The flight tag needs both the flight system switch to be open and the item to be
			// listed in the flight config.
			if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) &&
				Config_t_activateflying.Singleton.IsFlightItem(goods.ItemData.ItemID))
			{
				tagFlight.SetActive(true);
			}
			else
			{
				tagFlight.SetActive(false);
			}
			cachedGameObject.SetActive(true);

			// InitUI reads m_CurrChoosePrice and m_GoodsData, so it must follow their assignment
			// above.
			InitUI();
			// The cell counts as selected when the window's SelectedMallID equals this item's ID.
			SetSelectedStyle(m_MallWnd.SelectedMallID.Equals(m_GoodsData.ItemID));
			CheckIsEquipped(m_MallWnd);
		}
		/// <summary>
		/// 初始化UI
		/// </summary>
		private void InitUI()
		{
			// Goods not for sale hide the currency, the timeliness group (the label's parent) and
			// every price label.
			if (m_GoodsData.IsNotForSale)
			{
				
				m_SpriteCurrency.cachedGameObject.SetActive(false);
				m_LabelTimeliness.cachedTransform.parent.gameObject.SetActive(false);
				m_LabelDiscountLine.cachedGameObject.SetActive(false);
				m_LabelPrice.cachedGameObject.SetActive(false);
				m_LabelFrontDisPrice.cachedGameObject.SetActive(false);
				m_LabelDisPrice.cachedGameObject.SetActive(false);
			}
			else
			{
				m_SpriteCurrency.cachedGameObject.SetActive(true);
				m_LabelTimeliness.cachedTransform.parent.gameObject.SetActive(true);

				// Only these three price types set the text. Any other type leaves the previous
				// text in place.
				if (m_CurrChoosePrice == ePriceType.ePriceType_SevenDay)
				{
					m_LabelTimeliness.text = Localization.Get("Goods_7Day");
				}
				else if (m_CurrChoosePrice == ePriceType.ePriceType_ThirtyDay)
				{
					m_LabelTimeliness.text = Localization.Get("Goods_30Day");
				}
				else if (m_CurrChoosePrice == ePriceType.ePriceType_Permanent)
				{
					m_LabelTimeliness.text = Localization.Get("ItemBag_Forever");
				}
				
				m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(m_GoodsData.CurrencyType);
				m_LabelPrice.text = m_GoodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();
				// The front label mirrors the original price so it can appear beside the
				// discounted price.
				m_LabelFrontDisPrice.text = m_LabelPrice.text;
				m_LabelDiscountLine.cachedGameObject.SetActive(m_GoodsData.IsDiscount);
				// With a discount, the discount line, the original price and the current price
				// show and the plain price hides. Without one, only the plain price shows.
				m_LabelPrice.cachedGameObject.SetActive(!m_GoodsData.IsDiscount);
				m_LabelFrontDisPrice.cachedGameObject.SetActive(m_GoodsData.IsDiscount);
				m_LabelDisPrice.cachedGameObject.SetActive(m_GoodsData.IsDiscount);
				m_LabelDisPrice.text = m_GoodsData.GetGoodsPrices(m_CurrChoosePrice).CurrentPrice.ToString();
			}
			// The Pt mark is always hidden here.
			m_TaMarkPt.gameObject.SetActive(false); 
			// The label sprite is optional on the prefab, and Unity's null check skips it when
			// unassigned. A label type of 3, for example, gives the sprite name "itemLevel_3".
			if(m_SpriteItemLabel)
			{
				m_SpriteItemLabel.spriteName = "itemLevel_" + m_GoodsData.ItemData.ConfigData.f_LabelType;
			}
			
			// The track tip follows the item's IsTrack config flag.
			floatTrackTips.SetActive(m_GoodsData.ItemData.ConfigData.IsTrack);
		}

		/// <summary>
		/// 隐藏UI
		/// </summary>
		public void HideUI()
		{
			cachedGameObject.SetActive(false);
			CleanData();
		}
		void OnDestroy()
		{
			CleanData();
		}
		private void CleanData()
		{
			if (m_IconElem != null)
			{
				m_IconElem.Destroy();
				m_IconElem = null;
				m_TxIcon.mainTexture = null;
			}
			m_MallWnd = null;
			m_GoodsData = null;
		}

		private void SetSelectedStyle(bool isSelected)
		{
			// The selection background is shown fully or not at all.
			m_SelectBg.alpha = isSelected ? 1 : 0;

			if(isSelected)
			{
				if(m_GoodsData.IsNotForSale)
				{
					m_BtnAddShoppingCar.SetActive(false);
					m_BtnBuyGoods.SetActive(false);
					m_BtnSendGoods.SetActive(false);
				}
				else
				{
					m_BtnAddShoppingCar.SetActive(true);

					// When the item suits the player's sex the buy button shows. Otherwise the
					// send button replaces it. Add-to-cart shows in both cases.
					if(m_GoodsData.ItemData.ComparedToSex(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex))
					{
						m_BtnBuyGoods.SetActive(true);
						m_BtnSendGoods.SetActive(false);
					}
					else
					{
						m_BtnBuyGoods.SetActive(false);
						m_BtnSendGoods.SetActive(true);
					}
					
				}
				
			}
			else
			{
				// An unselected cell hides every action button.
				m_BtnAddShoppingCar.SetActive(false);
				m_BtnBuyGoods.SetActive(false);
				m_BtnSendGoods.SetActive(false);
			}
		}

		public void SetStyle(bool isSelected, uint itemID)
		{
			// Hidden cells have m_GoodsData nulled by CleanData, so the active check keeps it from
			// being read.
			if (!cachedGameObject.activeSelf) { return; }

			// Only the cell whose item ID matches changes its style, so the window can send one
			// call to every cell.
			if (m_GoodsData.ItemID.Equals(itemID))
			{
				SetSelectedStyle(isSelected);
			}
		}

		public void CheckIsEquipped(UI_MallWnd mallWnd)
		{
			if (!cachedGameObject.activeSelf) return;

			// The equipped mark follows the window's try-on state for these goods.
			if (mallWnd.CheckItemIsTryOn(m_GoodsData))
			{
				m_IsEquipped.SetActive(true);
			}
			else
			{
				m_IsEquipped.SetActive(false);
			}
		}
		void OnClickBtnTimeliness(GameObject go)
		{
			if (!m_CanChangeTimeliness) { return; }
			// Advances to the next price type given by the goods data and redraws only the price
			// area. The corner mark and selection state are untouched.
			m_CurrChoosePrice = m_GoodsData.GetNextPriceType(m_CurrChoosePrice);
			InitUI();
		}
		void OnClickBtnShoppingCar(GameObject go)
		{
			// Passes this cell along with the goods and the chosen price type to the window.
			m_MallWnd.OnClickAddShoppingCar(m_GoodsData, m_CurrChoosePrice , this);
		}
		void OnClickBtnBuy(GameObject go)
		{
			m_MallWnd.OnClickBuyGoods(m_GoodsData, m_CurrChoosePrice);
		}
		void OnClickBtnSend(GameObject go)
		{
			m_MallWnd.OnClickSendGoods(m_GoodsData, m_CurrChoosePrice);
		}
		void OnClickBtnTip(GameObject go)
		{
			m_MallWnd.OnClickCellGoodsTip(m_GoodsData.ItemData);
		}
		void OnClcikGoods(GameObject go)
		{
			m_MallWnd.OnClickCellGoods(this);
		}
	}
}
