namespace Modules.UI
{
    /// <summary>
    /// The confirmation of a gift that the player holds, given to the player whose info is shown
    /// (ui_personal_info_to, opened by the gift picker). No request gives a held item to another
    /// player, so its OK closes, as the bag's own gift confirmation does.
    /// </summary>
    public class UI_PersonalInfoToWnd : UI_GiftConfirmWnd
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_personal_info_to;
        }
    }
}
