/*
 * Shows a closable panel whose title and two content labels are filled from a CommonTipPanelExtend
 * passed as the window's extra data.
 */
using UnityEngine;

namespace Modules.UI
{
	public class CommonTipPanelExtend 
	{
		public string title = "";			//抬头
		public string content_01 = "";		//内容概述
		public string content_02 = "";		//详细内容
	}

	/// <summary>
	/// 规则描述提示面板
	/// </summary>
	public class UI_CommonTipPanelWnd : UIWndBase
	{
		[SerializeField] GameObject closeBtn;

		[SerializeField] UILabel titleLbl;
		[SerializeField] UILabel contentLbl_01;
		[SerializeField] UILabel contentLbl_02;

		private CommonTipPanelExtend currExtend;

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_common_tip_panel;
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(closeBtn).onClick = (go) =>
			{
				Close();
			};
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// When no extra data is passed, currExtend keeps its value from an earlier show, so
			// the labels are refilled with the previous text.
			if (wndData != null && wndData.ExData != null)
			{
				// The as cast yields null for any other ExData type, and the label block below is
				// then skipped.
				currExtend = wndData.ExData as CommonTipPanelExtend;
			}
			if (currExtend != null)
			{
				titleLbl.text = currExtend.title;
				contentLbl_01.text = currExtend.content_01;
				contentLbl_02.text = currExtend.content_02;
			}
		}
	}
}
