/*
 * Shows the illustrated handbook's ride entries two at a time, with left and right buttons to
 * change page. OnShowWnd loads the full ride config list, starts the background image and particle
 * effect loads, and applies the gold filter by default. Each filter button rebuilds
 * illCurRideList, recomputes the page count, goes back to page 1 and calls LoadModelByPage.
 * LoadModelByPage destroys the previous models, updates the page buttons and creates up to two
 * model cells from the shared playerModel prefab. OnHideWnd releases the background assets and the
 * models and nulls the asset fields, so the next show loads them again.
 */
using ClientData;
using Common;
using Common.Messenger;
using LOGIN;
using NewPlayer;
using NewShop;
using System;
using System.Collections.Generic;
using UILib;
using UnityEngine;
using UnityGameUITool;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_IllRide : UIWndBase
	{
		[SerializeField]
		private GameObject BtnBack;
		[SerializeField]
		private GameObject BtnIsHave;
		[SerializeField]
		private GameObject BtnGem;
		[SerializeField]
		private GameObject BtnGold;
		[SerializeField]
		private GameObject BtnSilver;
		[SerializeField]
		private GameObject BtnLeft;
		[SerializeField]
		private GameObject BtnRight;
		[SerializeField]
		private UITexture bgTexture;
		[SerializeField]
		private UIGrid uiGrid;
		private NGUIAssetItem playerModel;
		private ImageAssetItem bgAsset;
		/// <summary>
		/// One slot for each position on a page; the entry at list index i goes into slot i % 2.
		/// </summary>
		private GameObject[] models = new GameObject[2];
		/// <summary>
		/// Page numbers start at 1.
		/// </summary>
		private int curPageCount = 1;
		/// <summary>
		/// Set by the filter handlers to ceil(illCurRideList.Count / 2).
		/// </summary>
		private int totalPageCount = 0;
		private int totalRideCount = 0;
		/// <summary>
		/// The full ride list from config; illCurRideList below is the filtered subset that is
		/// paged.
		/// </summary>
		private List<Item_t_Illustratedhandbook> illRideList = new List<Item_t_Illustratedhandbook>();
		private List<Item_t_Illustratedhandbook> illCurRideList = new List<Item_t_Illustratedhandbook>();
		private EffectAssetItem bgEffect;
		private Transform bgEffectTrans;
		/// <summary>
		/// Taken from the show data and passed on when going back to the illustration window.
		/// </summary>
		private UIFlag _preFlag;
		protected override void SetWndFlag()
		{
			base.m_UIID = UIFlag.ui_illride;
		}
		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(this.BtnBack).onClick = new UIEventListener.VoidDelegate(this.OnBackClick);
			UIEventListener.Get(this.BtnLeft).onClick = new UIEventListener.VoidDelegate(this.OnLeftClick);
			UIEventListener.Get(this.BtnRight).onClick = new UIEventListener.VoidDelegate(this.OnRightClick);
			UIEventListener.Get(this.BtnIsHave).onClick = new UIEventListener.VoidDelegate(this.OnIsHaveClick);
			UIEventListener.Get(this.BtnGem).onClick = new UIEventListener.VoidDelegate(this.OnGemClick);
			UIEventListener.Get(this.BtnGold).onClick = new UIEventListener.VoidDelegate(this.OnGoldClick);
			UIEventListener.Get(this.BtnSilver).onClick = new UIEventListener.VoidDelegate(this.OnSilverClick);
			SafeArea.AddComponent(base.transform.Find("Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
			Transform currencyAnchor = base.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR");
			ESafeArea currencyArea = ESafeArea.Right;
			List<string> list = new List<string>();
			list.Add("CurrencyRoot/Sprite_TopCurrencyBG");
			SafeArea.AddComponent(currencyAnchor, currencyArea, list, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(base.transform.Find("Anchor_Right"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
		}
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// ExData is optional; when it is null, the previous _preFlag is kept.
			if (wndData.ExData != null)
			{
				this._preFlag = (UIFlag)wndData.ExData;
			}
			this.illRideList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.Ride);
			// Ceiling of half the list size, so 5 entries give 3; LoadModelByPage later overwrites
			// this with the filtered list's count.
			this.totalRideCount = (int)Math.Ceiling((double)(this.illRideList.Count / 2f));
			// The null checks stop a reload while the window stays shown; OnHideWnd nulls these
			// fields so the next show loads them again.
			if (this.bgAsset == null)
			{
				this.bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C", false, false);
				this.bgAsset.Load(delegate
				{
					this.bgTexture.mainTexture = this.bgAsset.TexObject;
				});
			}
			if (this.bgEffect == null)
			{
				this.bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
				this.bgEffect.Load(delegate
				{
					// The effect instance is parented under the background texture with an
					// identity local transform, so it sits exactly on the texture.
					this.bgEffectTrans = (UnityEngine.Object.Instantiate(this.bgEffect.Prefab) as GameObject).transform;
					this.bgEffectTrans.parent = this.bgTexture.transform;
					this.bgEffectTrans.localPosition = Vector3.zero;
					this.bgEffectTrans.localRotation = Quaternion.identity;
					this.bgEffectTrans.localScale = Vector3.one;
					this.bgEffectTrans.gameObject.AddComponent<UIParticlesEffectAutoSort>();
				});
			}
			// Gold (item level 2) is the default filter; the handler ignores its GameObject
			// argument, so null is passed.
			this.OnGoldClick(null);
		}
		private void LoadModelByPage(int pageCount)
		{
			this.DestoryAllModel();
			this.RefreshChangePageBtnUI();
			this.totalRideCount = this.illCurRideList.Count;
			// num is the list index of the first entry on the page; for example page 3 starts at
			// index 4.
			int num = (pageCount - 1) * 2;
			// This is the number of entries left from this page on, capped at 2 below; with 5
			// entries on page 3, 5 - 4 = 1 model is loaded.
			int modelCount = this.totalRideCount - (pageCount - 1) * 2;
			modelCount = ((modelCount >= 2) ? 2 : modelCount);
			for (int i = num; i < num + modelCount; i++)
			{
				this.LoadModelHandler(i, this.totalRideCount);
			}
		}
		private void LoadModelHandler(int index, int totalCount)
		{
			// pos is the slot on the page: index 4 goes to slot 0, index 5 to slot 1.
			int pos = index % 2;
			Item_t_Illustratedhandbook item_t_Illustratedhandbook = this.illCurRideList[index];
			// One prefab asset item is created once and reused for every cell and page.
			if (this.playerModel == null)
			{
				this.playerModel = new NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_character");
			}
			this.playerModel.Load(delegate
			{
				GameObject original = (GameObject)this.playerModel.Prefab;
				// Each completed load adds a new child to the grid and stores it in the page slot.
				this.models[pos] = NGUITools.AddChild(this.uiGrid.gameObject, original);
			});
			// The cell receives the handbook entry, the player's sex and this window.
			this.models[pos].GetComponent<UI_Cell_ModelPlayer>().InitUI(item_t_Illustratedhandbook, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, this);
			this.uiGrid.repositionNow = true;
		}
		private void DestoryAllModel()
		{
			// Tracks whether anything was destroyed, so the message below goes out only when at
			// least one model existed.
			bool flag = false;
			for (int i = 0; i < 2; i++)
			{
				if (this.models[i] != null)
				{
					UnityEngine.Object.Destroy(this.models[i].gameObject);
					flag = true;
				}
			}
			if (flag)
			{
				// Notifies whatever listens on the Messenger for this string after the page's
				// models are gone.
				Messenger.Broadcast("Str_DestoryUIPlayerMangerObj");
			}
		}
		/// <summary>
		/// Exactly one page hides both buttons; zero pages leaves them as they were; on the first
		/// page only Right shows, on the last only Left, and between them both show.
		/// </summary>
		private void RefreshChangePageBtnUI()
		{
			if (this.totalPageCount == 1)
			{
				this.BtnLeft.gameObject.SetActive(false);
				this.BtnRight.gameObject.SetActive(false);
				return;
			}
			if (this.totalPageCount <= 1)
			{
				return;
			}
			if (this.curPageCount == 1)
			{
				this.BtnLeft.gameObject.SetActive(false);
				this.BtnRight.gameObject.SetActive(true);
				return;
			}
			if (this.curPageCount == this.totalPageCount)
			{
				this.BtnLeft.SetActive(true);
				this.BtnRight.SetActive(false);
				return;
			}
			this.BtnLeft.SetActive(true);
			this.BtnRight.SetActive(true);
		}
		public override void OnHideWnd()
		{
			base.OnHideWnd();
			if (this.bgAsset != null)
			{
				this.bgAsset.Destroy();
				this.bgAsset = null;
				this.bgTexture.mainTexture = null;
			}
			if (this.bgEffect != null)
			{
				this.bgEffect.Destroy();
				this.bgEffect = null;
				if (this.bgEffectTrans != null)
				{
					UnityEngine.Object.Destroy(this.bgEffectTrans.gameObject);
				}
				this.bgEffectTrans = null;
			}
			this.DestoryAllModel();
		}
		private void OnBackClick(GameObject go)
		{
			this.Close();
			// When returning to the illustration screen, the personal info window is passed as the
			// one it goes back to unless _preFlag is none, in which case none is passed.
			if (this.PreUIID == UIFlag.ui_illustration)
			{
				UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, (this._preFlag == UIFlag.none) ? this._preFlag : UIFlag.ui_personal_info_new, false, this._preFlag, this.UIID);
				return;
			}
			UIManager.ShowUISync(UIFlag.ui_illustration, this._preFlag);
		}
		private void OnLeftClick(GameObject go)
		{
			// Going back from page 1 does nothing.
			if (this.curPageCount == 1)
			{
				return;
			}
			this.curPageCount--;
			this.LoadModelByPage(this.curPageCount);
		}
		private void OnRightClick(GameObject go)
		{
			// Going forward from the last page does nothing; with zero pages, page 1 never equals
			// 0, so this check does not stop it.
			if (this.curPageCount == this.totalPageCount)
			{
				return;
			}
			this.curPageCount++;
			this.LoadModelByPage(this.curPageCount);
		}
		private void OnIsHaveClick(GameObject go)
		{
			this.illCurRideList.Clear();
			// Owned filter: each finished handbook id is looked up in config, and only entries of
			// type 5 are kept; ids with no config are skipped, and the list keeps the order of
			// FinishHandBookList.
			foreach (uint current in CSingleton<ClientItem>.Singleton.FinishHandBookList)
			{
				Item_t_Illustratedhandbook config = Config_t_Illustratedhandbook.Singleton.GetConfig(current);
				if (config != null && config.f_Type == 5)
				{
					this.illCurRideList.Add(config);
				}
			}
			this.totalRideCount = this.illCurRideList.Count;
			// For example, 3 entries give 2 pages and 0 entries give 0 pages.
			this.totalPageCount = (int)Math.Ceiling((double)(this.illCurRideList.Count / 2f));
			this.curPageCount = 1;
			this.LoadModelByPage(this.curPageCount);
		}
		private void OnGemClick(GameObject go)
		{
			this.illCurRideList.Clear();
			foreach (Item_t_Illustratedhandbook current in this.illRideList)
			{
				// The gem filter keeps item level 3; the gold and silver handlers below do the
				// same for levels 2 and 1.
				if (current.f_ItemLevel == 3)
				{
					this.illCurRideList.Add(current);
				}
			}
			this.totalRideCount = this.illCurRideList.Count;
			this.totalPageCount = (int)Math.Ceiling((double)(this.illCurRideList.Count / 2f));
			this.curPageCount = 1;
			this.LoadModelByPage(this.curPageCount);
		}
		private void OnGoldClick(GameObject go)
		{
			this.illCurRideList.Clear();
			foreach (Item_t_Illustratedhandbook current in this.illRideList)
			{
				if (current.f_ItemLevel == 2)
				{
					this.illCurRideList.Add(current);
				}
			}
			this.totalRideCount = this.illCurRideList.Count;
			this.totalPageCount = (int)Math.Ceiling((double)(this.illCurRideList.Count / 2f));
			this.curPageCount = 1;
			this.LoadModelByPage(this.curPageCount);
		}
		private void OnSilverClick(GameObject go)
		{
			this.illCurRideList.Clear();
			foreach (Item_t_Illustratedhandbook current in this.illRideList)
			{
				if (current.f_ItemLevel == 1)
				{
					this.illCurRideList.Add(current);
				}
			}
			this.totalRideCount = this.illCurRideList.Count;
			this.totalPageCount = (int)Math.Ceiling((double)(this.illCurRideList.Count / 2f));
			this.curPageCount = 1;
			this.LoadModelByPage(this.curPageCount);
		}
	}
}
