/*
 * Binds a settings panel to client-side settings singletons. Awake copies the stored graphics
 * quality, chat channel states and option flags into each toggle's startsActive, and Start then
 * wires the change and click handlers that write later edits back to those singletons. In Start,
 * three volume sliders are filled from AudioManager before their onChange handlers are set; each
 * handler saves the volume and refreshes a percentage label, and the add and reduce buttons nudge
 * a slider by 0.01 and reuse that path. The partner-visibility option keeps its value in
 * ClientSetting, checks a server-side cooldown, asks for confirmation and sends a request whose
 * callback re-reads the couple data.
 */
using System;
using UnityEngine;
using Common;
using UnityGMClient;
using Modules.UI;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Implements the download window's handler interface; OnClickUpdateBundle passes this instance
    /// to the window, which can then report back through OnFinished and OnCancel.
    /// </summary>
    public class UISettingCtrl_Base : MonoBehaviour, UI_DownloadBundleWnd.IHandler
    {
        /// <summary>
        /// Volume slider for the BGM channel; its 0–1 value is passed straight to AudioManager, and
        /// m_Label_1 shows it multiplied by 100.
        /// </summary>
        [SerializeField]
        UISlider m_BGMSlider;

        [SerializeField]
        UISlider m_SoundUISlider;

        [SerializeField]
        UISlider m_SoundEffectSlider;

        [SerializeField]
        UIToggle toggleA1;

        [SerializeField]
        UIToggle toggleA2;

        [SerializeField]
        UIToggle toggleA3;

        [SerializeField]
        UIToggle toggleA4;
        /// <summary>
        /// Step buttons are paired with the sliders by number: 1 is BGM, 2 is UI sound and 3 is
        /// sound effects.
        /// </summary>
        [SerializeField]
        GameObject m_Button_Add_1;
        [SerializeField]
        GameObject m_Button_Add_2;
        [SerializeField]
        GameObject m_Button_Add_3;
        [SerializeField]
        GameObject m_Button_Reduce_1;
        [SerializeField]
        GameObject m_Button_Reduce_2;
        [SerializeField]
        GameObject m_Button_Reduce_3;
        /// <summary>
        /// Percentage labels follow the same numbering as the step buttons and are only rewritten
        /// by the Save methods.
        /// </summary>
        [SerializeField]
        UILabel m_Label_1;
        [SerializeField]
        UILabel m_Label_2;
        [SerializeField]
        UILabel m_Label_3;

        /// <summary>
        /// Graphics quality toggles: toggleN stands for quality level N, and Awake makes only the
        /// one matching the stored level start active.
        /// </summary>
        public UIToggle toggle0;
        public UIToggle toggle1;
        public UIToggle toggle2;
        public UIToggle toggle3;
        [SerializeField]
        UIToggle toggleO1;
        [SerializeField]
        UIToggle toggleO2;
        [SerializeField]
        UIToggle toggleO3;
        /// <summary>
        /// This option is a UICheckBox rather than a UIToggle, so Start assigns its single onChange
        /// delegate directly instead of going through EventDelegate.
        /// </summary>
        [SerializeField]
        UICheckBox toggleO4;
        /// <summary>
        /// Partner-visibility option; it is driven by a click listener, not by onChange, and is
        /// hidden when its function switch is closed.
        /// </summary>
        [SerializeField]
        UIToggle toggleO5;
        [SerializeField]
        UIToggle toggleO6;
        [SerializeField]
        GameObject m_btnUpdateBundle;
        [SerializeField]
        GameObject m_btnTips4UpdateBundle;
        [SerializeField]
        GameObject m_BtnQuitGame;
        [SerializeField]
        GameObject m_BtnService;
        [SerializeField]
        GameObject m_BtnPravicy;

        /// <summary>
        /// Time.time of the last accepted hide-VIP request. It starts at 0, so a click within the
        /// first 5 seconds of play is also refused.
        /// </summary>
        private float clickTime;

        /// <summary>
        /// Runs before Start, so every startsActive value is set here before any change handler is
        /// added to the toggles.
        /// </summary>
        public void Awake()
        {
            int quality = ClientData.ClientQuality.instance.GetQuality();

            // A stored quality outside 0–3 matches no case, and all four toggles keep their
            // serialized startsActive values.
            switch (quality)
            {
                case 0:
                    toggle0.startsActive = true;
                    toggle1.startsActive = false;
                    toggle2.startsActive = false;
                    toggle3.startsActive = false;
                    break;
                case 1:
                    toggle0.startsActive = false;
                    toggle1.startsActive = true;
                    toggle2.startsActive = false;
                    toggle3.startsActive = false;
                    break;
                case 2:
                    toggle0.startsActive = false;
                    toggle1.startsActive = false;
                    toggle2.startsActive = true;
                    toggle3.startsActive = false;
                    break;
                case 3:
                    toggle0.startsActive = false;
                    toggle1.startsActive = false;
                    toggle2.startsActive = false;
                    toggle3.startsActive = true;
                    break;
            }

             // The chat getters return bools, while the setters used in the toggle handlers take 1
             // or 0.
             bool currState =  CSingleton<ClientData.ClientChat>.Singleton.GetCurrChannelState();
             bool danceState = CSingleton<ClientData.ClientChat>.Singleton.GetDanceGroupChannelState();
            bool hornState = CSingleton<ClientData.ClientChat>.Singleton.GetHornChannelState();
            bool perState = CSingleton<ClientData.ClientChat>.Singleton.GetPerChannelState();

            toggleA1.startsActive = currState;
            toggleA2.startsActive = danceState;
            toggleA3.startsActive = hornState;
            toggleA4.startsActive = perState;

            bool boInvitation = CSingleton<ClientData.ClientSetting>.Singleton.GetAcceptInvitation();

            toggleO1.startsActive = boInvitation;

            bool readyState = CSingleton<ClientData.ClientSetting>.Singleton.GetAutoPrepare();

            toggleO2.startsActive = readyState;

            bool chatShow = CSingleton<ClientData.ClientSetting>.Singleton.GetTopUIOnoff();

            toggleO3.startsActive = chatShow;
            toggleO4.startsActive = CSingleton<ClientData.ClientVIP>.Singleton.IsHideVIP;

            toggleO5.startsActive = CSingleton<ClientData.ClientSetting>.Singleton.GetLoveLetter();

            // Besides setting the toggle, this call rewrites the stored lover-info flag in
            // ClientSetting.
            InitLoverInformation();
        }

        void Start()
        {
            EventDelegate.Add(toggle0.onChange, OnToggle0Change);
            EventDelegate.Add(toggle1.onChange, OnToggle1Change);
            EventDelegate.Add(toggle2.onChange, OnToggle2Change);
            EventDelegate.Add(toggle3.onChange, OnToggle3Change);
            EventDelegate.Add(toggleA1.onChange, OnToggleA1Change);
            EventDelegate.Add(toggleA2.onChange, OnToggleA2Change);
            EventDelegate.Add(toggleA3.onChange, OnToggleA3Change);
            EventDelegate.Add(toggleA4.onChange, OnToggleA4Change);
            EventDelegate.Add(toggleO1.onChange, OnToggle01Change);
            EventDelegate.Add(toggleO2.onChange, OnToggleO2Change);
            EventDelegate.Add(toggleO3.onChange, OnToggleO3Change);
            // Plain assignment replaces any delegate already on the checkbox; the handler receives
            // the checkbox itself, so it can flip the value back.
            toggleO4.onChange = OnToggleO4Change;
            EventDelegate.Add(toggleO5.onChange, OnToggleO5Change);
            // A click listener is used so that OnClickToggle06 can reset the shown value from
            // storage before it decides whether a change is allowed.
            UIEventListener.Get(toggleO6.gameObject).onClick = OnClickToggle06;

            UIEventListener.Get(m_Button_Add_1).onClick = OnClickButtonAdd1;
            UIEventListener.Get(m_Button_Reduce_1).onClick = OnClickButtonReduce1;
            UIEventListener.Get(m_Button_Add_2).onClick = OnClickButtonAdd2;
            UIEventListener.Get(m_Button_Reduce_2).onClick = OnClickButtonReduce2;
            UIEventListener.Get(m_Button_Add_3).onClick = OnClickButtonAdd3;
            UIEventListener.Get(m_Button_Reduce_3).onClick = OnClickButtonReduce3;
            UIEventListener.Get(m_BtnQuitGame).onClick = OnClickQuitGame;
            UIEventListener.Get(m_btnUpdateBundle).onClick = OnClickUpdateBundle;
            UIEventListener.Get(m_btnTips4UpdateBundle).onClick = OnClickTipsUpdateBundle;
            UIEventListener.Get(m_BtnService).onClick = OnClickService;
            UIEventListener.Get(m_BtnPravicy).onClick = OnClickPravicy;

            // The sliders are filled before their onChange handlers are set, so these assignments
            // cannot call the Save methods, and the labels keep their authored text until the
            // first change.
            m_BGMSlider.value = AudioManager.GetAudioVolume(eAudioChannel.BGM);
            m_SoundUISlider.value = AudioManager.GetAudioVolume(eAudioChannel.Sound_UI);
            m_SoundEffectSlider.value = AudioManager.GetAudioVolume(eAudioChannel.Sound_Effect);

            // Set, unlike Add, replaces any delegates already in the slider's onChange list.
            EventDelegate.Set(m_BGMSlider.onChange, SaveBGMValue);
            EventDelegate.Set(m_SoundUISlider.onChange, SaveSoundUIValue);
            EventDelegate.Set(m_SoundEffectSlider.onChange, SaveSoundEffectValue);
        }

        /// <summary>
        /// Passes "0" to the SDK manager each time the panel is enabled; OnDisable passes "1".
        /// </summary>
        private void OnEnable()
        {
            DraritoSDKManager.Singleton.ShowTipWndForChangePassWorld("0");
        }

        private void OnDisable()
        {
            DraritoSDKManager.Singleton.ShowTipWndForChangePassWorld("1");
        }

        /// <summary>
        /// A step of 0.01 is one point on the label, e.g. 0.50 becomes 0.51 and the label reads 51;
        /// saving happens through the slider's onChange handler, not here.
        /// </summary>
        void OnClickButtonAdd1(GameObject _go)
        {
            m_BGMSlider.value += 0.01F;
        }

        void OnClickButtonReduce1(GameObject _go)
        {
            m_BGMSlider.value -= 0.01F;
        }
        void OnClickButtonAdd2(GameObject _go)
        {
            m_SoundUISlider.value += 0.01F;
        }

        void OnClickButtonReduce2(GameObject _go)
        {
            m_SoundUISlider.value -= 0.01F;
        }
        void OnClickButtonAdd3(GameObject _go)
        {
            m_SoundEffectSlider.value += 0.01F;
        }

        void OnClickButtonReduce3(GameObject _go)
        {
            m_SoundEffectSlider.value -= 0.01F;
        }

        /// <summary>
        /// Writes the slider value to the BGM channel and shows it multiplied by 100; the label is
        /// the plain float string, with no rounding.
        /// </summary>
        public void SaveBGMValue()
        {
            AudioManager.SetAudioVol(eAudioChannel.BGM, m_BGMSlider.value);
            m_Label_1.text = (m_BGMSlider.value*100).ToString();
        }

        public void SaveSoundUIValue()
        {
            AudioManager.SetAudioVol(eAudioChannel.Sound_UI, m_SoundUISlider.value);
            m_Label_2.text = (m_SoundUISlider.value * 100).ToString();
        }

        public void SaveSoundEffectValue()
        {
            AudioManager.SetAudioVol(eAudioChannel.Sound_Effect, m_SoundEffectSlider.value);
            m_Label_3.text = (m_SoundEffectSlider.value * 100).ToString();
        }

        /// <summary>
        /// Only a toggle switching on writes a level, so when the active toggle changes, the one
        /// switching off makes no SetQuality call.
        /// </summary>
        private void OnToggle0Change()
        {
            if (toggle0.value)
            {
                ClientData.ClientQuality.instance.SetQuality(0);
            }
        }

        private void OnToggle1Change()
        {
            if (toggle1.value)
            {
                ClientData.ClientQuality.instance.SetQuality(1);
            }
        }

        private void OnToggle2Change()
        {
            if (toggle2.value)
            {
                ClientData.ClientQuality.instance.SetQuality(2);
            }
        }

        private void OnToggle3Change()
        {
            if (toggle3.value)
            {
                ClientData.ClientQuality.instance.SetQuality(3);
            }
        }
       
        /// <summary>
        /// Turns the toggle's bool into the 1 or 0 the chat channel setter takes; both states are
        /// written.
        /// </summary>
        private void OnToggleA1Change()
        {
            if (toggleA1.value)
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetCurrChannelState(1);
            }
            else
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetCurrChannelState(0);
            }
        }

        private void OnToggleA2Change()
        {
            if (toggleA2.value)
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetDanceGroupChannelState(1);
            }
            else
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetDanceGroupChannelState(0);
            }
        }

        private void OnToggleA3Change()
        {
            if (toggleA3.value)
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetHornChannelState(1);
            }
            else
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetHornChannelState(0);
            }
        }

        private void OnToggleA4Change()
        {
            if (toggleA4.value)
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetPerChannelState(1);
            }
            else
            {
                CSingleton<ClientData.ClientChat>.Singleton.SetPerChannelState(0);
            }
        }

        /// <summary>
        /// The option handlers pass the toggle value straight through, for on and off alike.
        /// </summary>
        private void OnToggle01Change()
        {
            CSingleton<ClientData.ClientSetting>.Singleton.SetAcceptInvitation(toggleO1.value);
        }

        private void OnToggleO2Change()
        {
            CSingleton<ClientData.ClientSetting>.Singleton.SetAutoPrepare(toggleO2.value);
        }

        private void OnToggleO3Change()
        {
            CSingleton<ClientData.ClientSetting>.Singleton.SetTopUIOnoff(toggleO3.value);
        }
        /// <summary>
        /// Allows one hide-VIP request per 5 seconds of Time.time: clicks at 10.0 and 13.0 are 3
        /// apart, so the second is refused. A refused click flips the checkbox back to its old
        /// value and leaves clickTime unchanged, so the 5 seconds still count from the last
        /// accepted click.
        /// </summary>
        private void OnToggleO4Change(UICheckBox checkBox)
        {
            if(Time.time - clickTime < 5)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的操作太频繁了，请稍后再试！"));
                checkBox.Set(!checkBox.value, false);
                return;
            }
            clickTime = Time.time;
            // Only the request is sent here; this handler does not change IsHideVIP, which Awake
            // reads.
            CSingleton<ClientData.ClientVIP>.Singleton.SendMsgSetHideVIP(toggleO4.value);
        }
        private void OnToggleO5Change()
        {
            CSingleton<ClientData.ClientSetting>.Singleton.SetLoveLetter(toggleO5.value);
        }

        /// <summary>
        /// Hides the option and returns when the couple-hide function switch is closed. With no
        /// partner, the stored flag is forced to true; otherwise it is set to the inverse of
        /// GetCoupleHide for the player's RoleID, and the toggle starts from that flag.
        /// </summary>
        private void InitLoverInformation()
        {
            if(!CSingleton<ClientData.ClientPlayer>.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunction_CoupleHide))
            {
                toggleO6.gameObject.SetActive(false);
                return;
            }
            else
            {
                toggleO6.gameObject.SetActive(true);
            }
            if (CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo == null)
            {
                CSingleton<ClientData.ClientSetting>.Singleton.SetLoverInfo(true);
                toggleO6.startsActive = CSingleton<ClientData.ClientSetting>.Singleton.GetLoverInfo();
                return;
            }

            CSingleton<ClientData.ClientSetting>.Singleton.SetLoverInfo
                (!CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo.GetCoupleHide
                (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID));
            toggleO6.startsActive = CSingleton<ClientData.ClientSetting>.Singleton.GetLoverInfo();
        }

        /// <summary>
        /// Resets the shown value to the stored flag first, so the click never changes the setting
        /// by itself; a real change goes through the confirm box and the server round trip.
        /// </summary>
        private void OnClickToggle06(GameObject go)
        {
            toggleO6.value = CSingleton<ClientData.ClientSetting>.Singleton.GetLoverInfo();
            if(CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo == null)
            {
                string message = Localization.Get("拥有伴侣后才可修改可见状态。");
                UIMessageMgr.ShowMessageBox(MsgBoxType.OK, message);
                return;
            }
            ChangeLoverInformation();
        }

        /// <summary>
        /// Compares SavedServerTime with the cooldown end as ints. With cd 1000 and current 1200
        /// the difference is -200, so the change is offered; with cd 1300 there are 100 left, and
        /// the days, hours and minutes between the two converted times are shown instead.
        /// </summary>
        private void ChangeLoverInformation()
        {
            int current = CSingleton<ClientData.ClientPlayer>.Singleton.SavedServerTime;
            int cd = (int)CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo.GetCoupleHideCD(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID);

            if (cd - current <= 0)
            {
                // Both branches send the same request on confirm; only the warning text depends on
                // the current hide state.
                if (CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo.GetCoupleHide(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID))
                {
                    var message = Localization.Get("开启后，七日内不可修改该设置，是否继续？");
                    UIMessageMgr.ShowMessageBox(MsgBoxType.OKAndCancel, message, SendLoverInformationSet);
                }
                else
                {
                    var message = Localization.Get("关闭后，七日内不可修改该设置，是否继续？");
                    UIMessageMgr.ShowMessageBox(MsgBoxType.OKAndCancel, message, SendLoverInformationSet);
                }
            }
            else
            {
                TimeSpan dx = Common.CommonFunc.GetTimeDuration(Common.CommonFunc.ConvertIntDateTime(current),
                    Common.CommonFunc.ConvertIntDateTime(cd));
                string message = string.Format(Localization.Get("距离下次可修改状态还剩{0}天{1}时{2}分"), dx.Days, dx.Hours, dx.Minutes);
                UIMessageMgr.ShowMessageBox(MsgBoxType.OK, message);
            }
            

        }

        /// <summary>
        /// Shows a wait indicator that only the callback clears, and sends the stored flag as it
        /// stands.
        /// </summary>
        private void SendLoverInformationSet()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            AppInterface.ClientHandle.SendCoupleHide(CSingleton<ClientData.ClientSetting>.Singleton.GetLoverInfo(), SendLoverInformationsetCallBack);
        }
        /// <summary>
        /// Rebuilds the stored flag from the partner hide state for this role, mirrors it onto the
        /// toggle, then closes the wait indicator that SendLoverInformationSet opened.
        /// </summary>
        private void SendLoverInformationsetCallBack(UnityGMClient.GameMsg_S2C_CoupleHideRes res)
        {
            CSingleton<ClientData.ClientSetting>.Singleton.SetLoverInfo
                (!CSingleton<ClientData.ClientCouple>.Singleton.CoupleInfo.GetCoupleHide
                (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID));
            toggleO6.value = CSingleton<ClientData.ClientSetting>.Singleton.GetLoverInfo();
            UIMessageMgr.ShowMsgWait(false, "");
        }

        private void OnClickUpdateBundle(GameObject go)
        {
            // Passes itself as the window's handler, so the window's result comes back through
            // OnFinished or OnCancel.
            UI_DownloadBundleWnd.Show(this,true);
        }

        void OnClickService(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_service, null);
        }

        void OnClickPravicy(GameObject go)
        {
            // Opens the policy page in the system browser through Application.OpenURL.
            Application.OpenURL("http://www.dancegame.example/en/policy.html");
        }
        void OnClickTipsUpdateBundle(GameObject go)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("下载整体资源，可跳过游戏加载时间！能使游戏操作更加顺畅哟！"));
        }

        /// <summary>
        /// On confirm, runs the game's go-back logic when GameConfig.OpenDraritoSDK is off, or logs
        /// out through the SDK manager when it is on; cancelling does nothing.
        /// </summary>
        public void OnClickQuitGame(GameObject go)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("是否返回到登录页面"), () =>
            {
                if (!GameConfig.OpenDraritoSDK)
                {
                    CSingleton<ReStartGame>.Singleton.GoBackLogic();
                }
                else
                {
                    DraritoSDKManager.Singleton.Logout();
                }
            }, null);
        }

        /// <summary>
        /// Called back by the download window when it finishes; shows an OK-only message with no
        /// follow-up action.
        /// </summary>
        public void OnFinished()
        {
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("资源已更新到最新！"), null);
        }

        public void OnCancel()
        {
        }
    }
}
