/*
 * Window opened through UIManager under ui_world_cloud. On creation it looks up a Gray component
 * on the child named IsOpen and shows its root, and closing it goes back through
 * UIManager.BackWithFlags with UI_WorldWnd.WndToFlag.
 */
using JaldeLio;
using UnityEngine;
using UI;
using Common;
namespace Modules.UI
{
	public class UI_WorldCloud : UIWindow
	{
		private Gray gray;

		public static void Create()
		{
			UIManager.GetUIWnd(UIFlag.ui_world_cloud);
		}
		protected override void OnCreate()
		{
			base.OnCreate();
			gray = FindMonoBehaviour<Gray>("IsOpen");
			m_frame.m_AutoClearType = FrameEx.eAutoClear.OnCloseAndShowAnotherFullscreenUI;
			this.SetActiveByRoot(true);
		}
		protected override void OnClose()
		{
			base.OnClose();
		}

		protected override void OnCloseAction()
		{
			base.OnCloseAction();
			UIManager.BackWithFlags(this.m_Flags, UI_WorldWnd.WndToFlag);
		}
	}
}
