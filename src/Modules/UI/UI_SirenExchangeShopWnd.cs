/*
 * Runs the exchange shop window. On show it builds the row pool once, keeps the shop entries
 * matching the player's gender or marked unisex, sizes the wrap content and loads a preview
 * character. Rows are filled lazily through OnInitItem as the wrap content scrolls, and all rows
 * share mItemList and this window. Item clicks come back through OnClickItemSelf, which updates
 * the selection across rows and tries equipment on the preview. Exchange replies refresh limit
 * state on every row. Hiding destroys the preview, hides the cells and clears the selection.
 */
namespace Modules.UI
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Common.Messenger;
	using ClientData;
    using NewPlayer;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

public class UI_SirenExchangeShopWnd : UIWndBase
	{
		[SerializeField] private UITextureEx m_textureBg;
		[SerializeField] GameObject m_btnClose;

		[SerializeField] private UICharacterTextureCtrl m_characterCtrl;
		[SerializeField] GameObject refreshModelBtn;

		/// <summary>
		/// Rebuilt on each show; the indices passed to OnInitItem point into this list.
		/// </summary>
		private List<Item_t_Witchshop> mItemList = new List<Item_t_Witchshop>();

        [SerializeField]
        UI_SirenExchangeRow RowPrefab;
        [SerializeField]
        UIScrollView ScrollView;
        [SerializeField]
        UIWrapContentHelper WrapContent;

        uint m_CurRefreshPrice;
        /// <summary>
        /// 0 means nothing is selected. It is reset on hide, so the first click after reopening
        /// with a nonzero ID refreshes every row.
        /// </summary>
        private ushort m_SelectExchangeID;

		private BagFittingClothesLogic m_FittingClothes;

        private UIPlayer selfCharacter;

		private bool isRideOn = true;
        private Item_t_sundry RefreshPriceConfig;
		/// <summary>
		/// Indexed by wrapIndex in OnInitItem, so its order follows the list returned by
		/// PrepareCell.
		/// </summary>
		private List<UI_SirenExchangeRow> mRowList = new List<UI_SirenExchangeRow>();

		private bool isTips;

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_siren_exchange;
		}
		
		public override void RegisterMessage()
		{
            base.RegisterMessage();
            // Paired with the RemoveListener call in RemoveMessage so the handler is not
            // registered twice.
            Messenger<GameMsg_S2C_WitchshopExchangeRes, ushort>.AddListener("Activity_BusinessExchangeRes", OnExchangeItemRes);
        }
		
		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger<GameMsg_S2C_WitchshopExchangeRes, ushort>.RemoveListener("Activity_BusinessExchangeRes", OnExchangeItemRes);
		}
		
		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(m_btnClose).onClick = OnClickBtnClose;
			UIEventListener.Get(refreshModelBtn).onClick = OnClickRefreshModel;
			m_FittingClothes = new BagFittingClothesLogic();
            WrapContent.onInitItem = OnInitItem;
			m_textureBg.SetMainTexture("UI_BG/", "BG_SirenShop", true);
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_28/Anchor_TL"), ESafeArea.Left);

			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_28/Anchor_TR"), ESafeArea.Right, new List<string>()
			{ "CurrencyRoot/Sprite_TopCurrencyBG" });
			
			SafeArea.AddComponent(transform.Find("Panel_27/Anchor_CL"), ESafeArea.Left);

			SafeArea.AddComponent(transform.Find("Panel_27/Anchor_CR"), ESafeArea.Right);
		}
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			Messenger<bool>.Broadcast("Activity_SirenShopWndIsOpen", true);
            OnShowWndSync();
        }

        private void OnShowWndSync()
        {
            // Cells are created and collected only on the first show; later shows reuse mRowList.
            if (!WrapContent.WasInitPrefab)
            {
                List<GameObject> prefabList = WrapContent.PrepareCell(RowPrefab.gameObject);
				for (int i = 0, prefabCount = prefabList.Count; i < prefabCount; i++)
				{
					var prefab = prefabList[i];
					UI_SirenExchangeRow row = prefab.GetComponent<UI_SirenExchangeRow>();
					if (row)
					{
						mRowList.Add(row);
					}
				}
			}

			m_FittingClothes.InitData();

			mItemList.Clear();
            Item_t_Witchshop[] array = Config_t_Witchshop.Singleton.Array;
			var playerSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            for (int i = 0, arrayCount = array.Length; i < arrayCount; i++)
            {
				var row = array[i];
				
				// Entries with f_Gender 2 are kept for either sex; other entries must match the
				// player's sex cast to byte.
				if ((byte)playerSex == row.f_Gender
				    || row.f_Gender == 2)
				{
					mItemList.Add(row);
				}
            }
            // Sets the item range to the filtered count, then resets the panel so positions
            // restart from the top.
            WrapContent.SetItemRange(mItemList.Count);
            WrapContent.ResetPanelAndClildPos();

            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
        }

        /// <summary>
        /// Shows a wait indicator and polls each frame until the preview callback fires.
        /// selfCharacter, which OnClickItemSelf and OnClickRefreshModel use, is assigned only
        /// inside that callback.
        /// </summary>
        private IEnumerator ShowModel()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), result =>
            {
                isLoad = true;
                selfCharacter = result;
                selfCharacter.CreateRoleCamera();
                m_characterCtrl.TargetPlayer = selfCharacter;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit);
            while (!isLoad)
            {
                yield return null;
            }
            UIMessageMgr.ShowMsgWait(false, "");
        }

        public override void OnHideWnd()
		{
			base.OnHideWnd();
			Messenger<bool>.Broadcast("Activity_SirenShopWndIsOpen", false);
			if (selfCharacter != null)
			{
				// Releases the preview character through the player manager by its number.
				AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
			}
			m_characterCtrl.TargetPlayer = null;
			HideAllItems();
			m_SelectExchangeID = 0;
			m_FittingClothes.CleanData();
			CSingleton<ClientSetting>.Singleton.SetBusinessShopHaveNewItem();
		}

		public void HideAllItems()
		{
            for (int i = 0, rowCount = mRowList.Count; i < rowCount; i++)
            {
				mRowList[i].HideAllItem();
			}
		}

        private void OnInitItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is the first list index for the row; a row starting past the end is left as
            // it is.
            if (minIndex < mItemList.Count)
            {
                mRowList[wrapIndex].InitRow(minIndex, maxIndex, mItemList, this);
            }
        }

        public bool IsTryOnByItem(ClientItemData item)
        {
            // Falls back to the item's own equipped flag only when no fitting logic exists.
            // InitWndOnAwake creates that logic.
            if (m_FittingClothes != null)
            {
                return m_FittingClothes.IsTryOn(item);
            }
            return item.IsEquiped;
        }

        void OnExchangeItemRes(GameMsg_S2C_WitchshopExchangeRes msg, ushort curExchangeID)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // Code 0 is success: every row is refreshed, and only the cell whose ID matches
            // updates its limit text and buttons. Any other code is passed as a string to the
            // tips-by-ID call.
            if (msg.m_nMsgCode == 0)
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("兑换成功"));
                for (int i = 0, rowCount = mRowList.Count; i < rowCount; i++)
                {
					mRowList[i].RefreshExchanged(curExchangeID);
				}
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
        }

        void OnClickBtnClose(GameObject go)
        {
			// Closes this window and returns to the business street window.
			Close();
			UIManager.ShowUISync(UIFlag.ui_business_street);
        }

		void OnClickRefreshModel(GameObject go)
		{
			// Drops all try-on state and redresses the preview in the currently equipped clothes.
			m_FittingClothes.InitData();		
			selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
			RefreshRideOnState();
        }

		public void OnClickItemSelf(ushort exchangeID, ClientItemData itemData)
		{
            // Rows are refreshed only when the selection changes. Non-equipment items are still
            // selected but skip the try-on step.
            if (m_SelectExchangeID != exchangeID)
            {
				m_SelectExchangeID = exchangeID;
                for (int i = 0, rowCount = mRowList.Count; i < rowCount; i++)
				{
					mRowList[i].RefreshSelected(m_SelectExchangeID);
				}
			}

			if (itemData.IsEquip())
			{
				// The fitting logic decides whether this click puts the item on or takes it off.
				// Ride state and the try-on tags on every row are then refreshed.
				TryClothType tryType = m_FittingClothes.TryOnCloth(itemData);
				if (tryType == TryClothType.TryOn)
				{
					selfCharacter.PutOnOneCostumes(itemData);
				}
				else if(tryType == TryClothType.TryOff)
				{
					selfCharacter.PutOffOneCostumes(itemData);
				}
				RefreshRideOnState();

				for (int i = 0, rowCount = mRowList.Count; i < rowCount; i++)
				{
					mRowList[i].CheckClothEquiped(this);
				}
			}
		}
        /// <summary>
        /// Reapplies the vehicle state after costume changes; the ride-down branch also runs
        /// CheckCanFly.
        /// </summary>
        private void RefreshRideOnState()
        {
            if (isRideOn)
            {
                m_characterCtrl.TargetPlayer.RideOnVehicle();
            }
            else
            {
                m_characterCtrl.TargetPlayer.RideDownVehicle();
                m_characterCtrl.TargetPlayer.CheckCanFly();
            }
        }
    }
}
