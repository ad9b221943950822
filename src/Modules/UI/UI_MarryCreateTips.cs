/*
 * Shows a popup saying the player's lover has created a marriage room. The lover's name is filled
 * in only when couple info exists. Confirming sends the player to that room, using the room id and
 * password kept on ClientCouple.
 */
using UnityEngine;
using UnityGMClient;
using Common.Messenger;
using UnityEngine.UI;
using ClientData;
using UnityGMClient.MessageStruct;
using Common;
using UnityGMClient.Protocol;
using UnityGMClient.Utility;
using Common.Data;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    /// <summary>
    /// 婚房创建提示
    /// </summary>
    public class UI_MarryCreateTips : UI_PopupWnd
    {
        [SerializeField] private UILabel lblTips;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_marry_create_tips;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Without couple info the label keeps its text from the prefab or from an earlier
            // showing.
            if (CSingleton<ClientCouple>.Singleton.CoupleInfo != null)
            {
                var _loversName = CSingleton<ClientCouple>.Singleton.GetLoversName;
                lblTips.text = string.Format(Localization.Get("您的情侣{0}创建了婚房。\n望穿秋水，等伊人来~"), _loversName);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            base.OnClickBtnOk(go);
            // Room id and password are read when OK is clicked, not when the window is shown, so
            // the latest values stored on ClientCouple are used.
            CSingleton<GameLogic>.Singleton.GotoLoversCreateMarryRoom(CSingleton<ClientCouple>.Singleton.LoversCreateRoomID, 
                CSingleton<ClientCouple>.Singleton.LoversCreateRoomPwd);
        }
    }
}
