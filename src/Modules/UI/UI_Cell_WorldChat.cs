/*
 * Renders one row of the world chat list as a DFSItemCtrl item. SetData passes the ChatInfo to
 * Init, which builds markup from spacing, sender name and message. Init lays that markup out
 * through ChatCommonDef, colours the name and body, and attaches or updates a VIP icon. It also
 * borrows symbol and sticker cells from the owning UI_WorldChat_Ctrl. HideSymbol and HideSticker
 * return those cells to that controller, so they run before HideUI clears m_Ctrl. Init recomputes
 * the row's bounds last and exposes them through ObjBounds.
 */
using Common;
using ClientData;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_Cell_WorldChat : DFSItemCtrl
	{
		#region window component
		[SerializeField] private UISprite m_SprieChannelBG;
		[SerializeField] private UILabel m_LabelChannel;
		[SerializeField] private UILabel m_LabelContent;
		[SerializeField] private GameObject applyJoinDanceGroupBtn;


		/// <summary>
		/// Cells borrowed from m_Ctrl; they are held until the next Init or HideUI returns them.
		/// </summary>
		private List<UI_Cell_ChatSymbol> m_ListSymbol = new List<UI_Cell_ChatSymbol>();
		private List<UI_Cell_ChatSticker> m_ListSticker = new List<UI_Cell_ChatSticker>();
		private Bounds m_bounds;
		private ChatInfo m_ChatInfo = null;
		private UI_WorldChat_Ctrl m_Ctrl;
		/// <summary>
		/// 头顶VIP图标
		/// </summary>
		private UI_VIPIcon m_vipIcon;
		static string StrColon = " ：";
		static string StrVipSpace = "　　　";
		static string StrJoinGroupSpace = "　  　　";
        /// <summary>
        /// Local positions for the VIP icon. VipPos2 is used when the join-button spacing is
        /// prepended, which moves the icon right.
        /// </summary>
        static Vector3 VipPos1 = new Vector3(30, -13, 0);
        static Vector3 VipPos2 = new Vector3(97, -13, 0);

        #endregion

        #region methods
        private float hight;
		public Bounds ObjBounds
		{
			get { return m_bounds; }
		}
		public ChatInfo ChatInfoData
		{
			get { return this.m_ChatInfo; }
		}

		void Awake()
		{
			// The join button is optional in the prefab, so its handler is only bound when the
			// button is assigned.
			UIEventListener.Get(m_LabelContent.cachedGameObject).onClick = OnClickOpenPlayerBoard;
			if (null != applyJoinDanceGroupBtn)
			{
				UIEventListener.Get(applyJoinDanceGroupBtn).onClick = OnClickApplyJoinDanceGroup;
			}
		}

		/// <summary>
		/// Null data is ignored, and the row keeps whatever it showed before.
		/// </summary>
		public void SetData(ChatInfo data, UI_WorldChat_Ctrl chatCtrl, int index)
		{
			if (data != null)
			{
				base.SetData(data, index);
				Init(data, chatCtrl);
			}
		}
		/// <summary>
		/// 世界聊天内容
		/// </summary>
		public void Init(ChatInfo info, UI_WorldChat_Ctrl ctrl)
		{
			cachedGameObject.SetActive(true);
			m_Ctrl = ctrl;
			m_ChatInfo = info;

			// m_Ctrl has just been replaced, so the previous cells are recycled into the new
			// controller before new ones are taken.
			HideSymbol();
			HideSticker();
            eChatChannel channel = m_ChatInfo.Channel;
			//系统消息显示系统图标 其他玩家消息显示玩家名 主要影响世界聊天室消息类型显示
			if (m_ChatInfo.SenderRoleID == 0 && channel != eChatChannel.System && 
                channel != eChatChannel.Admin && channel != eChatChannel.DanceGroup && channel != eChatChannel.Idol)
			{
				channel = eChatChannel.System;
			}
			m_SprieChannelBG.spriteName = ChatCommonDef.GetChannelBGSpriteName(channel, m_ChatInfo.SenderRoleID);
			if (info.isOffline)
			{
				m_LabelChannel.text = Localization.Get("留言");
			}
			else
			{
				m_LabelChannel.text = ChatCommonDef.GetChannelName(channel, (HornType)m_ChatInfo.HornType, m_ChatInfo.SenderRoleID);
			}

			StringBuilder buildFormat = new StringBuilder();
			//字体颜色不同，标记判断
			Sex_Type roleSex = m_ChatInfo.SenderRoleSex;
			// Builds the prefix: VIP spacing when the sender is VIP, then the name and colon. For
			// your own private messages, the local role's name (with symbols stripped) and sex are
			// used.
			if (channel != eChatChannel.System && channel != eChatChannel.Admin)
			{
				//头上是否需要加vip icon
				if (info.IsSenderSelf)
				{
					if (CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel > 0)
					{
						buildFormat.Append(StrVipSpace);
					}
				}
				else
				{
					if (info.IsVIP)
					{
						buildFormat.Append(StrVipSpace);
					}
				}
				if (channel == eChatChannel.Private && m_ChatInfo.IsSenderSelf)
				{
					roleSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
					buildFormat.Append(NGUIText.StripSymbols(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName)); //自己的consumelabel监听到名字改变去判断符号
				}
				else
				{
					buildFormat.Append(m_ChatInfo.SenderRoleName);
				}
				buildFormat.Append(StrColon);
			}

			Vector3 vipPos = VipPos1;
			// Group-horn and master messages get spacing at the very start, show the join button
			// and move the VIP icon.
			if (info.HornType == (int)HornType.GroupHorn || info.HornType == (int)HornType.Master )
			{
				vipPos = VipPos2;
				buildFormat.Insert(0, StrJoinGroupSpace);
				applyJoinDanceGroupBtn.SetActive(true);
			}
			else
			{
				applyJoinDanceGroupBtn.SetActive(false);
			}
			// Marks where the prefix ends. It is the insertion point between name colour and body
			// colour in formatConent below.
			int len = buildFormat.Length;
			//小喇叭不显示内容
			if (!info.IsVoice)
			{
				buildFormat.Append(m_ChatInfo.OriginContent);
			}
			List<SymbolInfo> listSymbols = new List<SymbolInfo>();
			List<StickerInfo> listStickers = new List<StickerInfo>();
			StringBuilder formatConent = new StringBuilder();
			ChatCommonDef.CalculateSymbolSize(m_LabelContent, buildFormat.ToString(), ref listSymbols, ref listStickers, ref formatConent, true);
			// When the layout's first line is removed, every symbol and sticker y position is
			// raised by one line height so they stay on their text.
			if (ChatCommonDef.RemoveFirstLine(ref formatConent))
			{
				for (int i = 0, count = listSymbols.Count; i < count; i++)
				{
					listSymbols[i].pos.y += NGUIText.finalLineHeight;
				}
				for (int i = 0, count = listStickers.Count; i < count; i++)
				{
					listStickers[i].pos.y += NGUIText.finalLineHeight;
				}
			}
			// Player messages open with the sender's sex-based name colour and close it at len.
			// With shared clothes, the body is instead underlined white and both tags close at the
			// end. System and admin messages colour the body red from len.
			if (channel != eChatChannel.System && channel != eChatChannel.Admin)
			{
				if (m_ChatInfo.shareClothes.Count > 0)
				{
					formatConent.Insert(len, "[u][ffffff]");
					formatConent.Insert(0, ChatCommonDef.NameColor_World[(int)roleSex]);
					formatConent.Append("[/u][-][-]");
				}
				else
				{
					formatConent.Insert(len, ChatCommonDef.BBColorEndStr);
					formatConent.Insert(0,  ChatCommonDef.NameColor_World[(int)roleSex]);
				}
			}
			else
			{
				formatConent.Append(ChatCommonDef.BBColorEndStr);
				formatConent.Insert(len, ChatCommonDef.BBColorRed);
			}

			// The VIP icon is created once and reused; for non-VIP senders its level is set to 0.
			// The click collider is resized to 150x30 centred at (75, -10) only in the VIP
			// branches.
			if (info.IsSenderSelf)
			{
				if (CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel > 0)
				{
					if (m_vipIcon == null)
					{
						m_vipIcon = UI_VIPIcon.AddNewVipIcon(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel, m_LabelContent.cachedTransform, vipPos, 0.8f, true);
					}
					else
					{
						m_vipIcon.SetVipLevel(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
					}
					m_LabelContent.GetComponent<BoxCollider>().size = new Vector3(150, 30, 0);
					m_LabelContent.GetComponent<BoxCollider>().center = new Vector3(75, -10, 0);
				}
				else
				{
					if (m_vipIcon != null)
						m_vipIcon.SetVipLevel(0);
				}
			}
			//其他人的vip等级
			else
			{
				if (info.IsVIP)
				{
					if (m_vipIcon == null)
					{
						m_vipIcon = UI_VIPIcon.AddNewVipIcon(info.VIPLevel, m_LabelContent.cachedTransform, vipPos, 0.8f, true);
					}
					else
					{
						m_vipIcon.SetVipLevel(info.VIPLevel);
					}
					m_LabelContent.GetComponent<BoxCollider>().size = new Vector3(150, 30, 0);
					m_LabelContent.GetComponent<BoxCollider>().center = new Vector3(75, -10, 0);
				}
				else
				{
					if (m_vipIcon != null)
						m_vipIcon.SetVipLevel(0);
				}
			}

			m_LabelContent.text = formatConent.ToString();
			UI_Cell_ChatSymbol symbol = null;
			// Without a controller, no cells can be borrowed, so no symbols or stickers are shown.
			for (int i = 0, count = listSymbols.Count; i < count; i++)
			{
				if (m_Ctrl == null)
				{
					break;
				}
				symbol = m_Ctrl.GetSymbolCell();
				symbol.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
				symbol.cachedTransform.parent = m_LabelContent.cachedTransform;
				symbol.Show(listSymbols[i]);
				m_ListSymbol.Add(symbol);
			}
			UI_Cell_ChatSticker sticker = null;
			for (int i = 0, count = listStickers.Count; i < count; i++)
			{
				if (m_Ctrl == null)
				{
					break;
				}
				sticker = m_Ctrl.GetStickerCell();
				sticker.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
				sticker.cachedTransform.parent = m_LabelContent.cachedTransform;
				// Passing true selects the sticker's world-chat placement for type 2 stickers.
				sticker.Show(listStickers[i], true);
				m_ListSticker.Add(sticker);
			}
			// Includes children, so symbols, stickers and the VIP icon count toward the row's
			// bounds.
			m_bounds = NGUIMath.CalculateRelativeWidgetBounds(cachedGameObject.transform, true);
		}



		/// <summary>
		/// Cells are recycled while m_Ctrl is still set; clearing it first would leave them
		/// un-recycled.
		/// </summary>
		public void HideUI()
		{
			HideSymbol();
			HideSticker();
			m_Ctrl = null;//清除窗体引用
			m_ChatInfo = null;
			if (null != m_vipIcon)
			{
				GameObject.DestroyImmediate(m_vipIcon.gameObject);
			}
			m_LabelContent.text = "";
			cachedGameObject.SetActive(false);
		}
		/// <summary>
		/// Every cell is hidden, but returned to the pool only if a controller is present; the list
		/// is cleared either way.
		/// </summary>
		private void HideSymbol()
		{
			for (int i = 0, count = m_ListSymbol.Count; i < count; i++)
			{
				m_ListSymbol[i].Hide();
				if (null != m_Ctrl)
				{
					m_Ctrl.RecycleSymbolCell(m_ListSymbol[i]);
				}
			}
			m_ListSymbol.Clear();
		}
		private void HideSticker()
		{
			for (int i = 0, count = m_ListSticker.Count; i < count; i++)
			{
				m_ListSticker[i].Hide();
				if (null != m_Ctrl)
				{
					m_Ctrl.RecycleStickerCell(m_ListSticker[i]);
				}
			}
			m_ListSticker.Clear();
		}

		/// Handler for clicking on the text.
		void OnClickOpenPlayerBoard(GameObject go)
		{
			// Ignores clicks on system or admin messages and on sender ID 0. Your own messages
			// open your own board using the local RoleID.
			if (m_Ctrl != null && m_ChatInfo.Channel != eChatChannel.System && 
                m_ChatInfo.Channel != eChatChannel.Admin && m_ChatInfo.SenderRoleID != 0)
			{
				m_Ctrl.OpenPlayerBoard(m_ChatInfo.IsSenderSelf ? CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID : m_ChatInfo.SenderRoleID, m_ChatInfo.OriginContent);
			}
		}

		/// 点击申请加入公会
		void OnClickApplyJoinDanceGroup(GameObject go)
		{
            // For group horns: a member gets a tip, a player without the feature open gets a
            // different tip, and otherwise an apply request is sent behind a wait indicator, with
            // a non-zero reply code shown as a tip. Master horns send a master application. Other
            // horn types do nothing.
            HornType type = (HornType)m_ChatInfo.HornType;
            switch (type)
            {
                case HornType.GroupHorn:
                    {
                        //公会喇叭
                        if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                        {
                            UIMessageMgr.ShowMessageTipsById("Chat_JoinedInDanceGroup");
                        }
                        else if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.DanceGroup))
                        {
                            UIMessageMgr.ShowMessageTipsById("NoEnoughLevelCantJoinDG");
                        }
                        else if (m_ChatInfo != null)
                        {
                            GameMsg_C2S_DanceGroup_Apply req = new GameMsg_C2S_DanceGroup_Apply();
                            req.m_nDanceGroupID = m_ChatInfo.danceGroupId;
                            UIMessageMgr.ShowMsgWait(true, "");
                            AppInterface.ClientHandle.SendMsgDanceGroupApply(req, (res) =>
                            {
                                UIMessageMgr.ShowMsgWait(false, "");
                                if (res.m_nMsgCode != 0)
                                {
                                    UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
                                }
                            });
                        }
                        break;
                    }
                case HornType.Master:
                    {
                        //拜师喇叭
                        CSingleton<ClientMaster>.Singleton.SendMasterApply(m_ChatInfo.masterId);
                        break;
                    }
            }
        }

		/// <summary>
		/// Reports the label's height, not the height of the computed bounds.
		/// </summary>
		public override float GetContentHeight()
		{
			return m_LabelContent.height;
		}
		#endregion
	}
}
