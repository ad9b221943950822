/*
 * Declares a popup window whose only own step is to register under ui_spirit_feed_help; all its
 * other behaviour comes from UI_PopupWnd.
 */
using Common;
using Common.Messenger;
using DataItem;
using NewPlayer;
using Team1Stage;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public sealed class UI_SpiritFeedHelpWnd : UI_PopupWnd
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_feed_help;
        }
    }
}
