/*
 * Shows a paged ranking of couples with babies, one board per ability type chosen from a tag bar.
 * Choosing a tag resets the page state in ClientRank, shows the wait indicator and sends a
 * request. The "GetBabyRankDataRes" message then takes ClientRank's list and marks the row whose
 * first role matches the shown model. A coroutine then sizes the wrap content, so OnInitializeItem
 * binds rows to pooled RankItem cells. Clicking a row raises "RefreshBabyRankItemSelectState",
 * which moves the selection; dragging past either end of the scroll bar steps the page and
 * requests again. Hiding the window frees everything loaded on show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using ClientData;
using Common;

namespace Modules.UI
{
	public class UI_BabyRankWnd : UIWndBase
	{
		private string currRanlValTypeStr = string.Empty;

		/// <summary>
		/// Replaced by ClientRank's list on each response; it is the same list object, so
		/// isSelected flags set here are written into ClientRank's data.
		/// </summary>
		private List<RankBabyItemData> rankItemDataList = new List<RankBabyItemData>();

		/// <summary>
		/// Pooled cells, added once when PrepareCell first runs; OnInitializeItem indexes them by
		/// wrapIndex, so their order must match PrepareCell's result.
		/// </summary>
		private List<RankItem> rankItemList = new List<RankItem>();

		/// <summary>
		/// Each entry is hidden when the window hides; this class adds none.
		/// </summary>
		private List<RankGeneralCtrl> listRankGeneralCtrl = new List<RankGeneralCtrl>();
		/// <summary>
		/// Each entry's top UI is destroyed by ClearPlatformInfo.
		/// </summary>
		private List<ClientData.Platform> listPlatform = new List<ClientData.Platform>();


		#region 输入/

		[SerializeField]
		private GameObject goBackBtn;

		[SerializeField]
		private UICharacterTextureCtrl characterTexCtrl;

		[SerializeField]
		private UILabel myselfRankLbl;

		[SerializeField]
		private UILabel rankTitleLbl;

		[SerializeField]
		private UI_TagManager tagManager;

		[SerializeField]
		private UITexture texBg;

		#region 排行榜

		[SerializeField]
		private GameObject rankContentNode;

		[SerializeField]
		private GameObject rankCntentInfoNode;

		[SerializeField]
		private UIWrapContentHelper contentHelper;

		[SerializeField]
		private GameObject itemPrefab;

		[SerializeField]
		private UIScrollBar scrollBar;

		[SerializeField]
		private UIScrollView contentSV;


		[SerializeField]
		private Transform flagParent;

		#endregion

		#region 资源

		private ImageAssetItem m_imageAssetItem;
		private AnimationCouple m_animCouple;
		private NGUIAssetItem m_nguiAsset;

		#endregion

		#endregion


		/// <summary>
		/// Cast straight from the tag index, so the tag order must follow the EBabyAbilityType
		/// values.
		/// </summary>
		private EBabyAbilityType CurrSelectRankType;

		/// <summary>
		/// Kept across hides and starts at 0, so reopening the window shows the last chosen tag.
		/// </summary>
		private int currSelectIndex;

		/// <summary>
		/// Row count of the current page; OnInitializeItem skips cells whose data index is at or
		/// past it.
		/// </summary>
		private int nowDataCount;

		/// <summary>
		/// Set true on every tag change and cleared by the first row click; each RankItem.InitInfo
		/// receives its current value.
		/// </summary>
		private bool isRefreshModelWhenDrag;

		/// <summary>
		/// 另外一个人物模型
		/// </summary>
		private NewPlayer.UIPlayer otherCharacter;

		/// <summary>
		/// 当前选中正在展示的模型是哪个角色Id
		/// </summary>
		private uint currShowRoleId;

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_baby_rank;
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(goBackBtn).onClick = ClickGoBackBtn;

			tagManager.onChooseHandle += OnChooseTagRank;

			contentHelper.onInitItem = OnInitializeItem;

			contentSV.onDragFinished = SVDragFinished;
			contentSV.onDragStarted = SVDragStart;
		}

		public override void RegisterMessage()
		{
			base.RegisterMessage();
			Messenger.AddListener("GetBabyRankDataRes", GetRankDataRes);
			Messenger<RankBabyItemData, RankItem>.AddListener("RefreshBabyRankItemSelectState", RefreshCurrSelectItemState);

			// 从个人页面或者别人页面跳转过来行为相同
			Messenger.AddListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
			Messenger.AddListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);

			Messenger.AddListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
			Messenger.AddListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger.RemoveListener("GetBabyRankDataRes", GetRankDataRes);
			Messenger<RankBabyItemData, RankItem>.RemoveListener("RefreshBabyRankItemSelectState", RefreshCurrSelectItemState);

			Messenger.RemoveListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
			Messenger.RemoveListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);

			Messenger.RemoveListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
			Messenger.RemoveListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
		}

		private void OnExitPlayerInfoHandle()
		{
			SetActiveByRoot(true);
		}

		private void OnEnterPlayerInfoHandle()
		{
			SetActiveByRoot(false);
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// With the baby travel function switched off, the last tag's cell is hidden; this
			// method never shows it again, and TagArray must not be empty.
			if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSWitch_BabyTravel))
			{
				var gb = tagManager.TagArray[tagManager.TagArray.Count - 1].m_Cell.gameObject;
				gb.SetActive(false);
			}

			LoadAsset();

			// Assets are queued before the request, so the background load starts first.
			OnChooseTagRank(currSelectIndex);
		}

		void LoadAsset()
		{
			// The background is loaded only while no ImageAssetItem is held; the texture is set in
			// the load callback, once loading finishes.
			if (null == m_imageAssetItem)
			{
				var imageAsset = new ImageAssetItem("UI_BG/", "RankBG", false, false);
				m_imageAssetItem = imageAsset;
				imageAsset.Load(() =>
				{
					texBg.mainTexture = imageAsset.TexObject;
				});
			}

			// Created only if UIManager holds no instance; the copy is added to the UI root
			// inactive and stored on UIManager, where OnHideWnd destroys it.
			if (!UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop)
			{
				m_nguiAsset = new NGUIAssetItem("ui_rank.u", "ui_billboard_platformtop");
				m_nguiAsset.Load(() =>
				{
					var gb = m_nguiAsset.AddToUIRoot();
					gb.SetActive(false);
					UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop = gb;
				});
			}
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();
			for (int i = 0, max = listRankGeneralCtrl.Count; i < max; i++)
			{
				var item = listRankGeneralCtrl[i];
				item.Hide();
			}
			// 清理平台
			ClearPlatformInfo();
			// 销贴图
			if (m_imageAssetItem != null)
			{
				m_imageAssetItem.Destroy();
				m_imageAssetItem = null;
				texBg.mainTexture = null;
			}
			//销毁显示人物image
			HideModel();

			// 销毁平台顶部动效挂点
			if (null != UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop)
			{
				UnityEngine.Object.Destroy(UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop);
				UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop = null;
			}

			if (m_nguiAsset != null)
			{
				m_nguiAsset.Destroy();
				m_nguiAsset = null;
			}
		}

		private void ClearPlatformInfo()
		{
			for (int i = 0, max = listPlatform.Count; i < max; i++)
			{
				var platform = listPlatform[i];
				//	清理动效
				platform.DestroyTopUI();
			}
			// Platform top effects are destroyed before the rank controller they belong to.
			Common.AppInterface.GUIModule.DestroyRankCtrl();
		}


		void ClickGoBackBtn(GameObject go)
		{
			Close();
		}


		void Update()
		{
			// Drives the shared rank controller once per frame while this component is active.
			Common.AppInterface.GUIModule.RankCtrl.Update();
		}

		//事件 选择顶部的排行标签
		void OnChooseTagRank(int index)
		{
			// The page state is reset first, so a new tag always starts from ClientRank's reset
			// page.
			CSingleton<ClientRank>.Singleton.ResetPageData();
			isRefreshModelWhenDrag = true;

			currSelectIndex = index;
			CurrSelectRankType = (EBabyAbilityType)currSelectIndex;

			// Index 2, for example, reads the key "BabyRank_Title_2".
			rankTitleLbl.text = Localization.Get(string.Format("BabyRank_Title_{0}", currSelectIndex.ToString()));

			GetCurrRankData();
		}

		/// <summary>
		/// 获取当前的排行榜数据
		/// </summary>
		void GetCurrRankData()
		{
			// The wait indicator stays until GetRankDataRes turns it off.
			UIMessageMgr.ShowMsgWait(true);
			CSingleton<ClientRank>.Singleton.SendMsgGetBabyRankDate(CurrSelectRankType);
		}

		/// <summary>
		/// 收到排行榜数据，并刷新界面
		/// </summary>
		void GetRankDataRes()
		{
			UIMessageMgr.ShowMsgWait(false);
			RefreshPanel();
		}

		void RefreshPanel()
		{
			myselfRankLbl.text = CSingleton<ClientRank>.Singleton.CurrMyRank;
			rankItemDataList = CSingleton<ClientRank>.Singleton.currBabyItemDataList;
			for (int i = 0, max = rankItemDataList.Count; i < max; i++)
			{
				// Reads coupleList[0], so each row needs at least one couple entry. Flags are only
				// set to true here, never cleared, and the match keeps the highlight on the shown
				// role across page changes.
				if (CheckIsShowImageByRoleId(rankItemDataList[i].rowInfo.coupleList[0].m_Info.m_nRoleID))
				{
					rankItemDataList[i].isSelected = true;
				}
			}

			nowDataCount = rankItemDataList.Count;
			// An empty page also removes the model, since no row can be selected.
			if (nowDataCount <= 0)
			{
				HideModel();
			}
			// Runs on the shared UICoroutine object instead of this window.
			UICoroutine.uiCoroutine.StartCoroutine(ResetPanel(true));
		}

		/// <summary>
		/// 当点击滚动时选中，需要停止刷新模型，不然会处理数据和visibel不统一
		/// </summary>
		void SetStopefreshModel()
		{
			if (isRefreshModelWhenDrag)
			{
				isRefreshModelWhenDrag = false;
			}
		}

		/// <summary>
		/// 刷新当前选中的Item状态
		/// </summary>
		void RefreshCurrSelectItemState(RankBabyItemData data, RankItem item)
		{
			SetStopefreshModel();

			for (int i = 0, max = rankItemDataList.Count; i < max; i++)
			{
				// Matches by the first role's id, so every row with that id is marked and all
				// others are cleared.
				rankItemDataList[i].isSelected = rankItemDataList[i].rowInfo.coupleList[0].m_Info.m_nRoleID == data.rowInfo.coupleList[0].m_Info.m_nRoleID;
			}


			//记录当前展示的是哪个人物
			currShowRoleId = data.rowInfo.coupleList[0].m_Info.m_nRoleID;

			// Every pooled cell redraws its background from the updated flags.
			for (int i = 0, max = rankItemList.Count; i < max; i++)
			{
				rankItemList[i].RefreshItemBG();
			}

		}

		/// <summary>
		/// 展示Baby模型
		/// </summary>
		/// <param name="info"></param>
		private void ShowCharacterImage(CBabyRankClientInfo info)
		{
			// HideModel also resets currShowRoleId to 0.
			HideModel();

			if (info != null)
			{
				// Expects two couple entries: index 0 is self, index 1 is the lover.
				var list = info.coupleList;
				var selfData = list[0];
				var loverData = list[1];

				List<ClientData.ClientItemData> selfEquips = new List<ClientData.ClientItemData>();
				InitEquipData(selfData.m_ListEquip, ref selfEquips);
				List<ClientData.ClientItemData> loverEquips = new List<ClientData.ClientItemData>();
				InitEquipData(loverData.m_ListEquip, ref loverEquips);
				// The AnimationCouple component is added once and reused for later models.
				if (m_animCouple == null)
				{
					m_animCouple = CachedGameObject.AddComponent<AnimationCouple>();
				}

				var babyInfo = info.babyList;

				if (babyInfo.Count == 1)
				{
					// Waits for ClientCouple to report its action done, then unregisters by
					// passing null, so the callback runs only once.
					CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(() =>
					{
						CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(null);
						m_animCouple.Reset(selfData.m_ModelID, selfEquips, loverData.m_ModelID, loverEquips, babyInfo[0].modelId, babyInfo[0].m_listClothTypes, CSingleton<ClientCouple>.Singleton.UsedCoupleActions, () =>
						{
							//设置人物视口展示，并立马显示出来；这样才不会有显示bug的异常逻辑
							characterTexCtrl.TargetPlayer = m_animCouple.Character;
							characterTexCtrl.gameObject.SetActive(true);
						});
					});


				}
				else if (babyInfo.Count == 2)
				{

					CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(() =>
					{
						CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(null);
						m_animCouple.Reset(selfData.m_ModelID, selfEquips, loverData.m_ModelID, loverEquips, babyInfo[0].modelId, babyInfo[0].m_listClothTypes, babyInfo[1].modelId, babyInfo[1].m_listClothTypes, CSingleton<ClientCouple>.Singleton.UsedCoupleActions, () =>
						{
							//设置人物视口展示，并立马显示出来；这样才不会有显示bug的异常逻辑
							characterTexCtrl.TargetPlayer = m_animCouple.Character;
							characterTexCtrl.gameObject.SetActive(true);
						});
					});
				}


				characterTexCtrl.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Builds one ClientItemData per equipment id, with its discolor, in dictionary enumeration
		/// order; a null list is left as is.
		/// </summary>
		void InitEquipData(Dictionary<uint, ItemDiscolor> dic, ref List<ClientItemData> list)
		{
			var keys = dic.Keys;
			if (list != null)
			{
				list.Clear();
				foreach (var key in keys)
				{
					var searchData = ClientItemData.CreateItem(key);
					searchData.itemDiscolor = dic[key];

					list.Add(searchData);
				}
			}
		}

		/// <summary>
		/// 销毁模型
		/// </summary>
		private void HideModel()
		{
			// Detaches the viewport target before the other character is destroyed.
			characterTexCtrl.TargetPlayer = null;
			if (otherCharacter != null)
			{
				Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(otherCharacter.number);
				otherCharacter = null;
			}

			currShowRoleId = 0;
		}

		public void ShowModel(CBabyRankClientInfo info)
		{
			ShowCharacterImage(info);
		}

		bool CheckIsShowImageByRoleId(uint roleId)
		{
			return currShowRoleId == roleId;
		}

		/// <summary>
		/// Fills the pool on first use, then waits one frame before moving the scroll bar to 0 and
		/// sizing the range. When isResetPanel is true, the panel and its children are reset;
		/// otherwise only the children's positions are.
		/// </summary>
		IEnumerator ResetPanel(bool isResetPanel)
		{
			UIMessageMgr.ShowMsgWait(true);

			if (!contentHelper.WasInitPrefab)
			{
				var initArray = contentHelper.PrepareCell(itemPrefab);
				for (int i = 0, max = initArray.Count; i < max; i++)
				{
					var rankItem = initArray[i].GetComponent<RankItem>();
					rankItemList.Add(rankItem);

				}
			}

			yield return null;
			contentHelper.SetScrollBarValue(0);
			contentHelper.SetItemRange(nowDataCount);
			if (isResetPanel)
			{
				contentHelper.ResetPanelAndClildPos();
			}
			else
			{
				contentHelper.ResetChildPositions();
			}

			UIMessageMgr.ShowMsgWait(false);
		}

		void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			// With nowDataCount 5, minIndex 5 returns early, so that cell keeps whatever it showed
			// before.
			if (nowDataCount <= minIndex)
			{
				return;
			}

			// The tag index is cast to ERankType through a byte, apart from the EBabyAbilityType
			// cast used for the request.
			rankItemList[wrapIndex].InitInfo(rankItemDataList[minIndex], (ERankType)(byte)currSelectIndex, isRefreshModelWhenDrag, this);

		}

		/// <summary>
		/// Makes sure a drag finish counts only after a drag start.
		/// </summary>
		bool isDrag;

		Vector3 originVec3 = Vector3.zero;
		Vector3 newVec3 = Vector3.zero;

		void SVDragStart()
		{
			originVec3 = contentSV.transform.localPosition;
			isDrag = true;
		}

		void SVDragFinished()
		{
			if (!isDrag) return;
			isDrag = false;

			newVec3 = contentSV.transform.localPosition;
			// Near the top (0.08 or less), content moved down by more than 0.2 goes back one page,
			// clamped at 0. From page 0 the count drops to -1 and is set back to 0, so page 0 is
			// requested again.
			if (scrollBar.value <= 0.08f)
			{
				//向上滑动
				if ((originVec3.y - newVec3.y) > 0.2f)
				{
					CSingleton<ClientRank>.Singleton.currPage--;
					if (CSingleton<ClientRank>.Singleton.currPage <= 0)
					{
						CSingleton<ClientRank>.Singleton.currPage = 0;
					}
					GetCurrRankData();
				}
			}
			else if (scrollBar.value >= 0.95f)
			{
				//向下滑动
				if ((originVec3.y - newVec3.y) < 0.2f)
				{
					CSingleton<ClientRank>.Singleton.currPage++;
					if (CSingleton<ClientRank>.Singleton.currPage >= CSingleton<ClientRank>.Singleton.totlaPages)
					{
						CSingleton<ClientRank>.Singleton.currPage = CSingleton<ClientRank>.Singleton.totlaPages - 1;
					}
					GetCurrRankData();
				}
			}

		}
	}
}
