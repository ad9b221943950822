/*
 * Drives one scene card in a horizontally scrolling world-travel list. Reset binds a scene-pay
 * config, loads a normal and a dark icon, sets up the event time tip, and configures free, charged
 * or hidden ticket panels. For charged scenes it starts a once-per-second RestUI timer, which
 * recomputes the remaining entry and invite time and plays the show or hide animation. Each frame,
 * Update turns the card's horizontal offset from the scroll view into a weight, and SetState uses
 * it to scale the icon and switch panels, buttons and the collider. Clicking the icon enters the
 * scene's room, directly for pay types 0 and 1, or after a server check for charged scenes.
 */
using System;
using UnityEngine;
using UnityGMClient.Network.Utility;

using Client_City;
using ClientData;
using Common;
using Dance;
using Room;
using UIAnimation.Actions;

namespace Modules.UI
{
    public class UI_Cell_WorldEntry : UI_BaseWidget
    {
        [SerializeField] public UITexture Icon;
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objDeveloping;
        [SerializeField] Transform m_freePanel;
        [SerializeField] Transform m_ChargePanel;
        [SerializeField] GameObject BtnBuyTicket;
        [SerializeField] GameObject BtnHelp;

        [SerializeField] private ActionRunner Show_anim;
        [SerializeField] private ActionRunner Hide_anim;
        [SerializeField] private UILabel m_Tip;
        [HideInInspector] public Item_t_scene_pay m_config;
        private ClientPaySceneData m_data;

        /// <summary>
        /// Both flags start true, so a click before the first RestUI tick still goes to the server
        /// check.
        /// </summary>
        bool enterNotTimeOut = true;
        bool inviteNotTimeout = true;

        private UIScrollView m_scroll;
        private UIGrid m_grid;

        [HideInInspector] public ImageAssetItem iconAsset;
        [HideInInspector] public ImageAssetItem iconAssetDark;

        private Texture2D texture;
        private Texture2D textureDark;

        RoomBase roomBase;
        private BaseDance danceLogic;
        private bool isShow = false;
        eRoomModel roomType = eRoomModel.Japan;

        /// <summary>
        /// A card counts as centered when its weight is above this value. With the 0.0015 factor in
        /// Update, that means a horizontal offset below 210 units, since 1 - 210 * 0.0015 = 0.685.
        /// </summary>
        public static float CenterWeight = 0.685f;

        void Start()
        {
            UIEventListener.Get(Icon.gameObject).onClick = OnClickSelf;
            UIEventListener.Get(BtnBuyTicket).onClick = BuyTicketHandler;
            roomBase = AppInterface.RoomModule.GetRoom();
            danceLogic = AppInterface.DanceModule.DanceLogic;
        }

        private bool canRefresh = true;

        private void OnClickSelf(GameObject go)
        {
            if (m_config.Developing)
            {
                return;
            }
            
            // Scene types other than Japan and Hawaii map to eRoomModel.Waite.
            eRoomModel room = GetRoomBySceneID(m_config.f_SceneID);
            RoomParam param = new RoomParam();
            param.m_StageID = m_config.f_SceneID;            
            // Room and dance state are read again at click time rather than taken from Start.
            // Entry is refused while either one exists.
            roomBase = AppInterface.RoomModule.GetRoom();
            danceLogic = AppInterface.DanceModule.DanceLogic;
            if (roomBase != null || danceLogic != null)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请先回到主页面！"));
                return;
            }

            // Pay types 0 and 1 enter at once, recording the scene as the current one first.
            if (m_config.f_PayType == 0 ||
                m_config.f_PayType == 1)
            {
                Config_t_scene_pay.Singleton.CurSceneID = m_config.f_SceneID;
                AppInterface.RoomModule.EnterRoom(room, param);
                return;
            }
            // These flags come from the last RestUI tick. If at least one ticket is unexpired, the
            // server check runs, and the room is entered only in its callback.
            if (enterNotTimeOut||inviteNotTimeout)
            {
                CSingleton<ClientWorld>.Singleton.SendMsg_CheckPayScene(m_config.SceneID, () =>
                {
                    Debug.Log("正在检查付费场景并进入");
                    Config_t_scene_pay.Singleton.CurSceneID = m_config.f_SceneID;
                    AppInterface.RoomModule.EnterRoom(room, param);
                });
               
                return;
            }
            // When both tickets have expired, only an OK message box is shown.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先购买或激活入场券"));
        }

