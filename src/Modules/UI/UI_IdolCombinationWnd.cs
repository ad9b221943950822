using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The idol group window; its applicant rows (IdolApplyItemCtrl) answer a role's request to
    /// join through it.
    /// </summary>
    public class UI_IdolCombinationWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_combination;
        }

        public void ReplyApplyHandle(uint roleId, bool isAllow)
        {
            CSingleton<ClientIdol>.Singleton.SendMsgReplyApply(roleId, isAllow);
        }
    }
}
