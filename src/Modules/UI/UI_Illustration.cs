/*
 * Shows the illustrated handbook window: a grid of activity entries built from the handbook
 * activity config, a carousel of three model previews per page taken from the first activity's
 * outfit list, a countdown label, and buttons that open the per-category handbook windows.
 * InitWndOnAwake wires the buttons and builds the activity items once. OnShowWnd loads the
 * background image and effect, shows the current page and starts a one-second countdown timer;
 * OnHideWnd releases the background assets, destroys the previews and stops that timer. Paging
 * changes curPageCount and rebuilds the three model slots through LoadModelByPage. Messenger
 * events refresh the activity items or open a reward window, and GetLittleRedPoint supplies
 * notification dots for six of the category buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UnityGMClient.Public;
using UnityGMClient.UI;
using UnityGMClient.UI.Utility;

namespace Modules.UI
{
	/// <summary>
	/// Implements UI_ActivityItem.IHandler so each activity cell can call back into OnClickCell,
	/// and ILittleRedPointable so the red-dot system can query the category buttons.
	/// </summary>
	public class UI_Illustration : UIWndBase, ILittleRedPointable, UI_ActivityItem.IHandler
	{
		[SerializeField] GameObject BtnBack;
		[SerializeField] GameObject BtnCloth;
		[SerializeField] GameObject BtnAccessory;
		[SerializeField] GameObject BtnMount;
		[SerializeField] GameObject BtnWing;
		[SerializeField] GameObject BtnSprite;
		[SerializeField] GameObject BtnBaby;
		[SerializeField] GameObject BtnShop;
		[SerializeField] UITexture bgTexture;
		[SerializeField] GameObject BtnLeft;
		[SerializeField] GameObject BtnRight;
		[SerializeField] UIGrid uiGrid;

		[SerializeField] UILabel Tip;//礼物提示语栏

		[SerializeField] UIGrid m_GridItem;
		[SerializeField] private UI_ActivityItem m_CellActivityItem;

		/// <summary>
		/// Message name broadcast by DestoryAllModel each time the preview slots are torn down.
		/// </summary>
		public const string Str_DestoryUIPlayerMangerObj = "Str_DestoryUIPlayerMangerObj";

		/// <summary>
		/// Filled from config in InitWndOnAwake; each entry gets one UI_ActivityItem in
		/// m_ActivityItemList at the same index.
		/// </summary>
		List<Item_t_Illustratedhandbook_activity> illActivityList = new List<Item_t_Illustratedhandbook_activity>();
		List<UI_ActivityItem> m_ActivityItemList = new List<UI_ActivityItem>();
		Common.ImageAssetItem m_BGElem = null;
		/// <summary>
		/// One asset item per preview kind (player, spirit, baby), created on first use, reused
		/// across page changes and released only in OnDestroy.
		/// </summary>
		Common.NGUIAssetItem playerModel;
		Common.NGUIAssetItem spilitModel;
		Common.NGUIAssetItem babyModel;
		Common.EffectAssetItem bgEffect;
		Transform bgEffectTrans;

		/// <summary>
		/// One slot per position on the current page; an outfit at config index i goes into slot i
		/// % 3.
		/// </summary>
		GameObject[] models = new GameObject[3];
		/// <summary>
		/// Taken from the show data and passed on to every category window and to the back
		/// navigation.
		/// </summary>
		UIFlag _preFlag;
		/// <summary>
		/// One-based, so the first page is 1 and the last equals totalPageCount.
		/// </summary>
		int curPageCount = 1; //左右翻页
		int totalPageCount; //总的页数
		UIWndData UIData;

		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		/// <summary>
		/// Written by RefreshTimeLabel from the remaining time before they are formatted.
		/// </summary>
		int day;
		int hour;
		int minutes;
		int sec;

		/// <summary>
		/// The same offset is used for every red dot returned by GetLittleRedPoint.
		/// </summary>
		Vector3 littleRedPointPos = new Vector3(35f, 18f, 0f);

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_illustration;
		}

		//创建无支持界面跳转 增加传值
		public static void Create()
		{
			// Opens this window without hiding any other window.
			UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, UIFlag.none, false, null);
		}

		//带支持界面跳转传值	 隐藏UI
		public static new void Create(UIFlag hideID)
		{
			// Same as the parameterless Create, but also hides the window given by hideID.
			UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, UIFlag.none, false, null, hideID);
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			illActivityList = Config_t_Illustratedhandbook_activity.Singleton.IllActivityList;
			// Three models per page over the first activity's outfits, so 7 outfits give
			// ceil(7 / 3f) = 3 pages. With no outfits this is 0, and RefreshChangePageBtnUI then
			// leaves both page buttons as they were.
			totalPageCount = (int)Math.Ceiling(Config_t_Illustratedhandbook_activity.Singleton.Array[0].ClothConfigs.Count / 3f);
			UIEventListener.Get(BtnBack).onClick = OnBackClick;
			UIEventListener.Get(BtnCloth).onClick = OnClothClick;
			UIEventListener.Get(BtnAccessory).onClick = OnAccessoryClick;
			UIEventListener.Get(BtnMount).onClick = OnMountClick;
			UIEventListener.Get(BtnWing).onClick = OnWingClick;
			UIEventListener.Get(BtnSprite).onClick = OnSpriteClick;
			UIEventListener.Get(BtnBaby).onClick = OnBabyClick;
			UIEventListener.Get(BtnShop).onClick = OnShopClick;
			UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
			UIEventListener.Get(BtnRight).onClick = OnRightClick;

			for (int i = 0; i < illActivityList.Count; ++i)
			{
				UI_ActivityItem item;
				if (i <= m_ActivityItemList.Count - 1)
				{
					//缓存中取
					item = m_ActivityItemList[i];
				}
				else
				{
					// New cells are cloned from the template item under the activity grid.
					item = m_CellActivityItem.Instantiate(m_GridItem.transform);
				}
				m_ActivityItemList.Add(item);
				item.Init(this, illActivityList[i]);
				// Each cell's GameObject is named after its activity id.
				item.name = illActivityList[i].f_ID.ToString();
				item.Show = true;
			}

			// Requests the baby bag data from ClientBaby, which the baby previews and category may
			// rely on.
			GetBabyBagInfo();

			// Registers the window's anchors with SafeArea so left and right groups are shifted on
			// screens with insets.
			SafeArea.AddComponent(transform.Find("Panel_22/Anchor_Left"), ESafeArea.Left);
			SafeArea.AddComponent(transform.Find("Panel_22/Anchor_TL"), ESafeArea.Left);
			SafeArea.AddComponent(transform.Find("Panel_22/Anchor_Right"), ESafeArea.Right);
			SafeArea.AddComponent(transform.Find("Panel_22/Anchor_RL"), ESafeArea.Right);
			SafeArea.AddComponent(transform.Find("Panel_22/UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
			SafeArea.AddComponent(transform.Find("Panel_22/Anchor_Right"), ESafeArea.Right);
		}

		void GetBabyBagInfo()
		{
			CSingleton<ClientData.ClientBaby>.Singleton.GetBabyBagInfo();
		}


		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			UIData = wndData;
			// When set, ExData must hold a boxed UIFlag, since the unboxing cast would throw on
			// any other type.
			if (wndData.ExData != null)
			{
				_preFlag = (UIFlag)wndData.ExData;
			}
			// The background and effect are recreated here only after OnHideWnd has released them
			// and set the fields back to null.
			if (null == m_BGElem)
			{
				m_BGElem = new Common.ImageAssetItem("UI_BG/", "HandBook_C", false);
				m_BGElem.Load(() => { bgTexture.mainTexture = m_BGElem.TexObject; });
			}
			if (bgEffect == null)
			{
				bgEffect = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
				// The effect is parented under the background texture with a zeroed local
				// transform, and UIParticlesEffectAutoSort is added so its particles sort with the
				// NGUI panel.
				bgEffect.Load(() =>
				  {
					  var effectObj = (GameObject.Instantiate(bgEffect.Prefab) as GameObject);
					  effectObj.transform.parent = bgTexture.transform;
					  bgEffectTrans = effectObj.transform;
					  bgEffectTrans.localPosition = Vector3.zero;
					  bgEffectTrans.localRotation = Quaternion.identity;
					  bgEffectTrans.localScale = Vector3.one;
					  effectObj.AddComponent<UIParticlesEffectAutoSort>();
				  });
			}
			// curPageCount is not reset on hide, so reopening the window returns to the page last
			// viewed.
			LoadModelByPage(curPageCount);
			// Starts the countdown immediately and repeats it every second until OnHideWnd cancels
			// it.
			InvokeRepeating("RefreshTimeLabel", 0, 1f);
		}

		void RefreshActivityUI()
		{
			for (int i = 0; i < m_ActivityItemList.Count; ++i)
			{
				m_ActivityItemList[i].RefreshUI();
			}
		}

		/// <summary>
		/// Overload with the uint signature Messenger&lt;uint&gt; requires; the handbook id is
		/// ignored and every cell is refreshed.
		/// </summary>
		void RefreshActivityUI(uint handbookID)
		{
			RefreshActivityUI();
		}

		/// <summary>
		/// 刷新翻页按钮
		/// </summary>
		void RefreshChangePageBtnUI()
		{
			// With one page both arrows are hidden; with more, the left arrow hides on page 1 and
			// the right arrow on the last page, e.g. page 1 of 3 shows only the right arrow.
			if (this.totalPageCount == 1)
			{
				BtnLeft.gameObject.SetActive(false);
				BtnRight.gameObject.SetActive(false);
			}
			else if (this.totalPageCount > 1)
			{
				if (this.curPageCount == 1)
				{
					BtnLeft.gameObject.SetActive(false);
					BtnRight.gameObject.SetActive(true);
				}
				else if (this.curPageCount == this.totalPageCount)
				{
					BtnLeft.SetActive(true);
					BtnRight.SetActive(false);
				}
				else
				{
					BtnLeft.SetActive(true);
					BtnRight.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Destroys the current previews, then loads up to three outfits for the page. With 7
		/// outfits, page 1 takes indexes 0 to 2 (length 7 capped to 3), and page 3 starts at index
		/// 6 with length 7 - 6 = 1, so one model fills slot 0.
		/// </summary>
		void LoadModelByPage(int pageCount)
		{
			DestoryAllModel();
			RefreshChangePageBtnUI();
			int totalCount = Config_t_Illustratedhandbook_activity.Singleton.Array[0].ClothConfigs.Count; //总的套装数量
			int startIndex = (pageCount - 1) * 3; //从这里开始截数据
			int length = totalCount - (pageCount - 1) * 3; //有多少需要截取
			length = length >= 3 ? 3 : length;

			for (int index = startIndex; index < startIndex + length; index++)
			{
				LoadModelHandler(index, totalCount);
			}
		}

		void LoadModelHandler(int index, int totalCount)
		{
			// Slot on the page for this outfit: index 4 goes into slot 1.
			int pos = index % 3;
			Item_t_Illustratedhandbook config = Config_t_Illustratedhandbook_activity.Singleton.Array[0].ClothConfigs[index];
			HandBookType type = (HandBookType)config.f_Type;
			// The outfit type picks the preview prefab: player-worn types, spirit, or baby types;
			// any other type loads nothing for this slot.
			switch (type)
			{
				case HandBookType.Cloth:
				case HandBookType.StarCloth:
				case HandBookType.Wing:
				case HandBookType.Ride:
				case HandBookType.Ring:
				case HandBookType.Head:
				case HandBookType.Tail:
				case HandBookType.Neck:
				case HandBookType.Face:
				case HandBookType.Hand:
				case HandBookType.Shouder:
				case HandBookType.Leg:
					if (playerModel == null)
					{
						playerModel = new Common.NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_character");
					}
					playerModel.Load(() =>
					{
						GameObject tempPrefab = (GameObject)playerModel.Prefab;
						models[pos] = NGUITools.AddChild(uiGrid.gameObject, tempPrefab);
					});
					models[pos].GetComponent<UI_Cell_ModelPlayer>().InitUI(config, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, this);
					break;
				case HandBookType.Spirit:
					if (spilitModel == null)
					{
						spilitModel = new Common.NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_spirit");
					}
					spilitModel.Load(() =>
					{
						GameObject tempPrefab = (GameObject)spilitModel.Prefab;
						models[pos] = NGUITools.AddChild(uiGrid.gameObject, tempPrefab);
					});
					models[pos].GetComponent<UI_Cell_ModelSpirit>().InitUI(config, this);
					break;
				case HandBookType.BabyCloth:
				case HandBookType.BabyBack:
				case HandBookType.BabyHead:
				case HandBookType.BabyHand:
				case HandBookType.BabyRide:
					if (babyModel == null)
					{
						babyModel = new Common.NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_child");
					}
					babyModel.Load(() =>
					{
						GameObject tempPrefab = (GameObject)babyModel.Prefab;
						models[pos] = NGUITools.AddChild(uiGrid.gameObject, tempPrefab);
					});
					UI_Cell_ModelChild script = models[pos].GetComponent<UI_Cell_ModelChild>();
					// A female compose id of "0" marks the outfit as a boy's, so the child preview
					// is shown as a boy; any other value shows it as a girl.
					if (config.f_FemaleComposeID == "0")
					{
						script.InitUI(config, Sex_Type.Boy);
					}
					else
					{
						script.InitUI(config, Sex_Type.Girl);
					}
					break;
			}
			// Asks the grid to lay out its children again after a preview is added.
			uiGrid.repositionNow = true;
		}

		void DestoryAllModel()
		{
			for (int i = 0; i < 3; i++)
			{
				if (models[i] != null)
				{
					Destroy(models[i].gameObject);
				}
			}

			// Lets other listeners react once the preview objects have been destroyed.
			Common.Messenger.Messenger.Broadcast(Str_DestoryUIPlayerMangerObj);
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();
			// The background image and effect are released on every hide, while the preview asset
			// items stay loaded until OnDestroy.
			if (null != m_BGElem)
			{
				m_BGElem.Destroy();
				m_BGElem = null;
				bgTexture.mainTexture = null;
			}
			if (bgEffect != null)
			{
				bgEffect.Destroy();
				bgEffect = null;
				if (bgEffectTrans != null)
				{
					GameObject.Destroy(bgEffectTrans.gameObject);
				}
				bgEffectTrans = null;
			}
			DestoryAllModel();
			// Stops the countdown started in OnShowWnd.
			if (IsInvoking("RefreshTimeLabel"))
			{
				CancelInvoke("RefreshTimeLabel");
			}
		}

		/// <summary>
		/// Releases the three preview asset items that OnHideWnd keeps between hides.
		/// </summary>
		void OnDestroy()
		{
			if (playerModel != null)
				playerModel.Destroy();
			if (spilitModel != null)
				spilitModel.Destroy();
			if (babyModel != null)
				babyModel.Destroy();
		}

		/// <summary>
		/// Builds item data for the outfit at config.Index, reading the male or female
		/// comma-separated compose ids by the player's sex. Empty entries are dropped, so
		/// "101,,102" gives two ids; each is parsed with uint.Parse, which throws on non-numeric
		/// text, and ids for which CreateItem returns null are skipped.
		/// </summary>
		List<ClientItemData> GetClothList(Item_t_Illustratedhandbook_activity config)
		{
			List<ClientItemData> itemList = new List<ClientItemData>();

			int index = config.Index;
			var cloth = config.ClothConfigs[index];
			string[] idArray = null;
			Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
			if (sex == Sex_Type.Boy)
			{
				idArray = cloth.f_MaleComposeID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			}
			else if (sex == Sex_Type.Girl)
			{
				idArray = cloth.f_FemaleComposeID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			}
			for (int i = 0, count = idArray.Length; i < count; ++i)
			{
				uint itemID = uint.Parse(idArray[i]);
				ClientItemData data = ClientItemData.CreateItem(itemID);
				if (data != null)
				{
					itemList.Add(data);
				}
			}
			return itemList;
		}

		/// <summary>
		/// Rebuilds the countdown text every second using NGUI color markup: a grey heading line,
		/// then the red remaining time or the localized ended text.
		/// </summary>
		void RefreshTimeLabel()
		{
			builder.Remove(0, builder.Length);//先清空 再赋值
			var servertime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
			System.TimeSpan nowSpan = System.TimeSpan.FromSeconds(servertime);
			System.TimeSpan endSpan = System.TimeSpan.FromSeconds(CSingleton<ClientItem>.Singleton.EndTime);//结束时间(时间戳)

			builder.Append("[4E4E4EFF]");
			builder.Append(Localization.Get("距离本期颁奖还剩:"));
			builder.AppendLine("[-]");
			builder.Append("[F94545FF]");
			if (nowSpan < endSpan)
			{
				// Remaining seconds are EndTime minus server time. Larger units hide smaller ones:
				// minutes only show with no days and seconds only with no days or hours, so 90061
				// s (1 d 1 h 1 min 1 s) shows days and hours, and 3661 s shows hours and minutes.
				TimeSpan newspan = System.TimeSpan.FromSeconds(System.Convert.ToInt32(CSingleton<ClientItem>.Singleton.EndTime) - servertime);
				day = newspan.Days;
				hour = newspan.Hours;
				minutes = newspan.Minutes;
				sec = newspan.Seconds;
				if (day > 0)
				{
					builder.Append(day.ToString() + Localization.Get("天"));
				}
				if (hour > 0)
				{
					builder.Append(hour.ToString() + Localization.Get("小时"));
				}
				if (minutes > 0 && day == 0)
				{
					builder.Append(minutes.ToString() + Localization.Get("分钟"));
				}
				if (sec > 0 && hour == 0 && day == 0)
				{
					builder.Append(sec.ToString() + Localization.Get("秒"));
				}
			}
			else
			{
				builder.Append(Localization.Get("已结束"));
			}

			builder.Append("[-]");

			Tip.text = builder.ToString();
		}
		/// <summary>
		/// Handler for the activity reward message: refreshes all cells, then opens the item reward
		/// window with the male list for boys and the female list for anyone else.
		/// </summary>
		void showActivityReward(uint activityID)
		{
			this.RefreshActivityUI();
			var rewardItemList = new List<RewardItemElem>();
			var cfg = Config_t_Illustratedhandbook_activity.Singleton.GetConfig(activityID);
			var list = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? cfg.MaleRewardList : cfg.FeMaleRewardList;
			for (int i = 0; i < list.Count; i++)
			{
				var rewardItem = new RewardItemElem();
				rewardItem.m_nItemID = list[i].ItemID;
				rewardItem.m_nCount = Convert.ToUInt32(list[i].ItemCount);
				rewardItem.m_nMatune = -1; //装备奖励不显示掉落强化（策划需求） -1表示不显示
				rewardItemList.Add(rewardItem);
			}
			UIManager.ShowUISync(UIFlag.ui_item_reward, this.UIID, rewardItemList, UIFlag.none);
		}
		/// <summary>
		/// When this window was opened from another one, reopens the personal info window with the
		/// previous window id and _preFlag before closing itself.
		/// </summary>
		private void OnBackClick(GameObject go)
		{
			if (this.UIData != null && this.UIData.PreUIID != UIFlag.none)
				UIManager.ShowUISync(UIFlag.ui_personal_info_new, this.UIData.PreUIID, _preFlag, false, null, UIFlag.none);
			Close();
		}

		void OnClothClick(GameObject go)
		{
			// Each category button opens its handbook window with this window as both previous and
			// hidden window, forwarding _preFlag.
			UIManager.ShowUISync(UIID, UIFlag.ui_illcloth, UIID, false, _preFlag, this.UIID);
		}

		void OnAccessoryClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illaccessory, UIID, false, _preFlag, this.UIID);
		}

		void OnMountClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illride, UIID, false, _preFlag, this.UIID);
		}

		void OnWingClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illwing, UIID, false, _preFlag, this.UIID);
		}

		void OnSpriteClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illspilit, UIID, false, _preFlag, this.UIID);
		}

		void OnBabyClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illbaby, UIID, false, _preFlag, this.UIID);
		}

		void OnShopClick(GameObject go)
		{
			UIManager.ShowUISync(UIID, UIFlag.ui_illshop, UIID, false, _preFlag, this.UIID);
		}

		void OnLeftClick(GameObject go)
		{
			// Already on the first page; nothing to reload.
			if (this.curPageCount == 1)
			{
				return;
			}
			else
			{
				this.curPageCount = this.curPageCount - 1;
				LoadModelByPage(curPageCount);
			}
		}
		void OnRightClick(GameObject go)
		{
			// Already on the last page; nothing to reload.
			if (this.curPageCount == this.totalPageCount)
			{
				return;
			}
			else
			{
				this.curPageCount = this.curPageCount + 1;
				LoadModelByPage(curPageCount);
			}
		}
		/// <summary>
		/// Opens the reward preview for a clicked activity cell: the female list for girls, the
		/// male list otherwise, with the cell's reward state and activity id.
		/// </summary>
		public void OnClickCell(UI_ActivityItem w)
		{
			if (null != w && null != w.Config)
			{
				var activityCfg = w.Config;
				var rewards = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Girl ? activityCfg.FeMaleRewardList : activityCfg.MaleRewardList;
				List<ClientItemData> result = new List<ClientItemData>();
				foreach (var r in rewards)
				{
					result.Add(ClientItemData.CreateItem(r.ItemID, (uint)r.ItemCount));
				}
				UI_IllRewardPrevious.Create(result.ToArray(), w.RewardState, activityCfg.f_ID, false);
			}
		}

		public override void RegisterMessage()
		{
			base.RegisterMessage();
			// Each listener added here is removed in RemoveMessage with the same delegate, so the
			// two lists must stay in step.
			Messenger<uint>.AddListener("Str_HandBookActivityReward", this.showActivityReward);
			Messenger<uint>.AddListener("Str_OnGetFinishHandbookReward", this.RefreshActivityUI);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger<uint>.RemoveListener("Str_HandBookActivityReward", this.showActivityReward);
			Messenger<uint>.RemoveListener("Str_OnGetFinishHandbookReward", this.RefreshActivityUI);
		}

		/// <summary>
		/// Yields one dot per category button, each lit by its ClientItem flag; the shop button
		/// gets none.
		/// </summary>
		public IEnumerable<LittleRedPoint> GetLittleRedPoint()
		{
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnCloth.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowClothRP));
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnAccessory.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowAccessoryRP));
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnMount.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowRideRP));
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnWing.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowWingRP));
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnSprite.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowSpilitRP));
			yield return new LittleRedPoint((eFuncOpenKey.Illustration), BtnBaby.GetComponent<UISprite>(), littleRedPointPos, (CSingleton<ClientItem>.Singleton.ShowBabyRP));
		}
	}
}