        public void Reset(Item_t_scene_pay config, UIScrollView scroll, UIGrid grid)
        {
            m_config = config;
            m_scroll = scroll;
            m_grid = grid;
            m_objDeveloping.SetActive(config.Developing);
            SetTipMsg();
            // A scene config must exist for f_SceneID. Its icon name also names the dark variant,
            // which is the same name with "_dark" appended.
            string name = Config_t_scene.Singleton.GetConfig(config.f_SceneID).f_Icon;

            iconAsset = new ImageAssetItem("ScenePay/", name);
            iconAssetDark = new ImageAssetItem("ScenePay/", name + "_dark");

            iconAsset.Load(() =>
            {
                texture = iconAsset.TexObject;
            });
            iconAssetDark.Load(() =>
            {
                textureDark = iconAssetDark.TexObject;
            });

            // Update reassigns the icon every frame from texture or textureDark through SetState,
            // so the loaded icons appear once their callbacks have run.
            Icon.mainTexture = texture;
            m_labelName.text = config.f_SceneName;
            if (!config.Developing)
            {
                if (Config_t_scene.Singleton.GetConfig(config.f_SceneID).f_SceneType == (uint) SceneType_Def.Hawaii)
                {
                    // Hawaii scenes point the help button at the Hawaii help topic. Other scenes
                    // keep the help type already set on the component.
                    BtnHelp.GetComponent<UI_FunctionHelpListening>().HelpType =
                        UI_FunctionHelp.eFunctionHelpType.FunHawaiTips;
                }
                if (config.f_PayType == 0 || config.f_PayType == 1)
                {
                    m_freePanel.gameObject.SetActive(true);
                    m_ChargePanel.gameObject.SetActive(false);
                    BtnBuyTicket.SetActive(false);
                    m_freePanel.GetComponent<UILabel>().text = Localization.Get("入场时效:永久免费");
                    return;
                }
                else if (config.f_PayType == 2)
                {
                    m_freePanel.gameObject.SetActive(false);
                    m_ChargePanel.gameObject.SetActive(true);
                    BtnBuyTicket.SetActive(true);
                    // Charged scenes need a runtime entry in PaySceneDic. The IsInvoking guard
                    // means repeated Resets start the one-second RestUI timer only once.
                    if (CSingleton<ClientWorld>.Singleton.PaySceneDic.ContainsKey(config.f_SceneID))
                    {
                        var d = CSingleton<ClientWorld>.Singleton.PaySceneDic[config.f_SceneID];
                        m_data = d;
                        if (d != null)
                        {
                            if (IsInvoking("RestUI") == false) InvokeRepeating("RestUI", 0, 1);
                        }
                    }
                    else
                    {
                        Debug.LogError("Can find config of scene: " + config.f_SceneID + " " + config.f_SceneName);
                    }
                }
                else
                {
                    // Pay types other than 0, 1 and 2 hide all ticket panels and the buy button
                    // here.
                    m_freePanel.gameObject.SetActive(false);
                    m_ChargePanel.gameObject.SetActive(false);
                    BtnBuyTicket.SetActive(false);
                }
            }
            else
            {
                m_freePanel.gameObject.SetActive(false);
                m_ChargePanel.gameObject.SetActive(false);
                BtnBuyTicket.SetActive(false);
            }
        }

        void SetState(float weight)
        {
            // Examples of the weight: at 1 (dead center) the scale is 1, and at 0.8 it is 0.9.
            // Mathf.Lerp clamps its input, so any weight at or below 0 gives the minimum scale of
            // 0.5.
            bool state = weight > CenterWeight;

            float scale = Mathf.Lerp(0.5f, 1f, weight);

            Icon.mainTexture = state ? texture : textureDark;
            // Off-center cards lose their collider and their ticket and help buttons, so only the
            // centered card can be interacted with.
            GetComponent<BoxCollider>().enabled = state;
            m_ChargePanel.gameObject.SetActive(state && m_config.f_PayType == 2);
            m_freePanel.gameObject.SetActive(state && m_config.f_PayType != 2);
            BtnBuyTicket.SetActive(state && m_config.f_PayType == 2 && !m_config.Developing);
            BtnHelp.SetActive(state && m_config.f_PayType == 2 && !m_config.Developing);
            Icon.transform.localScale = Vector3.one * scale;
        }

        void Update()
        {
            // m_scroll stays null until Reset, so before that the card is never rescaled.
            if (!m_scroll) return;
            // Only the absolute x of the summed scroll and card positions is used. For example, x
            // = -100 gives a weight of 1 - 0.15 = 0.85, which is centered.
            Vector3 viewPos = m_scroll.transform.localPosition + transform.localPosition;
            viewPos.x = Mathf.Abs(viewPos.x);

            float weight = 1 - viewPos.x * 0.0015f;
            SetState(weight);
        }



