/*
 * Drives the guardian god screens of a dance group and the small widgets around them. UI_PrayWnd
 * asks the server for pray info when it opens, then tints its buttons and fills random player
 * heads from the reply. Each pray button opens a confirm box whose OK sends the pray request, and
 * the reply arrives back through Messenger. UI_SacrificeWnd shows god exp and passes item
 * offerings to the server as exp requests. Both windows read shared state on the
 * ClientDanceRegiment singleton (NowCanPay, CurrPrayRoleIdList, the god's id, exp and level). Each
 * request shows the wait indicator, and its reply handler hides it again, so listeners must be
 * registered before any request is sent.
 */
using UnityGMClient.Network.Utility;
using ClientData;
using LuaInterface;
using Common;
using Common.Messenger;
using LoaderModule;
using UnityEngine;
using Modules.Battle;
using UnityGMClient;
using UnityGMClient.Pools;
using System;
using System.Collections.Generic;
using Common.AssetBundles.Fast;
using Cinemachine;
using Modules.Render.RenderFeature;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;
using System.Linq;

namespace Modules.UI
{
	/// <summary>
	/// The pray window. OnShowWnd loads the background and boss, then requests pray info.
	/// SendMsgGetPrayInfoRes enables the buttons and places heads. A click opens a confirm box
	/// whose okCallback calls GodPray, and GodPrayRes applies the result.
	/// </summary>
	public class UI_PrayWnd : UI_GuardianAngleParentWnd
	{

		#region UI属性信息
		[SerializeField]
		private UITexture texBG;
		[SerializeField]
		private GameObject ptPrayBtn;
		[SerializeField]
		private GameObject goldPrayBtn;
		[SerializeField]
		private GameObject rewardBtn;

		[SerializeField]
		private BossExpCtrl bossExpCtrl;
		[SerializeField]
		private UILabel prayCountLbl;
		[SerializeField]
		private UILabel rewardRateLbl;
		[SerializeField]
		private UILabel sendRewardTimeLbl;

		[SerializeField]
		private PrayPlayerHead[] playerHeadArray;

		[SerializeField]
		private UI_AdWnd m_AdWnd;
		#endregion

		/// <summary>
		/// Background loader, created on demand in ShowBG. OnHideWnd destroys it and sets it to
		/// null, so the next show builds a new one.
		/// </summary>
		private ImageAssetItem assetItem;

		/// <summary>
		/// Fetched once from the button objects in OnShowWnd. SetPrayBtnStatus checks each sprite
		/// for null before tinting it.
		/// </summary>
		private UISprite goldPraySpr;
		private UISprite ptPraySpr;

		private UISprite adPraySpr;

