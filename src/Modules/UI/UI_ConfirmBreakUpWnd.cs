/*
 * Confirms a breakup behind a typed code; the static GenerateValidateCode is also used by the
 * divorce window. On confirm, the code is checked and a single player is refused. Inside a
 * marriage room where the player or the partner is host, a confirmation box comes first. BreakUp
 * then sends the separation request. On success it clears couple state, broadcasts that the baby
 * can't be carried in the room, and notifies the optional IHandler passed as ExData.
 */
using System.Collections.Generic;
using Common;

namespace Modules.UI
{
    using ClientData;
    using UnityEngine;
    using UnityGMClient.Network.Utility;
    
    public class UI_ConfirmBreakUpWnd : UI_VagueBackgroundWnd
    {
        [SerializeField] private UILabel m_labelCode;
        [SerializeField] private UIInput m_input;
        [SerializeField] private UILabel m_identifyCode;
        [SerializeField] private GameObject m_button;
        
        private string m_code;
        
        private IHandler m_handler;
        
        /// <summary>
        /// Callback for whoever opened the window; it runs only after the server confirms the
        /// separation.
        /// </summary>
        public interface IHandler
        {
            void OnBreakUp();
        } 

        /// <summary>
        /// Builds the code one character at a time, choosing a digit or an uppercase letter by an
        /// even random draw. A len of 4 gives strings like "7KQ2", and a len of 0 gives an empty
        /// string.
        /// </summary>
        public static string GenerateValidateCode(int len)
        {
            string code = "";
            for (int i = 0; i < len; i++)
            {
                char c;
                if (Random.Range(0f,1f) > 0.5f)
                {
                    c = char.Parse(Random.Range(0, 9).ToString());
                }
                else
                {
                    string data = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    int index = Random.Range(0, data.Length - 1);
                    c = data[index];
                }
                code += c;
            }
            return code;
        }

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_confirm_break_up; }
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_button).onClick = ClickConfirm;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_handler = wndData.ExData as IHandler;
            base.OnShowWnd(wndData);
            
            ResetValidateCode();
            m_input.value = "";
        }

        private void ResetValidateCode()
        {
            m_code = GenerateValidateCode(4);
            // "[b]" is NGUI bold markup and is not part of m_code, so the typed comparison is
            // unaffected.
            m_labelCode.text = "[b]"+m_code;
        }
        private void ClickConfirm(GameObject go)
        {
            if (m_input.value.ToLowerInvariant() != m_code.ToLowerInvariant())
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("验证码不正确"));
                ResetValidateCode();
                return;
            }

            // There is nothing to separate when no couple exists, so the request is never sent.
            if (CSingleton<ClientCouple>.Singleton.Single)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("你正处于单身状态"));
                return;
            }


            //婚房分手处理
            if (AppInterface.RoomModule.GetRoom() != null && AppInterface.RoomModule.GetRoom().EModel == Room.eRoomModel.MarryRoom)
            {
                //查找是不是房主
                List<RoomPlayerData> readyPlayList = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
                bool isRoomHost = false;
                // Either partner may be the host: any host row whose roleId matches the player or
                // the partner's CoupleId is enough.
                for (int i = 0; i < readyPlayList.Count; i++)
                {
                    if (readyPlayList[i].isHost == true)
                    {
                        if (readyPlayList[i].roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID || readyPlayList[i].roleId == CSingleton<ClientCouple>.Singleton.CoupleId)
                        {
                            isRoomHost = true;
                            break;
                        }
                    }
                }
                if (isRoomHost == true)
                {
                    // Breaking up closes the hosted wedding room, so the host must confirm first;
                    // cancel does nothing.
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("您当前还没有完成婚礼，现在分手婚房将会强制关闭，是否继续？"), () => { BreakUp(); }, null, null);
                    return;
                }
            }
            BreakUp();
        }

        void BreakUp()
        {
            UIMessageMgr.ShowMsgWait(true, "");

            // Shows a wait overlay until either callback clears it; both callbacks also close the
            // window.
            AppInterface.ClientHandle.SendMsg_Couple_CoupleSeparateRequest(
                CSingleton<ClientCouple>.Singleton.CoupleId,
                s =>
                {
                    UIMessageMgr.ShowMsgWait(false, "");
                    CloseWindow();
                    UIMessageMgr.ShowMessageTips(Localization.Get("分手成功！"));
                    
                    // Couple state is cleared before the handler runs, so OnBreakUp already sees
                    // the couple data emptied.
                    CSingleton<ClientCouple>.Singleton.ClearCouple();

                    Common.Messenger.Messenger<bool>.Broadcast(Common.Messenger.MessengerEventDef.Baby_IsCanCarryInRoom, false);

                    if (m_handler != null)
                    {
                        m_handler.OnBreakUp();
                    }
                },
                f =>
                { 
                    UIMessageMgr.ShowMsgWait(false, "");
                    CloseWindow();
                    UIMessageMgr.ShowMessageTips(
                        Localization.Get(f.m_strError));
                });
        }
    }
}
