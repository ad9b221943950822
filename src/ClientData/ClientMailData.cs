/*
 * Turns one received mail record into a client object. The constructor copies the sender, title,
 * content and state, converts the send time and formats it as a dotted date string, and builds one
 * ClientItemData per attachment. Read status and taken-item status share one state field, so the
 * IsRead and IsGetItem setters can only move it forward. Title and content are run through the
 * message-code parser on every read.
 */
using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
	public class ClientMailData
	{
		private long m_MailID;
		private uint m_SenderID;
		private ushort m_SenderLevel;
		private byte m_VipLevel;
		private Sex_Type m_SenderSexType = Sex_Type.Both;
		private string m_SenderName;
		private string m_SrcTitle;
		private string m_SrcContent;
		private eMailState m_MailState;
		private DateTime m_SendTime;
		private string m_StrSendTime;

		private List<ClientItemData> m_ListItems = new List<ClientItemData>();

		public DateTime SendTime { get { return m_SendTime; } }

		public long MailID { get { return m_MailID; } }
		public string StrSendTime { get { return m_StrSendTime; } }
		public byte VipLevel { get { return m_VipLevel; } }
		public bool IsRead
		{
			// A mail whose items were taken also counts as read.
			get { return m_MailState == eMailState.EMailState_Read || m_MailState == eMailState.EMailState_GotItem; }
			// Only moves Unread to Read. Setting false, or setting true on a GotItem mail, leaves
			// the state unchanged.
			set { if (value && m_MailState == eMailState.EMailState_Unread) m_MailState = eMailState.EMailState_Read; }
		}
		public bool HasItem { get { return m_ListItems.Count > 0; } }
		public bool IsGetItem
		{
			get
			{
				return m_MailState == eMailState.EMailState_GotItem;
			}
			// Setting false is ignored, so the state never goes back from GotItem.
			set { if (value) { m_MailState = eMailState.EMailState_GotItem; } }
		}

		public string SenderName
		{
			get
			{
				if (string.IsNullOrEmpty(m_SenderName))
				{
					// A mail without a sender name is shown under the localized system-mail label.
					return Localization.Get("Mail_System_Mail");
				}
				return m_SenderName;
			}
		}
		public uint SenderID { get { return m_SenderID; } }
		public ushort SenderLevel { get { return m_SenderLevel; } }
		//原始性别
		public Sex_Type SenderSexType { get { return m_SenderSexType; } }
		public string Title
		{
			get { return Common.CommonFunc.ParsingMsgCode(m_SrcTitle); }
		}
		public string Content
		{
			get { return Common.CommonFunc.ParsingMsgCode(m_SrcContent); }
		}
		public List<ClientItemData> ListItems
		{
			get { return m_ListItems; }
		}

		public ClientMailData(CMailInfo info)
		{
			m_MailID = info.m_nID;
			m_SenderID = info.m_nSenderID;
			m_SenderLevel = info.m_nSenderLevel;
			m_VipLevel = info.m_nSenderVIPLevel;
			m_SenderSexType = (Sex_Type)info.m_nSenderSex;
			m_SenderName = info.m_strSenderName;

			m_SrcTitle = info.m_strTitle;
			m_SrcContent = info.m_strContent;
			m_MailState = (eMailState)info.m_nState;
			m_SendTime = Common.CommonFunc.ConvertIntDateTime(info.m_nSendTime);

			for (int i = 0; i < info.m_listItems.Count; ++i)
			{
				// Each attachment is rebuilt from its item ID, count and stored time. This
				// overload expects the item ID to have a config row.
				ClientItemData eldata = ClientItemData.CreateItem(info.m_listItems[i].m_nItemID, info.m_listItems[i].m_nCount, info.m_listItems[i].m_nMatune);
				m_ListItems.Add(eldata);
			}

			// Formatted as a four-digit year, then a two-digit month and a two-digit day,
			// separated by dots.
			m_StrSendTime = m_SendTime.ToString("yyyy.MM.dd");

		}

	}
}
