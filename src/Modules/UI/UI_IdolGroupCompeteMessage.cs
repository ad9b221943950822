/*
 * Shows battle details for one or two idol groups from the list passed as window data. With two
 * entries, the left panel goes back to its stored position and each side shows one history. With
 * any other non-empty count, only the first entry is shown, the right panel is hidden and the left
 * panel moves to the centre. A click anywhere on the window hides both panels and closes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using ClientData;

namespace Modules.UI
{
	/// <summary>
	/// 组队竞推战斗信息界面
	/// </summary>
	public class UI_IdolGroupCompeteMessage : UIWndBase
	{
		[SerializeField] private UI_IdolGroupPlayoffMessage m_leftGroupMessage;  // 左方战队战斗信息
		[SerializeField] private UI_IdolGroupPlayoffMessage m_rightGroupMessage; // 右方战队战斗信息
		/// <summary>
		/// Captured on awake so that a two-group show can undo the centring done for a single
		/// group.
		/// </summary>
		private Vector3 m_leftGroupOriginPos; // 左方战队信息初始位置

		protected override void SetWndFlag() { m_UIID = UIFlag.ui_idol_groupcompetemessage; }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_leftGroupOriginPos = m_leftGroupMessage.transform.localPosition;
            UIEventListener.Get(gameObject).onClick = OnClickCloseCompeteMessagePanel;
        }


        public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);

			List<IdolBattleHistory> compeHistorys = (List<IdolBattleHistory>)wndData.ExData;
			if (compeHistorys != null && compeHistorys.Count > 0)
			{
				if (compeHistorys.Count == 2)
				{
					m_leftGroupMessage.transform.localPosition = m_leftGroupOriginPos;
					m_leftGroupMessage.Init(compeHistorys[0]);
                    m_rightGroupMessage.Init(compeHistorys[1]);
				}
				else
				{
					m_leftGroupMessage.Init(compeHistorys[0]);
					m_rightGroupMessage.gameObject.SetActive(false);
					m_leftGroupMessage.transform.localPosition = Vector3.zero;
				}
			}
		}

		public override void OnHideWnd()
		{
            base.OnHideWnd();
		}

		void OnClickCloseCompeteMessagePanel(GameObject go)
		{
            m_leftGroupMessage.Hide();
            m_rightGroupMessage.Hide();
			Close();
		}
	}
}
