/*
 * Display kinds: None, then CommPlayer, VipPlayer, CommBaby and VipBaby, in that order.
 */
using GUIFramework;
using ClientData;
using Device;
using UnityGMClient;

namespace Modules.UI
{
    public enum ShowType
    {
        None,
        CommPlayer,
        VipPlayer,
        CommBaby,
        VipBaby
    }
}