        private void BuyTicketHandler(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_buyticket, UIFlag.ui_travel_world);
            // The card's GameObject name must be a decimal scene ID, otherwise uint.Parse throws.
            uint sceneID = uint.Parse(gameObject.name);
            UIManager.GetUIWnd(UIFlag.ui_buyticket).GetComponent<UI_BuyTicket>().InitTickets(sceneID);
        }

        private eRoomModel GetRoomBySceneID(uint sceneID)
        {
            Item_t_scene cfgScene = Config_t_scene.Singleton.GetConfig(sceneID);
            if (cfgScene != null)
            {
                switch (cfgScene.f_SceneType)
                {
                    case (uint) SceneType_Def.Japan:
                        return eRoomModel.Japan;
                    case (uint) SceneType_Def.Hawaii:
                        return eRoomModel.Hawaii;
                }
            }
            return eRoomModel.Waite;
        }

        /// <summary>
        /// Called by name through InvokeRepeating, so renaming it stops the timer. It needs m_data,
        /// which Reset sets before starting the timer.
        /// </summary>
        public void RestUI()
        {
            enterNotTimeOut = true;
            inviteNotTimeout = true;
            string enterTipString = "";
            string inviteTipString = "";
            enterNotTimeOut = TicketNotTimeOut(m_data.enterTime, out enterTipString);
            inviteNotTimeout = TicketNotTimeOut(m_data.invitedTime, out inviteTipString);
            string tipString = Localization.Get("入场时限：{0}\n受邀入场：{1}");
            tipString = string.Format(tipString, enterTipString, inviteTipString);
            m_ChargePanel.GetComponent<UILabel>().text = tipString;
            // isShow makes each animation run only when visibility actually changes, not on every
            // tick.
            if (enterNotTimeOut||inviteNotTimeout)
            {
                if (isShow == false)
                {
                    Hide_anim.Stop();
                    Show_anim.Run();
                    isShow = true;
                }
            }
            else
            {
                if (isShow)
                {
                    Show_anim.Stop();
                    Hide_anim.Run();
                    isShow = false;
                }
            }
        }

        /// <summary>
        /// The remaining time is the ticket time minus the player's saved server time, both in
        /// seconds. Only the largest non-zero unit is shown: 90000 seconds is 1 day 1 hour and is
        /// shown as days, while 3700 seconds is shown as 1 hour. Convert.ToInt32 throws if the
        /// ticket time exceeds int.MaxValue.
        /// </summary>
        private bool TicketNotTimeOut(UInt32 time, out string enterLeftString)
        {
            int lastTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            int showLeftTime = Convert.ToInt32(time) - lastTime;
            if (showLeftTime > 0)
            {
                TimeSpan leftTimeSpan = TimeSpan.FromSeconds(showLeftTime);
                var leftDay = leftTimeSpan.Days;
                var leftHours = leftTimeSpan.Hours;
                var leftMin = leftTimeSpan.Minutes;
                var leftSec = leftTimeSpan.Seconds;
                if (leftDay > 0)
                {
                    enterLeftString = Localization.Get("剩余{0}天");
                    enterLeftString = string.Format(enterLeftString, leftDay);
                }
                else if (leftHours > 0)
                {
                    enterLeftString = Localization.Get("剩余{0}小时");
                    enterLeftString = string.Format(enterLeftString, leftHours);
                }
                else if (leftMin > 0)
                {
                    enterLeftString = Localization.Get("剩余{0}分钟");
                    enterLeftString = string.Format(enterLeftString, leftMin);
                }
                else if (leftSec > 0)
                {
                    enterLeftString = Localization.Get("剩余{0}秒");
                    enterLeftString = string.Format(enterLeftString, leftSec);
                }
                else
                {
                    enterLeftString = Localization.Get("剩余0秒");
                    return false;
                }
                return true;
            }
            // Zero or negative remaining time counts as expired and shows the zero-seconds text.
            enterLeftString = Localization.Get("剩余0秒");
            return false;
        }

        /// <summary>
        /// Japan uses refresh entry 0 and Hawaii uses entry 1. The tip shows only while the server
        /// time of day is within the half-open range from start to end. For other scene types all
        /// three times stay zero, so now &lt; timeEnd is false and the tip is hidden.
        /// </summary>
        private void SetTipMsg()
        {
            string message = "";
            TimeSpan timeStart = new System.TimeSpan();
            TimeSpan timeEnd = new System.TimeSpan();
            TimeSpan now = new System.TimeSpan();
            Item_t_scene cfgScene = Config_t_scene.Singleton.GetConfig(m_config.f_SceneID);
            if (cfgScene != null) {
                switch (cfgScene.f_SceneType)
                {
                        case (uint)SceneType_Def.Japan:
                        timeStart = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[0].f_RefreshStartTime);
                        timeEnd = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[0].f_RefreshEndTime);
                        now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime.TimeOfDay;
                        message = Localization.Get("烟火大会进行中\n{0} ~ {1}");
                        break;
                        case (uint)SceneType_Def.Hawaii:
                        timeStart = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[1].f_RefreshStartTime);
                        timeEnd = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[1].f_RefreshEndTime);
                        now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime.TimeOfDay;
                        message = Localization.Get("海底寻宝进行中\n{0} ~ {1}");
                        break;
                }

                m_Tip.gameObject.SetActive(now >= timeStart && now < timeEnd);
                // The TimeSpan values are formatted with their default format, for example
                // 20:00:00.
                m_Tip.text = String.Format(message, timeStart, timeEnd);
            }
           }
    }
}
