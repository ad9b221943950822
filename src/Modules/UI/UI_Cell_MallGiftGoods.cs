/*
 * Shows one gift in the gift mall list and forwards its clicks to the owning UI_Mall_Gift window.
 * Show fills the cell from a goods record at its first price type and loads the icon
 * asynchronously. It also switches the discount, limited-sale and up-probability parts on or off
 * and tints the buy button from the window's IsSelf flag. ClearIcon releases the loaded icon
 * whenever the cell is shown again, hidden or destroyed.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI {
	public class UI_Cell_MallGiftGoods : MonoBehaviour
	{
		[SerializeField] private UILabel lblName;
		[SerializeField] private UILabel lblLeftTime;
		[SerializeField] private UILabel lblPrice;

		[SerializeField] private GameObject timeLimitTag;
		[SerializeField] private GameObject leftTimeObj;
		[SerializeField] private GameObject btnTips;
		
		[SerializeField] private UITexture txIcon;
		[SerializeField] private UISprite spriteCurrency;
		[SerializeField] private UISprite btnBuy;
		[SerializeField] private GameObject upProbability;
		[SerializeField] private UILabel lblOriginalPrice;
		[SerializeField] private UILabel discountLine;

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

		private Transform m_Trans;

		public Transform cachedTransform
		{
			get
			{
				if (m_Trans == null)
					m_Trans = transform;
				return m_Trans;
			}
		}

		/// <summary>
		/// Holds the index last passed to Show.
		/// </summary>
		[HideInInspector]
		public int dataIndex;

#pragma warning restore 649

		private ImageAssetItem iconAsset;
		private ePriceType m_CurrChoosePrice;
		private UI_Mall_Gift mallGiftWnd = null;
		private ClientGoodsData goodsData = null;

		void Start()
		{
			// Both handlers dereference goodsData and mallGiftWnd, so they assume Show has already
			// run.
			UIEventListener.Get(btnBuy.cachedGameObject).onClick = OnClickBtnBuy;
			UIEventListener.Get(btnTips).onClick = this.OnClickBtnItemTips;
		}

		public void Show(ClientGoodsData goodsData , UI_Mall_Gift giftCtrl , int index)
		{
			this.goodsData = goodsData;
			this.mallGiftWnd = giftCtrl;
			this.dataIndex = index;
			// Releases any icon from an earlier showing before the new one is loaded.
			ClearIcon();

			// Only the first price type of the goods is displayed.
			m_CurrChoosePrice = goodsData.FirstPrice.PriceType;
			iconAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(goodsData.ItemData.ConfigData), true);
			iconAsset.Load(() =>
			{
				txIcon.mainTexture = iconAsset.TexObject;
			});

			lblName.text = goodsData.ItemData.ConfigData.f_Name;
			lblPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();

			lblOriginalPrice.cachedGameObject.SetActive(goodsData.IsDiscount);
			discountLine.gameObject.SetActive(goodsData.IsDiscount);
			// Without a discount a single label shows the original price at y 0. With a discount
			// it moves to y 15 and shows the current price, while lblOriginalPrice shows the
			// original.
			if (!goodsData.IsDiscount)
			{
				lblPrice.transform.localPosition = new Vector3(21, 0, 0);
			}
			else
			{
				lblPrice.transform.localPosition = new Vector3(21, 15, 0);
				lblOriginalPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();
				lblPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).CurrentPrice.ToString();
			}
			spriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(goodsData.CurrencyType);

			if(goodsData.IsLimitSell)
			{
				timeLimitTag.SetActive(true);
				leftTimeObj.SetActive(true);
				bool isMoreDate = false;
				// CloseSellTime is cast to int for the left-time text, and the isMoreDate flag it
				// returns is not read.
				lblLeftTime.text = string.Format(Localization.Get("剩余{0}"),BagWndData_Def.GetStringOfLeftTime((int)goodsData.CloseSellTime, ref isMoreDate));
			}
			else
			{
				timeLimitTag.SetActive(false);
				leftTimeObj.SetActive(false);
			}

            // The buy button is white when the gift window's IsSelf is true and black otherwise.
            if (mallGiftWnd.IsSelf)
            {
                btnBuy.color = Color.white;
            }
            else
            {
                btnBuy.color = Color.black;
            }

			cachedGameObject.SetActive(true);

			Item_t_gift itemGift = Config_t_gift.Singleton.GetConfig(goodsData.ItemID);
			// A gift with no config row never shows the up-probability tag. Otherwise the tag
			// follows the saved server time.
			bool isInRate = itemGift != null && itemGift.IsInUpProbabilityTime(CSingleton<ClientPlayer>.Singleton.SavedServerTime);
			upProbability.SetActive(isInRate);
		}

		public void Hide()
		{
			cachedGameObject.SetActive(false);
			ClearIcon();
		}

		void OnDestroy()
		{
			ClearIcon();
		}

		void ClearIcon()
		{
			// Destroys the loaded asset and clears the texture so a reused cell shows no old icon.
			// A second call does nothing because the field is nulled.
			if(iconAsset != null)
			{
				iconAsset.Destroy();
				iconAsset = null;
				txIcon.mainTexture = null;
			}
		}


		private void OnClickBtnBuy(GameObject go)
		{
			mallGiftWnd.BuyGift(goodsData.ItemID);
		}

		void OnClickBtnItemTips(GameObject go)
		{
			mallGiftWnd.ShowGiftInfo(goodsData.ItemData);
		}

	}
}
