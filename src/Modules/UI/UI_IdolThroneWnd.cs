/*
 * Window for the weekly idol throne: it requests champion info on show, then loads a 3D stage and
 * places worship buttons over its chairs. OnShowWnd sends the request behind a wait mask,
 * GetThroneChampionInfoRes starts InitData, and InitData hides the world map when that was the
 * previous window. It then waits for every stage model, sets the title from throneInfo.m_Status,
 * places the buttons and sets ReadyShow. WorshipRole sends worship requests, and WorshipRoleRes
 * handles the replies and refreshes the buttons. Hiding the window restores the world map and
 * destroys the stage controller.
 */
using static Common.AppInterface;
using Modules.UI;
using UnityEngine;
using Common.Messenger;
using Common;
using System.Collections;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
	public sealed class UI_IdolThroneWnd : UIWndBase
	{
		#region Widget
		[SerializeField]
		GameObject closeBtn;

		[SerializeField]
		UILabel groupNameLbl;

		[SerializeField]
		UIGrid btnsGrid;

		[SerializeField]
		IdolThroneBtnsItemCtrl[] throneBtnsArray;

		[SerializeField]
		UILabel throneTimeLbl;

		[SerializeField]
		UILabel noThroneLbl;

		[SerializeField]
		GameObject nodeThrone;

        #endregion


        /// <summary>
        /// Extension data from the opener; its preWnd decides whether the world map is hidden while
        /// this window renders.
        /// </summary>
        ExtendThroneWnd CurrExtend;

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_idol_throne;
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();

			//安全边距
			UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
			SafeArea.AddComponent(this.transform.Find("Panel_19/Acchor_TL"), ESafeArea.Left);
			SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new System.Collections.Generic.List<string>
			{
				"CurrencyRoot/Sprite_TopCurrencyBG"
			});
		}

		public override void RegisterMessage()
		{
            base.RegisterMessage();
			Messenger.AddListener("GetThroneChampionInfoRes", GetThroneChampionInfoRes);
            Messenger<GameMsg_S2C_Idol_WorshipRes>.AddListener("WorshipChampionRes", WorshipRoleRes);
        }

		public override void RemoveMessage()
		{
			base.RemoveMessage();
            Messenger.RemoveListener("GetThroneChampionInfoRes", GetThroneChampionInfoRes);
            Messenger<GameMsg_S2C_Idol_WorshipRes>.RemoveListener("WorshipChampionRes", WorshipRoleRes);
        }

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);

			// The loading bar goes to 50, then to 100 after one second, whether or not the server
			// reply has arrived.
			UICoroutine.uiCoroutine.StartCoroutine(ShowWaiting());

            // CurrExtend keeps its previous value when no extension data is passed.
            if (null != wndData && null != wndData.ExData)
			{
				CurrExtend = wndData.ExData as ExtendThroneWnd;
			}

			// ReadyShow stays false until InitData finishes, even when throneInfo is null.
			ReadyShow = false;

			CSingleton<ClientIdol>.Singleton.SendMsgGetThroneChampionInfo();
			UIMessageMgr.ShowMsgWait(true);
		}

        #region OnShow

        IEnumerator ShowWaiting()
        {
            UIMessageMgr.ShowLoadingWnd(50, true);
            yield return new WaitForSeconds(1f);
            UIMessageMgr.ShowLoadingWnd(100, true);
        }

		void GetThroneChampionInfoRes()
		{
			UIMessageMgr.ShowMsgWait(false);

            // Started on the shared UI coroutine host rather than on this window.
            UICoroutine.uiCoroutine.StartCoroutine(InitData());
        }

		#endregion

		#region OnHide
		public override void OnHideWnd()
		{
			base.OnHideWnd();

			// Restores the world map and its window before tearing down the stage scene.
			SetPreWndStatus(true);
			GUIModule.DestroyIdolStageCtrl();
        }
		
		//隐藏地图＆主界面然后自己渲染
		void SetPreWndStatus(bool active)
		{
			// Only a world-map opener is toggled; any other preWnd leaves earlier windows as they
			// are.
			if (null != CurrExtend)
			{
                if (CurrExtend.preWnd == UIFlag.ui_world)
				{
                    UIWndBase uiWnd = UIManager.GetUIWnd(UIFlag.ui_world);
					if (null != uiWnd)
					{
						uiWnd.SetActiveByRoot(active);
					}
					GUIModule.WorldMapCtrl.SetActive(active);

					return;
				}
			}
		}
		#endregion

		IEnumerator InitData()
        {
			// Hiding the map first keeps it from rendering behind the stage while models load.
			SetPreWndStatus(false);

			//场景有过人潮卡顿问题，先放到idolstagectrl里面管理加载
            ParamIdolStage param = new ParamIdolStage("OuXiangWangZuo", IdolStageType.IdolThrone);
            GUIModule.IdolStageCtrlStart(param);

            // Polls once per frame until every stage model reports loaded.
            while (!GUIModule.GetIdolStageCtrl().IsLoadAllModelFinished)
            {
                yield return null;
            }
            if (CSingleton<ClientIdol>.Singleton.throneInfo != null)
            {
                nodeThrone.SetActive(false);
                string throneLblStr = "";
                // Status 0 and 2 show a "???" title and a notice on nodeThrone (no champion, or
                // champion dissolved). Status 1 shows the champion group's name. Any other value
                // leaves the title empty and nodeThrone hidden.
                if (CSingleton<ClientIdol>.Singleton.throneInfo.m_Status == 0)
                {
                    throneLblStr = string.Format(Localization.Get("IdolThroneTitle"), "???");
                    noThroneLbl.text = Localization.Get("本周未产生冠军组合");
                    nodeThrone.SetActive(true);
                }
                else if (CSingleton<ClientIdol>.Singleton.throneInfo.m_Status == 1)
                {
                    throneLblStr = string.Format(Localization.Get("IdolThroneTitle"), CSingleton<ClientIdol>.Singleton.throneInfo.m_groupInfo.groupName);
                }
                else if (CSingleton<ClientIdol>.Singleton.throneInfo.m_Status == 2)
                {
                    throneLblStr = string.Format(Localization.Get("IdolThroneTitle"), "???");
                    noThroneLbl.text = Localization.Get("本周冠军组合已被解散");
                    nodeThrone.SetActive(true);
                }

                groupNameLbl.text = throneLblStr;
                throneTimeLbl.text = CSingleton<ClientIdol>.Singleton.GetCurrWeekSeequallyonRange();
				//popBtnItem pos
                Camera uiCamera = UICamera.FindCameraForLayer(gameObject.layer).cachedCamera;

                for (int i = 0; i < throneBtnsArray.Length; i++)
                {
                    // Chairs are numbered from 1, so button i sits at chair i+1. The screen point
                    // goes through the UI camera, z is flattened to 0 and y is lowered by 0.05
                    // world units.
                    Vector3 screenPos = GUIModule.GetThroneChairScreenPos(i+1);

                    Vector3 worldPos = uiCamera.ScreenToWorldPoint(screenPos);
                    worldPos.z = 0;
                    worldPos.y -= 0.05f;

                    throneBtnsArray[i].transform.position = worldPos;
                    // Every button is hidden first; RefreshAllWorshipBtn then shows one button per
                    // entry in m_ListIdolThroneBtnsItem.
                    throneBtnsArray[i].Hide();
                }

                RefreshAllWorshipBtn();
            }
            ReadyShow = true;
        }

		//刷新膜拜相关控件
		void RefreshAllWorshipBtn()
		{
            // The entry count must not exceed throneBtnsArray.Length; buttons beyond the count
            // stay hidden.
            for (int i = 0, iMax = CSingleton<ClientIdol>.Singleton.throneInfo.m_ListIdolThroneBtnsItem.Count; i < iMax; ++i)
            {
				throneBtnsArray[i].Show(CSingleton<ClientIdol>.Singleton.throneInfo.m_ListIdolThroneBtnsItem[i], this);
            }
        }

		public override void OnReadShow()
		{
            base.OnReadShow();

        }
		
		void OnClickCloseBtn(GameObject go)
		{
			Close();

			// After closing, the current room window, if any, is made visible again.
			UIWndBase wnd = CommonFunJump.Singleton.GetCurrentRoomUIWnd();
			if (null != wnd)
			{
				wnd.SetActiveByRoot(true);
			}
		}

		public void WorshipRole(uint roleId)
		{
            // Worshipping one's own role is refused locally without sending a request.
            if (roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
				UIMessageMgr.ShowMessageTipsById(Localization.Get("不能自己膜拜自己哦!"));
                return;
            }

			UIMessageMgr.ShowMsgWait(true);
			CSingleton<ClientIdol>.Singleton.SendMsgWorshipChampion(roleId);

		}

		void WorshipRoleRes(GameMsg_S2C_Idol_WorshipRes msg)
		{
			// Code 0 shows the reward list and refreshes the buttons from throneInfo. Any other
			// code is shown as a tip using its number as the ID. The wait mask is cleared in both
			// cases.
			if(msg.m_nMsgCode == 0)
			{
				UIManager.ShowUISync(UIFlag.ui_item_reward, msg.m_RewardLsit);
				RefreshAllWorshipBtn();
            }
			else
			{
				UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }

			UIMessageMgr.ShowMsgWait(false);
		}
		
    }
}
