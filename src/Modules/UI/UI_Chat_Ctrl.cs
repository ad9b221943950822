/*
 * Chat control that reuses the world chat controller. While the dance ball room UI is showing, its
 * optimize button becomes a toggle for the dance party reflection flag on the ClientDanceBall
 * singleton. Otherwise the button keeps its base behaviour. Showing the window resets the button
 * icon to off and anchors two panels to safe-area edges. Hiding it clears the flag if the room is
 * still showing.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Chat_Ctrl : UI_WorldChat_Ctrl
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_chat_ctrl;
        }

        /// <summary>
        /// Does nothing if the control is already showing. extend, which may be null, is passed to
        /// the shown window as is.
        /// </summary>
        public static void CreateView(ChatCtrlExtend extend = null)
        {
            if (!UIManager.IsUIShowing(UIFlag.ui_chat_ctrl))
            {
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat_ctrl, UIFlag.none, false, extend, UIFlag.none);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // The icon starts as off whatever the flag holds, which matches the flag being cleared
            // on hide while the room shows.
            btnOptimize.spriteName = "btn_optimize_off";

            global::SafeArea.AddComponent(transform.Find("Panel_12/Anchor_BL"), global::ESafeArea.Left, null, false, global::ESafeAreaOffset.All);
            global::SafeArea.AddComponent(transform.Find("Panel_12/Anchor_TR"), global::ESafeArea.Right, null, false, global::ESafeAreaOffset.All);
        }

        protected override void OnClickBtnOptimize(GameObject go)
        {
            if (UIManager.IsUIShowing(UIFlag.ui_dance_ball_room))
            {
                // Toggles the reflection flag; the tip, icon and broadcast
                // all follow its new value.
                CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection = !CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection;
                if (CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection)
                {
                    global::UIMessageMgr.ShowMessageTips(global::Localization.Get("开启场景倒影"));
                }
                else
                {
                    global::UIMessageMgr.ShowMessageTips(global::Localization.Get("关闭场景倒影"));
                }
                btnOptimize.spriteName = CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection ? "btn_optimize_on" : "btn_optimize_off";

                // Listeners on this message key receive the flag's new value after each toggle.
                Messenger<bool>.Broadcast("str_SwithDanceBallReflection", CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection);
            }
            else
            {
                base.OnClickBtnOptimize(go);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The flag is cleared only while the room shows, the same condition under which clicks
            // set it.
            if (UIManager.IsUIShowing(UIFlag.ui_dance_ball_room))
            {
                CSingleton<ClientDanceBall>.Singleton.isTurnOnDancePartyReflection = false;
            }
        }
    }
}
