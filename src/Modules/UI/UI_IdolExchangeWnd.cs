/*
 * Runs the idol shop exchange window. On show it loads a background, builds the player's preview
 * model in a coroutine, and fills a wrapped scroll list whose rows each hold several item cells.
 * RefreshUI rebuilds the item list from the shop config, filtered by role sex, and prices the next
 * refresh from a per-count price list; it runs on show and again when "ExchangeRefreshRes"
 * arrives. Clicking a cell calls back into OnClickItemSelf, which tracks the selected exchange ID,
 * the try-on state in m_FittingClothes and the preview model's costumes. OnHideWnd undoes what
 * OnShowWnd set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Common.AppInterface;
using Common.Messenger;
using ClientData;
using NewPlayer;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
	public class UI_IdolExchangeWnd : UIWndBase
	{
		//唱跳组合卡池商店

		[SerializeField] private UITexture m_textureBg;
		[SerializeField] private GameObject m_btnClose;
		[SerializeField] private GameObject m_btnRefreshItem;
		[SerializeField] private UILabel m_labelRefreshPrice;
		[SerializeField] private UICharacterTextureCtrl m_characterCtrl;

		// 刷新服装
		[SerializeField] private GameObject refreshModelBtn;

		// 坐骑
		[SerializeField] private UISprite m_BtnRideDown;
		/// <summary>
		/// Whether the preview model should sit on its vehicle. OnShowWnd sets it back to true when
		/// the fitted outfit holds a vehicle, and the ride button flips it.
		/// </summary>
		private bool isRideOn = true;

		//情侣装展示
		[SerializeField] private GameObject btnLoversCloths;

		//刷新货币类型
		[SerializeField] private UISprite m_SpRefreshCurrency;

		// 兑换item
		[SerializeField] private UI_IdolExchargeRow RowPrefab;
		[SerializeField] private UIScrollView ScrollView;
		[SerializeField] private UIWrapContentHelper WrapContent;
		/// <summary>
		/// Row components created once by WrapContent.PrepareCell. OnInitItem indexes this by
		/// wrapIndex, so it must hold one entry per prepared cell.
		/// </summary>
		private List<UI_IdolExchargeRow> mRowList = new List<UI_IdolExchargeRow>();
		/// <summary>
		/// Shop entries shown for the current role sex, rebuilt on each RefreshUI. Rows read their
		/// cells from it by absolute index.
		/// </summary>
		private List<Item_t_idolshop> mItemList = new List<Item_t_idolshop>();
		private Common.ImageAssetItem m_bgAsset;
		/// <summary>
		/// Price of the next refresh. RefreshUI sets it, and the refresh click checks the player's
		/// currency against it.
		/// </summary>
		private uint m_CurRefreshPrice = 0;
		// 已选中的itemID
		private ushort m_SelectExchangeID = 0;
		/// <summary>
		/// Try-on state for the preview model. InitData resets it from the current outfit, and
		/// CleanData clears it on hide.
		/// </summary>
		private BagFittingClothesLogic m_FittingClothes;

		private UIPlayer selfCharacter;
		private Item_t_sundry RefreshPriceConfig;

		/// <summary>
		/// Set only just before a refresh request is sent, so the success tip appears when the
		/// reply triggers RefreshUI. It stays set until the next show resets it.
		/// </summary>
		private bool isTips = false;

		/// <summary>
		/// Filled by HasLoversCloths in CheckBtnLoverClothsState and passed to the lovers outfit
		/// window when its button is clicked.
		/// </summary>
		private uint loversShowIndex = 0;

		protected override void SetWndFlag ()
		{
			m_UIID = UIFlag.ui_idol_exchange;
		}

		#region Init

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(m_btnClose).onClick = OnClickBtnClose;
			UIEventListener.Get(m_btnRefreshItem).onClick = OnClickRefreshItem;
			UIEventListener.Get(refreshModelBtn).onClick = OnClickRefreshModel;
			UIEventListener.Get(m_BtnRideDown.cachedGameObject).onClick = OnClickBtnRideDown;
			UIEventListener.Get(btnLoversCloths).onClick = OnClickBtnLoversCloths;
			
			// Sundry config entry 26 supplies the refresh price list and the currency type.
			// RefreshUI reads both, so the entry must be loaded before the first show.
			RefreshPriceConfig = Config_t_sundry.Singleton.GetConfig(26);
			m_FittingClothes = new BagFittingClothesLogic();
			// Rows are filled lazily: the wrap helper calls OnInitItem whenever a cell needs
			// content for a range of item indices.
			WrapContent.onInitItem = OnInitItem;
			// Keeps the side anchors, the model texture control and the currency bar anchors
			// inside the device safe area.
			SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CL/ModelTextureCtrl"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);

			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>()
			{
				"CurrencyRoot/Sprite_TopCurrencyBG",
			}, false, ESafeAreaOffset.All);
		}

		#endregion

		#region Show&Hide

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// Loads the background only when no asset is held. The texture is applied in the load
			// callback, once the asset is ready.
			if (m_bgAsset == null)
			{
				var bgAsset = new Common.ImageAssetItem("UI_BG/", "BG_Common");
				m_bgAsset = bgAsset;
				bgAsset.Load(() => { m_textureBg.mainTexture = bgAsset.TexObject; });
			}
			// Resets try-on state to the current outfit before the lovers button check and the
			// vehicle check read it.
			m_FittingClothes.InitData();
			CheckBtnLoverClothsState();
			// The model loads asynchronously, and a wait indicator stays up until the load
			// callback runs.
			UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
			OnShowWndSync();

			if (m_FittingClothes.HasClothInOrigin(ItemCloth_3rdType.Vehicle))//存在坐骑，才有显示
			{
				// Showing the button also resets the ride state to riding with a white tint,
				// matching the model's default.
				isRideOn = true;
				m_BtnRideDown.color = Color.white;
				m_BtnRideDown.cachedGameObject.SetActive(true);
			}
			else
			{
				m_BtnRideDown.cachedGameObject.SetActive(false);
			}
		}

		private void OnShowWndSync()
		{
			// Cells are prepared only once per window instance, so mRowList is never cleared or
			// rebuilt on later shows.
			if (!WrapContent.WasInitPrefab)
			{
				var rowList = WrapContent.PrepareCell(RowPrefab.gameObject);
				for (int i = 0, max = rowList.Count; i < max; i++)
				{
					var row = rowList[i].GetComponent<UI_IdolExchargeRow>();
					mRowList.Add(row);
				}
			}
			// Clears the tip flag so that opening the window does not show the refresh success
			// message.
			isTips = false;
			RefreshUI();
		}

		private IEnumerator ShowModel()
		{
			UIMessageMgr.ShowMsgWait(true, "");
			var isLoad = false;
			// The callback stores the created model, gives it a camera and hands it to the texture
			// control that displays it.
			GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), result =>
			{
				isLoad = true;
				selfCharacter = result;
				selfCharacter.CreateRoleCamera();
				m_characterCtrl.TargetPlayer = selfCharacter;
			}, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
			// Polls once per frame until the callback fires. If it never fires, the wait indicator
			// stays shown.
			while (!isLoad)
			{
				yield return null;
			}
			UIMessageMgr.ShowMsgWait(false, "");
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();
			// Destroys the preview model by its number. TargetPlayer is cleared afterwards so the
			// control keeps no destroyed model.
			if (selfCharacter != null)
			{
				GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
			}
			m_characterCtrl.TargetPlayer = null;
			HideAllItems();
			// Clears the selection so the next show starts with no item highlighted.
			m_SelectExchangeID = 0;
			m_FittingClothes.CleanData();
			if (m_bgAsset != null)
			{
				m_textureBg.mainTexture = null;
				// m_bgAsset is null after this, and OnShowWnd loads the background again on
				// the next show.
				m_bgAsset.Destroy();
				m_bgAsset = null;
			}

			// On every hide, the idol combination window is made visible again if it exists.
			UIWndBase bussinessStreetWnd = UIManager.GetUIWnd(UIFlag.ui_idol_combination);
			if (bussinessStreetWnd != null)
			{
				bussinessStreetWnd.SetActiveByRoot(true);
			}
		}
		public void HideAllItems()
		{
			for (int i = 0, max = mRowList.Count; i < max; i++)
			{
				mRowList[i].HideAllItem();
			}
		}

		#endregion

		#region Data&UI

		/// <summary>
		/// The wrap helper passes the cell index and the absolute item range for that row. A row
		/// whose range starts past the end of mItemList is left untouched; for example, with 10
		/// items and minIndex 12, nothing is initialised.
		/// </summary>
		private void OnInitItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			if (minIndex < mItemList.Count)
			{
				mRowList[wrapIndex].InitRow(minIndex, maxIndex, mItemList, this);
			}
		}

		/// <summary>
		/// The fitting state decides whether an item counts as tried on; only when that state is
		/// missing does the item's own equipped flag decide.
		/// </summary>
		public bool IsTryOnByItem(ClientItemData item)
		{
			if (m_FittingClothes != null)
			{
				return m_FittingClothes.IsTryOn(item);
			}
			return item.IsEquiped;
		}

		/// <summary>
		/// Needs TargetPlayer to be set. The button tint marks the state: white when riding, black
		/// when not. Riding down also lets the model check whether it can fly.
		/// </summary>
		private void RefreshRideOnState()
		{
			if (isRideOn)
			{
				m_characterCtrl.TargetPlayer.RideOnVehicle();
				m_BtnRideDown.color = Color.white;
			}
			else
			{
				m_characterCtrl.TargetPlayer.RideDownVehicle();
				m_characterCtrl.TargetPlayer.CheckCanFly();
				m_BtnRideDown.color = Color.black;
			}
		}
		public void RefreshUI()
		{
			if (isTips)
			{
				UIMessageMgr.ShowMessageTips(Localization.Get("刷新成功"));
			}
			// Rebuilds from the full shop config each time. An entry stays when its gender equals
			// the role sex or its gender value is 2, which passes for either sex.
			mItemList.Clear();
			Item_t_idolshop[] idolshops = Config_t_idolshop.Singleton.Array;
			var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
			for (int i = 0, length = idolshops.Length; i < length; i++)
			{
				
				if ((byte)sex == idolshops[i].f_Gender || idolshops[i].f_Gender == 2)
				{
					mItemList.Add(idolshops[i]);
				}
			}
			// Sets the item count before resetting positions, so the helper lays out the right
			// number of cells from the top.
			WrapContent.SetItemRange(mItemList.Count);
			WrapContent.ResetChildPositions();
			// 刷新选中状态
			for (int i = 0, max = mRowList.Count; i < max; i++)
			{
				mRowList[i].RefreshSelected();
			}
			var idolExchangeInfo = CSingleton<ClientIdol>.Singleton.IdolExchangeInfo;
			var refreshCount = idolExchangeInfo.m_nRefreshCount;
			// The refresh count indexes the price list and clamps to its last entry. Example:
			// prices [10, 20, 50] give 10 at count 0, 50 at count 2 and also 50 at count 5.
			m_CurRefreshPrice = refreshCount >= RefreshPriceConfig.PriceList.Count
				? RefreshPriceConfig.PriceList[RefreshPriceConfig.PriceList.Count - 1] 
				: RefreshPriceConfig.PriceList[(int)refreshCount];
			
			m_labelRefreshPrice.text = m_CurRefreshPrice.ToString();
			// The currency sprite follows the config's currency type and is resized to its native
			// pixel size.
			m_SpRefreshCurrency.spriteName = CommonClass.GetCurrencySpriteName((MallCurrencyType)RefreshPriceConfig.f_CurrencyType);
			m_SpRefreshCurrency.MakePixelPerfect();
		}

		/// <summary>
		/// Reply to an exchange request. curExchangeID arrives with the message and is passed to
		/// every row so the exchanged cell can update; a non-zero code is shown as a tip using its
		/// string form.
		/// </summary>
		private void OnExchangeItemRes(GameMsg_S2C_Idol_ExchangeItemRes msg, ushort curExchangeID)
		{
			// Hides the wait indicator for both success and failure.
			UIMessageMgr.ShowMsgWait(false, "");
			if (msg.m_nMsgCode == 0)//兑换成功
			{
				UIMessageMgr.ShowMessageTipsById(Localization.Get("兑换成功"));
				for (int i = 0, max = mRowList.Count; i < max; i++)
				{
					mRowList[i].RefreshExchanged(curExchangeID);
				}
			}
			else
			{
				UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
			}
		}
		#endregion
		#region 点击处理
		private void OnClickBtnClose(GameObject go)
		{
			// Returns to the business street window when that window opened this one; otherwise
			// the window just closes.
			if (PreUIID == UIFlag.ui_business_street)
			{
				UIManager.ShowUISync(UIFlag.ui_business_street, UIFlag.none, false, null, UIID);
			}
			else
			{
				Close();
			}
		}
		private void OnClickRefreshItem(GameObject go)
		{
			// Refreshing is blocked once the refresh count reaches the VIP limit, before any
			// currency check runs.
			var curTimes = CSingleton<ClientIdol>.Singleton.IdolExchangeInfo.m_nRefreshCount;
			var maxTimes = CSingleton<ClientVIP>.Singleton.Config.f_RefreshNumOfStarCoinExchange;
			if (curTimes >= maxTimes)//已达到最大自动刷新的限制
			{
				CSingleton<ClientVIP>.Singleton.ShowTimesNotEnough();
				return;
			}
			// The refresh request is sent only when the currency check returns true. The tip flag
			// is set first so the reply's RefreshUI shows the success message.
			if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(CSingleton<ClientIdol>.Singleton.refreshCurrencyType, m_CurRefreshPrice))
			{
				isTips = true;
				CSingleton<ClientIdol>.Singleton.SendMsgExchangeRefresh();
			}
		}
		private void OnClickRefreshModel(GameObject go)
		{
			// Resets try-on state and dresses the model in the current outfit again, then
			// reapplies the ride state and the lovers button.
			m_FittingClothes.InitData();
			selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
			RefreshRideOnState();
			CheckBtnLoverClothsState();
		}

		private void OnClickBtnRideDown(GameObject go)
		{
			// Ignored until the preview model is loaded, because RefreshRideOnState needs
			// TargetPlayer.
			if (m_characterCtrl.TargetPlayer != null)
			{
				isRideOn = !isRideOn;
				RefreshRideOnState();
			}
		}
		private void OnClickBtnLoversCloths(GameObject go)
		{
			UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
		}
		public void OnClickItemSelf(ushort exchangeID, ClientItemData itemData)
		{
			// Rows are highlighted again only when the selection changes. Clicking the same item
			// again still runs the try-on logic below.
			if (m_SelectExchangeID != exchangeID)
			{
				m_SelectExchangeID = exchangeID;
				for (int i = 0, max = mRowList.Count; i < max; i++)
				{
					mRowList[i].RefreshSelected(m_SelectExchangeID);
				}
			}
			// Only equippable items change the preview; any other item just updates the selection.
			if (itemData.IsEquip())
			{
				// TryOnCloth reports whether the item was put on or taken off, and the model
				// mirrors that one costume instead of being fully redressed.
				var result = m_FittingClothes.TryOnCloth(itemData);
				if (result == TryClothType.TryOn)
				{
					selfCharacter.PutOnOneCostumes(itemData);
				}
				else if (result == TryClothType.TryOff)
				{
					selfCharacter.PutOffOneCostumes(itemData);
				}
				// Reapplies the current ride state after the costume change, then lets every row
				// update its equipped marks.
				RefreshRideOnState();
				
				for (int i = 0, max = mRowList.Count; i < max; i++)
				{
					mRowList[i].CheckClothEquiped(this);
				}
				CheckBtnLoverClothsState();
			}
		}

		private void CheckBtnLoverClothsState()
		{
			if (m_FittingClothes != null)
			{
				// Reset before the call so the index reflects only this check's result.
				loversShowIndex = 0;
				btnLoversCloths.SetActive(m_FittingClothes.HasLoversCloths(ref loversShowIndex));
			}
		}

		#endregion
		#region RegisterMessage

		public override void RegisterMessage()
		{
			base.RegisterMessage();
			// Registers both replies. RemoveMessage must drop the same pair with the same
			// handlers.
			Messenger<GameMsg_S2C_Idol_ExchangeItemRes, ushort >.AddListener("ExchangeRes", OnExchangeItemRes);
			Messenger.AddListener("ExchangeRefreshRes", RefreshUI);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger<GameMsg_S2C_Idol_ExchangeItemRes, ushort >.RemoveListener("ExchangeRes", OnExchangeItemRes);
			Messenger.RemoveListener("ExchangeRefreshRes", RefreshUI);
		}

		#endregion
	}
}