		protected override UIFlag UIFlag
		{
			get
			{
				return UIFlag.ui_pray;
			}
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();

			// Handlers are bound once at awake. Each one checks NowCanPay itself, because the
			// button tint alone does not block a click.
			UIEventListener.Get(ptPrayBtn).onClick = OnClickPtPrayBtn;
			UIEventListener.Get(goldPrayBtn).onClick = OnClickGoldPrayBtn;
			UIEventListener.Get(rewardBtn).onClick = OnClickRewardBtn;

			//SafeArea
			SafeArea.AddComponent(transform.Find("Panel/AchorTL"), ESafeArea.Left, null);
			SafeArea.AddComponent(transform.Find("Panel/AchorLB"), ESafeArea.Left, null);
			SafeArea.AddComponent(transform.Find("Panel/AchorRB"), ESafeArea.Right, null);
			SafeArea.AddComponent(transform.Find("Panel/AchorL"), ESafeArea.Left, null);
			SafeArea.AddComponent(transform.Find("Panel/AchorR"), ESafeArea.Right, null);
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right_TopCurrency, new System.Collections.Generic.List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });

		}


		/// <summary>
		/// Each listener added here has a matching RemoveListener in RemoveMessage with the same
		/// type and delegate. Adding one without the other would leave a handler attached to a
		/// hidden window.
		/// </summary>
		public override void RegisterMessage()
		{
			base.RegisterMessage();

			Messenger<uint, uint, ushort>.AddListener(EMessengerType.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
			Messenger.AddListener(EMessengerType.PushNotifySyncNewGod, RefreshBossImage);
			Messenger.AddListener(EMessengerType.GetPrayInfoRes, SendMsgGetPrayInfoRes);
			Messenger<GameMsg_S2C_God_PrayRes>.AddListener(EMessengerType.GodPrayRes, GodPrayRes);
			Messenger<EADType>.AddListener(EMessengerType.Str_ActivityADRes, ActivityADRes);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();

			Messenger<uint, uint, ushort>.RemoveListener(EMessengerType.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
			Messenger.RemoveListener(EMessengerType.PushNotifySyncNewGod, RefreshBossImage);
			Messenger.RemoveListener(EMessengerType.GetPrayInfoRes, SendMsgGetPrayInfoRes);
			Messenger<GameMsg_S2C_God_PrayRes>.RemoveListener(EMessengerType.GodPrayRes, GodPrayRes);
			Messenger<EADType>.RemoveListener(EMessengerType.Str_ActivityADRes, ActivityADRes);
		}


		/// <summary>
		/// Sprites are cached before the pray-info request goes out, so the reply can tint them.
		/// The request is sent last, after ShowBG has cleared the heads that the reply will fill
		/// again.
		/// </summary>
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			if (null == goldPraySpr)
			{
				goldPraySpr = goldPrayBtn.GetComponent<UISprite>();
			}
			if (null == ptPraySpr)
			{
				ptPraySpr = ptPrayBtn.GetComponent<UISprite>();
			}

			ShowBG();
			ShowBossInfo();

			SendMsgGetPrayInfo();
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();

			HideAllPlayerHeads();

			// The texture reference is dropped before the loader is destroyed, so the UITexture
			// does not keep pointing at the freed image.
			if (assetItem != null)
			{
				texBG.mainTexture = null;
				assetItem.Destroy();
				assetItem = null;
			}
		}



		private void ShowBG()
		{
			if (assetItem == null)
			{
				assetItem = new ImageAssetItem("UI_BG/", "BG_Lobby_Boss", true);
			}
			// The texture is assigned only once loading completes, and the callback may run after
			// this method returns.
			assetItem.Load(() =>
			{
				texBG.mainTexture = assetItem.TexObject;

			});

			// Clears heads left over from an earlier show. The pray-info reply then places the
			// current ones.
			HideAllPlayerHeads();
		}

		private void ShowBossInfo()
		{
			RefreshBossImage();
			bossExpCtrl.OnRefreshInfo();
		}

		/// <summary>
		/// 刷新boss形象
		/// </summary>
		private void RefreshBossImage()
		{
			// Also bound directly to PushNotifySyncNewGod. It always reads the god id from the
			// current group info at call time. The coroutine runs on the shared UICoroutine host,
			// not on this window.
			UICoroutine.uiCoroutine.StartCoroutine(ShowBossImage(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId));
		}

		private void OnRefreshBossExp(uint godId, uint exp, ushort level)
		{
			bossExpCtrl.OnRefreshInfo(godId, exp, level);
		}
		/// <summary>
		/// White means the player can pray and black means they cannot. Only the colour changes;
		/// the click handlers do the actual gating through NowCanPay. The ad window receives the
		/// same flag.
		/// </summary>
		private void SetPrayBtnStatus(bool isCanPray)
		{
			var uicolor = isCanPray ? UnityEngine.Color.white : UnityEngine.Color.black;
			if (null != goldPraySpr)
			{
				goldPraySpr.color = uicolor;
			}
			if (null != ptPraySpr)
			{
				ptPraySpr.color = uicolor;
			}
			if (null != adPraySpr)
			{
				adPraySpr.color = uicolor;
			}
			m_AdWnd.RefreshButtomColor(isCanPray);
		}

		/// <summary>
		/// 点券祈福
		/// </summary>
		/// <param name="go"></param>
		private void OnClickPtPrayBtn(GameObject go)
		{
			// Nothing happens once the player has already prayed; GodPrayRes sets this flag to
			// false after a success.
			if (!CSingleton<ClientDanceRegiment>.Singleton.NowCanPay)
			{
				return;
			}

			Item_t_god_pray cfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayPoint);
			if (cfg != null)
			{
				GodPrayMessageBoxExtend data = new GodPrayMessageBoxExtend();
				data.currencyList.Clear();
				data.title = Localization.Get("点券祈福");
				data.content = Localization.Get("PrayDayLimitOnce");
				// The pray request is sent only if the player confirms; the lambda captures cfg
				// for that moment.
				data.okCallback = () => {
					GodPray(cfg.f_PrayID);
                };
                // When the check passes, the box lists the split it reports: a gem entry if gem is
                // above zero, then the point entry. Otherwise the box shows a single entry with
                // the full configured cost in the config's currency type.
                if (CSingleton<ClientPlayer>.Singleton.CheckPtAndGemIsEnough(cfg.f_PrayCost, out uint currPt, out uint gem))
				{
					GodPrayMoneyExtend godPrayMoneyExtend = new GodPrayMoneyExtend();
					GodPrayMoneyExtend godPrayGemExtend = new GodPrayMoneyExtend();
					if (gem > 0)
					{
						godPrayGemExtend.count = (int)gem;
						godPrayGemExtend.currencyType = MallCurrencyType.MallCurrencyType_Gem;
						data.currencyList.Add(godPrayGemExtend);
					}

					if (currPt >= 0)
					{
						godPrayMoneyExtend.count = (int)currPt;
						godPrayMoneyExtend.currencyType = (MallCurrencyType)cfg.f_PrayType;
						data.currencyList.Add(godPrayMoneyExtend);
					}
				}
				else
				{
					GodPrayMoneyExtend godPrayMoneyExtend = new GodPrayMoneyExtend();
					godPrayMoneyExtend.count = (int)cfg.f_PrayCost;
					godPrayMoneyExtend.currencyType = (MallCurrencyType)cfg.f_PrayType;
					data.currencyList.Add(godPrayMoneyExtend);
				}
				UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_god_message_box, UIFlag.none, false, data);
			}
		}

		private void OnClickAdBtn(GameObject go)
		{

			if (!CSingleton<ClientDanceRegiment>.Singleton.NowCanPay)
			{
				return;
			}
		}


		/// <summary>
		/// 金币祈福
		/// </summary>
		/// <param name="go"></param>
		private void OnClickGoldPrayBtn(GameObject go)
		{
			if (!CSingleton<ClientDanceRegiment>.Singleton.NowCanPay)
			{
				return;
			}

			Item_t_god_pray cfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayGold);
			if (cfg != null)
			{
				// With enough currency, the player gets a confirm box for the full cost.
				if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough((MallCurrencyType)cfg.f_PrayType, cfg.f_PrayCost))
				{
					GodPrayMoneyExtend godPrayMoneyExtend = new GodPrayMoneyExtend();
					godPrayMoneyExtend.count = (int)cfg.f_PrayCost;
					godPrayMoneyExtend.currencyType = (MallCurrencyType)cfg.f_PrayType;
					GodPrayMessageBoxExtend data = new GodPrayMessageBoxExtend();
					data.title = Localization.Get("金币祈福");
					data.content = string.Format("{0}\n{1}", Localization.Get("PtPrayGetMore"), Localization.Get("PrayDayLimitOnce"));
					data.currencyList.Clear();
					data.currencyList.Add(godPrayMoneyExtend);
					data.okCallback = () => {
						GodPray(cfg.f_PrayID);
					};
					UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_god_message_box, UIFlag.none, false, data);
				}
				else
				{
					// When short of currency, no confirm box is shown. The buy window opens under
					// ui_world with MallCurrencyType_Point as its data.
					UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_buy_gold, UIFlag.none, false, (int)MallCurrencyType.MallCurrencyType_Point);

				}
			}
		}

		/// <summary>
		/// 奖励预览
		/// </summary>
		/// <param name="go"></param>
		private void OnClickRewardBtn(GameObject go)
		{
			// Builds one preview section per pray type, in the order gold, point, ad. A section is
			// skipped when its pray config or drop config is missing. The preview window opens
			// even if every section was skipped.
			GodRewardPreviewExtend godRewardPreviewExtend = new GodRewardPreviewExtend();
			godRewardPreviewExtend.title = Localization.Get("祈福奖励预览");
			//金币奖励
			Item_t_god_pray goldCfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayGold);
			if (goldCfg != null)
			{
				Item_t_drop item_Drop = Config_t_drop.Singleton.GetConfig(goldCfg.f_DropID);
				if (item_Drop != null)
				{
					var goldrewardItemList = GameHelper.ParseRewards(item_Drop.f_ItemId);

					GodPrayRewardPreviewItemExtend previewItemExtend = new GodPrayRewardPreviewItemExtend();
					previewItemExtend.title = Localization.Get("金币赐福:");
					previewItemExtend.rewardList = goldrewardItemList;
					godRewardPreviewExtend.itemList.Add(previewItemExtend);
				}
			}
			//点券奖励
			Item_t_god_pray ptCfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayPoint);
			if (ptCfg != null)
			{
				Item_t_drop item_Drop = Config_t_drop.Singleton.GetConfig(ptCfg.f_DropID);
				if (item_Drop != null)
				{
					var rewardItemList = GameHelper.ParseRewards(item_Drop.f_ItemId);
                    GodPrayRewardPreviewItemExtend previewItemExtend = new GodPrayRewardPreviewItemExtend();
					previewItemExtend.title = Localization.Get("点券赐福:");
					previewItemExtend.rewardList = rewardItemList;
					godRewardPreviewExtend.itemList.Add(previewItemExtend);
				}
			}
			//广告奖励
			if (CSingleton<ClientActivity>.Singleton.ContainsAd(EADType.EADType_Pray))
			{
				Item_t_god_pray adCfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayAd);
				if (adCfg != null)
				{
					Item_t_drop item_Drop = Config_t_drop.Singleton.GetConfig(adCfg.f_DropID);
					if (item_Drop != null)
					{
						var rewardItemList = GameHelper.ParseRewards(item_Drop.f_ItemId);
						GodPrayRewardPreviewItemExtend previewItemExtend = new GodPrayRewardPreviewItemExtend();
						previewItemExtend.title = Localization.Get("广告赐福:");
						previewItemExtend.rewardList = rewardItemList;
						godRewardPreviewExtend.itemList.Add(previewItemExtend);
					}
				}
			}
			UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_god_preview_reward, UIFlag.none, true, godRewardPreviewExtend);
		}

		private void HideAllPlayerHeads()
		{
			if (playerHeadArray != null)
			{
				for (int i = 0, len = playerHeadArray.Length; i < len; i++)
				{
					playerHeadArray[i].Hide();
				}
			}
		}

		/// <summary>
		/// The wait indicator stays up until SendMsgGetPrayInfoRes hides it.
		/// </summary>
		private void SendMsgGetPrayInfo()
		{
			UIMessageMgr.ShowMsgWait(true);

			GameMsg_C2S_God_GetPrayInfo msg = new GameMsg_C2S_God_GetPrayInfo();
			CSingleton<ClientDanceRegiment>.Singleton.SendMsgGetPrayInfo(msg);
		}

		/// <summary>
		/// Reply to the pray-info request. It hides the wait indicator, tints the buttons from
		/// NowCanPay, places heads, and refreshes the labels.
		/// </summary>
		private void SendMsgGetPrayInfoRes()
		{
			UIMessageMgr.ShowMsgWait(false);

			SetPrayBtnStatus(CSingleton<ClientDanceRegiment>.Singleton.NowCanPay);

			List<uint> prayList = CSingleton<ClientDanceRegiment>.Singleton.CurrPrayRoleIdList;
			// Example: 7 praying roles and 5 heads give 5 shown. 2 roles and 5 heads give 2 shown,
			// and the other heads stay hidden from ShowBG.
			int showCount = Mathf.Min(prayList.Count, playerHeadArray.Length);
			if (showCount > 0)
			{
				// Two index arrays are drawn over the role-list range and the head-array range,
				// then paired by position, so randomly picked roles land on randomly picked heads.
				// If either array is null, no heads are placed, but the labels still refresh.
				int[] srcRoleIndexArray = CommonFunc.GetRandomArray(showCount, 0, prayList.Count - 1);
				int[] headIndexArray = CommonFunc.GetRandomArray(showCount, 0, playerHeadArray.Length - 1);
				if (srcRoleIndexArray != null && headIndexArray != null)
				{
					for(int index = 0; index < showCount; index ++)
                    {
						int headIndex = headIndexArray[index];
						int srcRoleIndex = srcRoleIndexArray[index];
						playerHeadArray[headIndex].ShowInfo(prayList[srcRoleIndex]);
					}
				}
			}

			RefreshLabelInfo();
		}

		private void RefreshLabelInfo()
        {
			int currPrayCount = CSingleton<ClientDanceRegiment>.Singleton.CurrPrayRoleIdList.Count;
			prayCountLbl.text = string.Format(Localization.Get("God_CurrPrayPlayerCount"), currPrayCount);
			// The praying-role count doubles as the reward rate: 12 praying roles show "12%".
			rewardRateLbl.text = string.Format(Localization.Get("God_PrayRewardRate"), currPrayCount + "%");
			sendRewardTimeLbl.text = Localization.Get("God_PraySendRewardTime");
		}

		/// <summary>
		/// Shared by both confirm callbacks and by the ad reward path. GodPrayRes hides the wait
		/// indicator shown here.
		/// </summary>
		private void GodPray(uint prayId)
		{
			UIMessageMgr.ShowMsgWait(true);

			GameMsg_C2S_God_Pray msg = new GameMsg_C2S_God_Pray();
			msg.m_nPrayID = prayId;
			CSingleton<ClientDanceRegiment>.Singleton.SendMsgGodPray(msg);
		}

		private void GodPrayRes(GameMsg_S2C_God_PrayRes res)
		{
			// Code 0 means success. The flag is cleared locally, the buttons go dark, and the
			// labels reread CurrPrayRoleIdList as it stands. The group event then fires with
			// false.
			if (res.m_nMsgCode == 0)
			{
				CSingleton<ClientDanceRegiment>.Singleton.NowCanPay = false;
				SetPrayBtnStatus(CSingleton<ClientDanceRegiment>.Singleton.NowCanPay);
				RefreshLabelInfo();
				UIMessageMgr.ShowMessageTips(Localization.Get("祈福成功!"));
				CSingleton<ClientDanceRegiment>.Singleton.DanceRegimentEvent?.Invoke(false);
			}
			else
			{
				// Any nonzero code is passed as a string to look up its tip text.
				UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
			}

			// Runs on both paths, so the indicator from GodPray never stays up.
			UIMessageMgr.ShowMsgWait(false);
		}

		#region 广告回调
		/// <summary>
		/// A pray ad's reward triggers the ad pray; other ad types are ignored. The same reply
		/// handler, GodPrayRes, then applies.
		/// </summary>
		private void ActivityADRes(EADType type)
        {
			if (type != EADType.EADType_Pray)
			{
				return;
			}
			// This path has no NowCanPay check and no confirm box. It sends the pray request with
			// the ad config's id directly.
			Item_t_god_pray adCfg = Config_t_god_pray.Singleton.GetConfig((uint)PrayType.PrayAd);
			if (adCfg != null)
			{
				GodPray(adCfg.f_PrayID);

			}
		}



		#endregion

	}


	/// <summary>
	/// 供奉
	/// </summary>
	public sealed class UI_SacrificeWnd : UI_GuardianAngleParentWnd
	{

		#region UI属性信息

		[SerializeField]
		private UILabel tipsLbl;

		[SerializeField]
		private UITexture texBg_01;
		[SerializeField]
		private UITexture texBg_02;
		[SerializeField]
		private UITexture texBg_03;

		[SerializeField]
		private BossExpCtrl expRinglike;
		[SerializeField]
		private BossExpCtrl expStrip;

		/// <summary>
		/// Each item gets this window through ShowInfo so it can call SendMsgAddGodExp. After a
		/// successful reply, every item gets SacrificeRes.
		/// </summary>
		[SerializeField]
		private SacrificeItemCtrl[] sacrificeItemArray;
		#endregion


		/// <summary>
		/// One loader per background texture, created on demand in ShowBg and destroyed and cleared
		/// in OnHideWnd.
		/// </summary>
		private ImageAssetItem assetItem_01;
		private ImageAssetItem assetItem_02;
		private ImageAssetItem assetItem_03;

		protected override UIFlag UIFlag
		{
			get
			{
				return UIFlag.ui_sacrifice;
			}
		}

		public override void RegisterMessage()
		{
			base.RegisterMessage();

			Messenger<GameMsg_S2C_God_AddExpRes>.AddListener(EMessengerType.AddGodExpRes, SendMsgAddGodExpRes);
			// The same exp notification the pray window listens to, so both windows track server
			// updates.
			Messenger<uint, uint, ushort>.AddListener(EMessengerType.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();

			Messenger<GameMsg_S2C_God_AddExpRes>.RemoveListener(EMessengerType.AddGodExpRes, SendMsgAddGodExpRes);
			Messenger<uint, uint, ushort>.RemoveListener(EMessengerType.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);

			ShowBg();
			ShowInfo();

			//SafeArea
			SafeArea.AddComponent(transform.Find("Panel/AchorTL"), ESafeArea.Left, null);
			SafeArea.AddComponent(transform.Find("Panel/AchorR"), ESafeArea.Right, null);
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();

			if (assetItem_01 != null)
			{
				texBg_01.mainTexture = null;
				assetItem_01.Destroy();
				assetItem_01 = null;
			}
			if (assetItem_02 != null)
			{
				texBg_02.mainTexture = null;
				assetItem_02.Destroy();
				assetItem_02 = null;
			}
			if (assetItem_03 != null)
			{
				texBg_03.mainTexture = null;
				assetItem_03.Destroy();
				assetItem_03 = null;
			}
		}

		private void ShowBg()
		{
			tipsLbl.text = Localization.Get("[FF0000]长按[-]可持续供奉");

			if (assetItem_01 == null)
			{
				assetItem_01 = new ImageAssetItem("UI_BG/", "GuardianAngle_1", true);
			}
			if (assetItem_02 == null)
			{
				assetItem_02 = new ImageAssetItem("UI_BG/", "GuardianAngle_2", true);
			}
			if (assetItem_03 == null)
			{
				assetItem_03 = new ImageAssetItem("UI_BG/", "GuardianAngle_3", true);
			}
			assetItem_01.Load(() =>
			{
				texBg_01.mainTexture = assetItem_01.TexObject;

			});
			assetItem_02.Load(() =>
			{
				texBg_02.mainTexture = assetItem_02.TexObject;

			});
			assetItem_03.Load(() =>
			{
				texBg_03.mainTexture = assetItem_03.TexObject;

			});
		}

		public void ShowInfo()
		{
			// Seeds both exp controls from the current group's stored god id, exp and level,
			// without waiting for a server notification.
			OnRefreshBossExp(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId,
				 CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodExp,
				 CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv);
			if (sacrificeItemArray != null)
			{
				for (int i = 0, len = sacrificeItemArray.Length; i < len; i++)
				{
					sacrificeItemArray[i].ShowInfo(this);
				}
			}
		}

		public void OnRefreshBossExp(uint godId, uint exp, ushort level)
		{
			expRinglike.OnRefreshInfo(godId, exp, level);
			expStrip.OnRefreshInfo(godId, exp, level);
		}

		/// <summary>
		/// The count is a byte, so one request carries at most 255 items. The wait indicator raised
		/// here is cleared by SendMsgAddGodExpRes.
		/// </summary>
		public void SendMsgAddGodExp(uint itemId, byte count)
		{
			GameMsg_C2S_God_AddExp msg = new GameMsg_C2S_God_AddExp();
			msg.itemId = itemId;
			msg.itemCount = count;
			CSingleton<ClientDanceRegiment>.Singleton.SendMsgAddGodExp(msg);
			UIMessageMgr.ShowMsgWait(true);
		}

		private void SendMsgAddGodExpRes(GameMsg_S2C_God_AddExpRes res)
		{
			// A null reply or a zero code both count as success and reach the items. A nonzero
			// code shows its tip instead.
			if (res != null && !res.m_nMsgCode.Equals(0))
			{
				UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
			}
			else
			{
				if (sacrificeItemArray != null)
				{
					for (int i = 0, len = sacrificeItemArray.Length; i < len; i++)
					{
						sacrificeItemArray[i].SacrificeRes();
					}
				}
			}
			// Hidden whatever the outcome, to pair with SendMsgAddGodExp.
			UIMessageMgr.ShowMsgWait(false);
		}
	}


    /// <summary>
    /// Floating number label. RefreshVal places it and tweens it upward while fading it. Update
    /// notices arrival, parks it, and broadcasts "DisposeLabelGameNode" so a listener can take it
    /// back.
    /// </summary>
    public class LabelCtrl : MonoBehaviour
    {

        [SerializeField]
        private UILabel label;

        private TweenAlpha ta;

        private TweenPosition tp;

        private Vector3 targetPos;

        public void RefreshVal(int val, Vector3 pos)
        {
            // Positive values get a plus sign: 15 becomes "+15", while -3 stays "-3" and 0 stays
            // "0".
            string valStr = val > 0 ? val.ToString().Insert(0, "+") : val.ToString();
            NGUtil.SetLblText(label, valStr);
            transform.localPosition = pos;
            // The label rises 50 units: starting at y 100, it ends at y 150.
            targetPos = new Vector3(pos.x, pos.y + 50, pos.z);
            if (null == ta)
            {
                ta = gameObject.GetComponent<TweenAlpha>();
            }
            if (null == tp)
            {
                tp = gameObject.GetComponent<TweenPosition>();
            }
            // from is the position just set from pos, so each reuse restarts the tween from the
            // new spot.
            tp.from = transform.localPosition;
            tp.to = targetPos;
            ta.ResetToBeginning();
            tp.ResetToBeginning();
            ta.PlayForward();
            tp.PlayForward();
            gameObject.SetActive(true);
        }

        public void Stop()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Runs every frame while active. tp is looked up in RefreshVal, and the label counts as
        /// arrived once it is within 0.2 units of targetPos.
        /// </summary>
        private void Update()
        {
            if ((tp.transform.localPosition - targetPos).magnitude < 0.2f)
            {
                // Moved to (1000, 0, 0) before the broadcast.
                tp.transform.localPosition = new Vector3(1000, 0, 0);

                Messenger<LabelCtrl>.Broadcast("DisposeLabelGameNode", this);
            }
        }
    }

    /// <summary>
    /// A title entry with a check box. IsSelect returns false when no check box is assigned.
    /// </summary>
    public class MailBtnCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel titleLbl;

        [SerializeField]
        private UICheckBox checkBox;

        private GameObject mObj;

        public GameObject CachedGameObject
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }
                return mObj;
            }
        }

        public bool IsSelect
        {
            get
            {
                return null != checkBox && checkBox.value;
            }
        }

        public uint TitleId { get; set; }

        /// <summary>
        /// Null data leaves the entry unchanged. Otherwise it stores the title id, unticks the box,
        /// sets the name, and shows the object.
        /// </summary>
        public void InitInfo(RedefineDanceGroupTitle data)
        {
            if (data != null)
            {
                TitleId = data.titleInfo.m_nID;
                checkBox.value = false;
                titleLbl.text = data.titleInfo.m_strName;
                CachedGameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A row that assigns one title to one role through the owning assign-title window.
    /// </summary>
    public class TransferItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel titleLbl;

        [SerializeField]
        private GameObject btn;

        private GameObject mObj;

        private uint CurrRoleId;

        private DanceGroupTitle CurrTitleData;

        private UI_AssignTitleWnd CurrWnd;

        public GameObject CachedGameObject
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }
                return mObj;
            }
        }

        void Start()
        {
            UIEventListener.Get(btn).onClick = ClickBtn;
        }

        /// <summary>
        /// Clicks do nothing until ShowUI has run with non-null data. The message then carries the
        /// stored role id and title id.
        /// </summary>
        void ClickBtn(GameObject go)
        {
            if (null != CurrWnd && CurrTitleData != null)
            {
                GameMsg_C2S_DanceGroup_AssignTitle msg = new GameMsg_C2S_DanceGroup_AssignTitle();
                msg.m_nRoleId = CurrRoleId;
                msg.m_nTitleId = CurrTitleData.m_nID;
                CurrWnd.SendMsgAssignTitle(msg);
            }
        }

        public void ShowUI(uint roleId, DanceGroupTitle data, UI_AssignTitleWnd wnd)
        {
            if (data != null)
            {
                CurrRoleId = roleId;
                CurrWnd = wnd;
                CurrTitleData = data;
                titleLbl.text = data.m_strName;
                CachedGameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// An icon in a title icon list. Clicking broadcasts this instance on "RefreshTitleIconStatus";
    /// Selected and UnSelected only toggle the flag.
    /// </summary>
    public class TitleIconCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite iconSpr;

        [SerializeField]
        private GameObject selecyFlag;

        private GameObject mObj;

        public int IconId;

        public GameObject CachedGameObject
        {
            get
            {
                if (null == mObj)
                {
                    mObj = gameObject;
                }
                return mObj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(CachedGameObject).onClick = ClickIconBG;
        }

        void ClickIconBG(GameObject go)
        {
            Messenger<TitleIconCtrl>.Broadcast("RefreshTitleIconStatus", this);
        }


        public void ShowUI(int iconId)
        {
            IconId = iconId;
            // The sprite name comes from the id: 3 gives "Icon/title_icon_3".
            string iconName = string.Format("Icon/title_icon_{0}", iconId.ToString());
            iconSpr.spriteName = iconName;
            // Every icon starts unselected when shown.
            UnSelected();
            CachedGameObject.SetActive(true);
        }

        public void Selected()
        {
            selecyFlag.SetActive(true);
        }

        public void UnSelected()
        {
            selecyFlag.SetActive(false);
        }
    }

    /// <summary>
    /// An object dragged horizontally with its x kept between minX and maxX. ResetState puts it at
    /// minX and keeps y and z.
    /// </summary>
    public class TreeBasketCtrl : MonoBehaviour
    {
		private float maxX = 294;
		private float minX = -292;

		public void ResetState()
        {
			transform.localPosition = new Vector3(minX, transform.localPosition.y, transform.localPosition.z);
		}

        private void OnDrag(Vector2 delta)
        {
			// Clamped after adding the drag delta: at x 280, a delta of 30 stops at 294; at x
			// -280, a delta of -40 stops at -292.
			float x = transform.localPosition.x + delta.x;
			if (x >= maxX)
			{
				x = maxX;
			}
			if (x <= minX)
			{
				x = minX;
			}
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		}


    }
}
