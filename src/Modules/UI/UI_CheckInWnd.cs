/*
 * Daily check-in window. On show it fills one cell per entry in ClientCheckIn's list, then either
 * sends a check-in request if today's check-in has not happened yet or refreshes the cells at
 * once. The server reply comes back through the Messenger listener added in RegisterMessage and
 * removed in RemoveMessage. A reply with code 0 refreshes the cells and opens the reward window,
 * and any other code shows its localized message. Hiding clears every cell, resets the
 * open-check-in setting and drops this window from the first-login list.
 */
namespace Modules.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common.Messenger;
	using ClientData;
	using UnityGMClient.Network.Utility;
	using UnityGMClient;
	
	public class UI_CheckInWnd : UI_AutoSortDepthWnd
	{
		[SerializeField]
		private UILabel m_TitleContent;
		[SerializeField]
		private UITextureEx m_TexBg;
		[SerializeField]
		private UITextureEx m_TexRole;
		[SerializeField]
		private List<UI_Cell_CheckInItem> m_ListItem = new List<UI_Cell_CheckInItem>();
		[SerializeField]//关闭按钮
		private GameObject m_BtnClose;
		[SerializeField]
		private GameObject m_ObjAd;
		/// <summary>
		/// Index 0 is the normal cell background and index 1 the day-7 one, as read by
		/// UI_Cell_CheckInItem.RefreshState.
		/// </summary>
		public static string[] SpriteName_ItemBG = new string[]{"bg_item_1","bg_item_3"};
		
		protected override UIFlag UIFlag
		{
			get
			{
				return UIFlag.ui_checkin;
			}
		}

		public override void InitWndOnAwake ()
		{
			base.InitWndOnAwake ();
			//##给点击关闭按钮一个事件，这个Get里面要传入一个GameObject
			UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
		}
		
		public override void RegisterMessage ()
		{
			base.RegisterMessage ();
			Messenger<GameMsg_S2C_CheckIn>.AddListener(CheckInCommonDef.Str_OnCheckInRes, OnCheckInCallback);
		}
		
		public override void RemoveMessage ()
		{
			base.RemoveMessage ();
			Messenger<GameMsg_S2C_CheckIn>.RemoveListener(CheckInCommonDef.Str_OnCheckInRes, OnCheckInCallback);
		}
		
		public override void OnShowWnd (UIWndData wndData)
		{
			base.OnShowWnd (wndData);
			
			m_TitleContent.text = Localization.Get("每日凌晨00：00点刷新");
			
			m_TexBg.SetMainTexture("CheckIn/", "bg_checkin", true, true, false);
			
			List<CheckInItemnfo> listInfo = CSingleton<ClientCheckIn>.Singleton.m_ListInfo;
			int count = listInfo.Count;
			// The loop count comes from the data list, so m_ListItem must hold at least as many
			// cells as there are entries.
			for(int i =0;i<count;i++)
			{
				m_ListItem[i].Show(listInfo[i]);
			}
			
			//# 如果客户端没有签到，则
			if(!CSingleton<ClientCheckIn>.Singleton.IsCheckIn)
			{
				DoCheckIn();
			}else
			{
				RefreshCellUI();
			}
		}
		
		private void RefreshCellUI()
		{
			// DayOfWeek counts Sunday as 0, so tempIndex runs 1 to 7. For example, Wednesday gives
			// 4; with a total of 2 check-ins, 4 > 2, so the marker is moved under cell index 2,
			// the first cell not yet checked in.
			int tempIndex = ((int)CSingleton<ClientPlayer>.Singleton.CurDtServerTime.DayOfWeek)+1;
            if(tempIndex > (int)CSingleton<ClientCheckIn>.Singleton.TotalCheckInCount)
			{
				m_ObjAd.transform.parent = m_ListItem[(int)CSingleton<ClientCheckIn>.Singleton.TotalCheckInCount].transform;
				// When the total is 6 the marker sits under the last cell and gets its own offset.
				m_ObjAd.transform.localPosition = CSingleton<ClientCheckIn>.Singleton.TotalCheckInCount == 6 ? new Vector3(-95, -53, 0) : new Vector3(-43, -53, 0);
				m_ObjAd.SetActive(true);
            }else
            {
                m_ObjAd.SetActive(false);
            }
			
			int count = m_ListItem.Count;
			for(int i=0;i<count;i++)
			{
				m_ListItem[i].RefreshState();
			}
			
			m_TexRole.SetMainTexture("CheckIn/", CSingleton<ClientCheckIn>.Singleton.ResourcePic, true, false, false);
		}
		
		
		public override void OnHideWnd ()
		{
			// 在客户端端窗口这里隐藏，释放资源
			base.OnHideWnd ();
			int count = m_ListItem.Count;
			for ( int i = 0; i < count; i ++ )
			{
				m_ListItem[i].Hide();
			}
			
			CSingleton<ClientSetting>.Singleton.SetOpenCheckInStatus( false );
			
			CSingleton<GameLogic>.Singleton.RemoveFirstLoginShowWnds( UIFlag );
		}
		
		//##关闭窗口按钮事件
		void OnClickBtnClose (GameObject go)
		{
			Close();
			// After closing, the window that was open before this one is shown again.
			UIManager.ShowUISync(this.PreUIID);
		}

        public void DoCheckIn()
        {
            CSingleton<ClientCheckIn>.Singleton.CheckIn();
        }
		private void OnCheckInCallback(GameMsg_S2C_CheckIn msg)
		{
			
			// Code 0 means success; any other code is shown through the localization entry keyed
			// by its number.
			if(msg.m_nMsgCode == 0)
			{
				RefreshCellUI();
				
				List<RewardItemElem> _list_reward = new List<RewardItemElem>();
				_list_reward.Add(msg.m_ItemReward);
				UIManager.ShowUISync(UIFlag.ui_item_reward,UIFlag.ui_checkin, _list_reward,UIFlag.none);
			}else
			{
				UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null, null);
			}
		}
	}
}
