using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The star rank's push window (ui_rank_push), which the first entry to the world shows once
    /// the star rank is open (GameLogic.ShowRankPushUI); hidden, it leaves the first-login queue.
    /// </summary>
    public class UI_RankPushWnd : UI_VagueBackgroundWnd
    {
        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_rank_push; }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            CSingleton<GameLogic>.Singleton.RemoveFirstLoginShowWnds(m_UIID);
        }
    }
}
