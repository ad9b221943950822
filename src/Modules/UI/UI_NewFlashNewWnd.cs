using System;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The news window as it opens by itself on the first entry to the world: the news of
    /// UI_NewFlashWnd, and on closing it leaves the first-login pop-ups and hands on to the first
    /// recharge (CheckCloseJump).
    /// </summary>
    public class UI_NewFlashNewWnd : UI_NewFlashWnd
    {
        /// <summary>Opens the news; onCreated runs once the window is there.</summary>
        public static void Create(Action onCreated)
        {
            if (UIManager.ShowUISync(UIFlag.ui_newflash) != null && onCreated != null)
            {
                onCreated();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            CheckCloseJump(UIFlag.ui_newflash);
            CSingleton<GameLogic>.Singleton.RemoveFirstLoginShowWnds(UIFlag.ui_newflash);
        }
    }
}
