using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The question the diary asks before a post goes out: OK posts it, cancel or close does not;
    /// the answer goes to the writing window as "OnCoupleDiaryTipsRes".
    /// </summary>
    public class UI_LoverDiaryTipsWnd : UI_PopupWnd
    {
        public static void CreateWnd()
        {
            UIManager.ShowUISync(UIFlag.ui_lover_diary, UIFlag.ui_lover_diary_tips);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_lover_diary_tips;
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            base.OnClickBtnOk(go);
            Messenger<bool>.Broadcast("OnCoupleDiaryTipsRes", true);
        }

        protected override void OnClickCannel(GameObject go)
        {
            base.OnClickCannel(go);
            Messenger<bool>.Broadcast("OnCoupleDiaryTipsRes", false);
        }

        protected override void OnClickBtnTopClose(GameObject go)
        {
            base.OnClickBtnTopClose(go);
            Messenger<bool>.Broadcast("OnCoupleDiaryTipsRes", false);
        }
    }
}
