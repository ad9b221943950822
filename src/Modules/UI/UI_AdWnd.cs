/*
 * Drives one ad button for the ad type set in the inspector. Start asks the server for that type's
 * data, and the reply decides whether the button shows, how many claims are left and how long a
 * cooldown runs. Update counts the cooldown down once per second and re-enables the button at
 * zero. A click plays a video ad, or opens UI_AdPrayWnd when the ad has a description, and a
 * successful view sends the reward request. ADRewardRes then refreshes the counts and opens any
 * follow-up window.
 */
using System;
using UnityEngine;
using UnityGMClient;
using Common.Config;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_AdWnd : MonoBehaviour
    {
        [SerializeField]
        private bool m_ShowLeftTime = true;
        [SerializeField]
        private bool m_ShowCheck = true;
        /// <summary>
        /// Set from outside; only the Star ad reads it, as its clickable state in Start and again
        /// once its countdown ends in Update.
        /// </summary>
        [HideInInspector]
        public bool m_CanClickEx = true;
        [SerializeField]
        private EADType m_Type;
        [SerializeField]
        private UISprite m_Btn;
        [SerializeField]
        private UISprite m_SpriteAd;
        [SerializeField]
        private bool m_ShowRewardColor;
        [SerializeField]
        private UILabel m_LblLeftTime;
        [SerializeField]
        private UILabel m_LblReward;
        [SerializeField]
        private UICheckBox m_Check;
        [SerializeField]
        private UILabel m_LblVipLeftTime;
        /// <summary>
        /// Start indexes this by type: Egg needs one entry, HatchSprite and Pray need two, and
        /// Wishing needs three.
        /// </summary>
        [SerializeField]
        private Transform[] m_TransPos;

        /// <summary>
        /// Seconds accumulated since the last countdown tick; it keeps growing while no countdown
        /// runs, so a new countdown drops its first second on the next frame.
        /// </summary>
        private float m_Interval;

        private uint m_LeftTime;
        /// <summary>
        /// Absolute gap in seconds between the saved server time and the config's m_nNextTime; it
        /// becomes the countdown once no claims are left.
        /// </summary>
        private int m_NextTime;
        private int m_LeftNum;
        private uint m_Hours;
        private uint m_Minutes;
        private uint m_Seconds;

        /// <summary>
        /// Item id from the last mall gift message; copied into m_Option when an Egg ad is clicked.
        /// </summary>
        private uint m_EggId;
        private bool m_CanClick = true;
        /// <summary>
        /// Becomes true when the server returns data for this type or when the level check passes;
        /// OnEnable does nothing until then.
        /// </summary>
        private bool m_IsOpen;
        private int m_ServermTime;
        public static uint m_Option; // 附加參數

        private Action<uint> m_Action;
        /// <summary>
        /// Called when the type-data reply arrives, with whether the ad is open.
        /// </summary>
        private Action<bool> m_ActionOpen;

        private void Awake()
        {
            Messenger<GameMsg_S2C_GetActivityADRewardRes>.AddListener(MessengerName.Str_GetActivityADRewardRes, ADRewardRes);
            Messenger<uint>.AddListener(MessengerName.Str_OnMallGiftClickItem, OnMallGiftClickItem);
            Messenger<uint>.AddListener(MessengerName.Str_OnMallGiftItemId, OnMallGiftClickItem);
            Messenger.AddListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger.AddListener(MessengerName.OnRefreshVIPInfo, UpdateVIPInfo);

            // Hidden until the reply in Start or a level check shows them.
            m_Btn.gameObject.SetActive(false);
            m_LblLeftTime.gameObject.SetActive(false);

            UpdateVIPInfo();
        }

        private void OnDestroy()
        {
            Messenger<GameMsg_S2C_GetActivityADRewardRes>.RemoveListener(MessengerName.Str_GetActivityADRewardRes, ADRewardRes);
            Messenger<uint>.RemoveListener(MessengerName.Str_OnMallGiftClickItem, OnMallGiftClickItem);
            Messenger<uint>.RemoveListener(MessengerName.Str_OnMallGiftItemId, OnMallGiftClickItem);
            Messenger.RemoveListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger.RemoveListener(MessengerName.OnRefreshVIPInfo, UpdateVIPInfo);
        }

        /// <summary>
        /// Update does not run while the object is disabled, so re-enabling recomputes the
        /// countdown from the saved server time.
        /// </summary>
        void OnEnable()
        {
            bool bContainAd = CSingleton<ClientActivity>.Singleton.ContainsAd(m_Type);
            if (m_IsOpen && bContainAd)
            {
                AdDataInfo info = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type);
                uint nCD = info.m_AdConfig.m_nCD;
                m_ServermTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
                uint nUpdateTime = info.m_RoleData != null ? info.m_RoleData.m_nUpdateTime : 0;
                // Seconds since the last claim. Example: server time 1000 and update time 900 give
                // 100, so a 300 s cooldown leaves 200.
                int nLeftTime = (int)(m_ServermTime - nUpdateTime);
                int abs = Mathf.Abs(m_NextTime);
                int nCoolDown = (int)(nCD - nLeftTime > 0 ? nCD - nLeftTime : 0);
                m_LeftTime = (uint)(m_LeftNum > 0 ? nCoolDown : abs);

                // This only grays the button out; Update re-enables it when m_LeftTime reaches
                // zero.
                if (m_LeftNum == 0 || nCoolDown > 0)
                {
                    RefreshButtomColor(false);
                }

                if (m_Type == EADType.EADType_HotSpring)
                {
                    Messenger<EADType>.Broadcast(MessengerName.Str_ActivityADRes, m_Type);
                }
            }

        }

        /// <summary>
        /// While the ad is not open, each exp refresh opens it once the role level reaches the
        /// config's minimum level.
        /// </summary>
        private void OnRefreshRoleExp()
        {
            bool bContainAd = CSingleton<ClientActivity>.Singleton.ContainsAd(m_Type);
            if (!m_IsOpen && bContainAd && m_Type != EADType.EADType_Null)
            {
                m_IsOpen = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type).m_AdConfig.m_nLevel;
                m_Btn.gameObject.SetActive(m_IsOpen);
                m_LblLeftTime.gameObject.SetActive(m_IsOpen && m_ShowLeftTime);
            }
        }

        private void UpdateVIPInfo()
        {
            // The VIP checkbox appears only when this instance allows it and the role has any VIP
            // level.
            m_Check.gameObject.SetActive(m_ShowCheck && CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel > 0);
        }

        void Start()
        {
            // A Null type sends no request and never binds the click handler, so the button stays
            // hidden.
            if (m_Type == EADType.EADType_Null)
            {
                return;
            }

            m_ServermTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            byte vipLeft = 0;
            uint nConfigTime = 0;
            if (CSingleton<ClientActivity>.Singleton.ContainsAd(m_Type))
            {
                nConfigTime = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type).m_nConfigTime;
            }

            m_StrContentLeftTime = Localization.Get("{0}:{1}:{2}(剩余{3}次)");
            CSingleton<ClientActivity>.Singleton.SendGetActivityADTypeRes((byte)m_Type, nConfigTime, delegate (GameMsg_S2C_GetActivityADTypeRes msg)
            {
                // The reply is stored first so that GetAdInfo below reads it; a null result keeps
                // the button hidden.
                CSingleton<ClientActivity>.Singleton.AddAdInfo(msg);
                AdDataInfo adInfo = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type);
                m_IsOpen = adInfo != null;
                m_Btn.gameObject.SetActive(m_IsOpen);
                m_LblLeftTime.gameObject.SetActive(m_IsOpen && m_ShowLeftTime);

                if (m_IsOpen)
                {
                    int nNum = 0;
                    // Claims are summed over all role-data entries. Example: limit 5 with entries
                    // 2 and 1 leaves 2; a sum above the limit clamps to 0.
                    for (int i = 0, iMax = msg.m_listRoleData.Count; i < iMax; i++)
                    {
                        nNum += msg.m_listRoleData[i].m_nNum;
                    }

                    m_LeftNum = adInfo.m_AdConfig.m_nLimit - nNum;
                    if (m_LeftNum < 0)
                    {
                        m_LeftNum = 0;
                    }

                    uint nUpdateTime = adInfo.m_RoleData != null ? adInfo.m_RoleData.m_nUpdateTime : 0;
                    int nLeftTime = (int)(m_ServermTime - nUpdateTime);
                    m_NextTime = Mathf.Abs((int)(m_ServermTime - adInfo.m_AdConfig.m_nNextTime));

                    // The cooldown is the config CD minus the seconds since the last claim,
                    // floored at zero; it counts down only while claims remain.
                    int nCoolDown = (int)((adInfo.m_AdConfig.m_nCD - nLeftTime) > 0 ? adInfo.m_AdConfig.m_nCD - nLeftTime : 0);
                    m_LeftTime = (uint)(m_LeftNum > 0 ? nCoolDown : m_NextTime);

                    if (m_LeftNum <= 0 || nCoolDown > 0)
                    {
                        RefreshButtomColor(false);
                    }

                    vipLeft = msg.m_nVIPLeft;
                    ShowLabel(vipLeft);

                    var list = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Girl ? adInfo.m_AdConfig.m_listRewardFemale : adInfo.m_AdConfig.m_listRewardMale;
                    m_LblReward.text = adInfo.m_AdConfig.m_strName;

                    // Per-type setup: some types move m_TransPos entries and HotSpring notifies
                    // listeners. Star takes its state from m_CanClickEx, which replaces the
                    // gray-out set above.
                    switch (m_Type)
                    {
                        case EADType.EADType_Gift:
                        case EADType.EADType_LuckyRoulette:
                        case EADType.EADType_PinenutsCollect:
                            break;
                        case EADType.EADType_HotSpring:
                            Messenger<EADType>.Broadcast(MessengerName.Str_ActivityADRes, m_Type);
                            break;
                        case EADType.EADType_Egg:
                            m_TransPos[0].localPosition = Vector3.zero;
                            break;
                        case EADType.EADType_Wishing:
                            m_TransPos[0].localPosition = new Vector3(-112f, 193f, 0f);
                            m_TransPos[1].localPosition = new Vector3(141f, 201f, 0f);
                            m_TransPos[2].localPosition = new Vector3(376f, 304f, 0f);
                            break;
                        case EADType.EADType_HatchSprite:
                            m_TransPos[0].localPosition = new Vector3(54f, -277f, 0f);
                            m_TransPos[1].localPosition = new Vector3(320f, -277f, 0f);
                            break;
                        case EADType.EADType_Pray:
                            m_TransPos[0].localPosition = new Vector3(45f, 60f, 0f);
                            m_TransPos[1].localPosition = new Vector3(251f, 60f, 0f);
                            break;
                        case EADType.EADType_Star:
                            RefreshButtomColor(m_CanClickEx);
                            break;
                    }
                }

                // Runs after all state above is set, including when the ad is not open.
                if (m_ActionOpen != null)
                {
                    m_ActionOpen.Invoke(m_IsOpen);
                }
            });
            // Bound at once, before the reply; the button stays hidden until the reply shows it.
            UIEventListener.Get(m_Btn.gameObject).onClick = OnClickAd;
        }

        public void SetAction(Action<uint> act)
        {
            m_Action = act;
        }

        public void SetActionOpen(Action<bool> act)
        {
            m_ActionOpen = act;
        }

        /// <summary>
        /// 领取广告奖励
        /// </summary>
        /// <param name="go"></param>
        public void OnClickAd(GameObject go)
        {
            // m_CanClick is false while the button is gray, so clicks during a cooldown or with no
            // claims left do nothing.
            if (m_CanClick)
            {
                AdDataInfo adDataInfo = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type);
                if (m_Type == ClientData.EADType.EADType_DanceSign)
                {
                    // DanceSign recounts from the stored role data and stops with a tip when no
                    // claims are left.
                    m_LeftNum = adDataInfo.m_AdConfig.m_nLimit - (adDataInfo.m_RoleData != null ? adDataInfo.m_RoleData.m_nNum : 0);
                    if (m_LeftNum <= 0)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("今日已进行过额外打卡"));
                        return;
                    }
                }

                if (m_Type == EADType.EADType_Egg)
                {
                    // m_Option is static, so this value is also what UI_AdPrayWnd sends.
                    m_Option = m_EggId;
                }
                // Ads with a description hand the whole video and request flow to UI_AdPrayWnd.
                if (!string.IsNullOrEmpty(adDataInfo.m_AdConfig.m_strDesc))
                {
                    UI_AdPrayWnd.Create(adDataInfo);
                    return;
                }
                UIMessageMgr.ShowMsgWait(true);
                DraritoSDKManager.Singleton.ShowVideoAds(m_Type.ToString());
                // The listener is set after the video starts and cleared in its callback, so it
                // handles one result; the wait mask closes either way.
                DraritoSDKManager.Singleton.ListenAdVideoShow(delegate (bool result)
                {
                    if (result)
                    {
                        // The VIP path is requested only when the box is ticked and free views
                        // remain.
                        CSingleton<ClientActivity>.Singleton.SendGetActivityADReward(adDataInfo.m_AdConfig.m_nID, (m_Check.value && adDataInfo.m_nVIPLeft > 0), m_Option);
                    }

                    DraritoSDKManager.Singleton.ListenAdVideoShow(null);
                    UIMessageMgr.ShowMsgWait(false);
                });
            }
        }

        /// <summary>
        /// Every instance hears every reward reply, which names no ad; only the instance whose ad was
        /// the one claimed takes it, so the type switch is that ad's type.
        /// </summary>
        private void ADRewardRes(GameMsg_S2C_GetActivityADRewardRes msg)
        {
            // The reply is stored before the lookup below, so the checks read the updated data.
            CSingleton<ClientActivity>.Singleton.UpdateAdInfo(msg);
            m_ServermTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;

            AdDataInfo adDataInfo = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type);
            if (adDataInfo == null || adDataInfo.m_AdConfig.m_nID != CSingleton<ClientActivity>.Singleton.ClaimADID)
            {
                return;
            }

            adDataInfo.m_nVIPLeft = msg.m_nVIPLeft;
            // Example: limit 3 and a reply count of 1 leave 2, so the countdown is the CD; a count
            // of 3 leaves none, so it falls back to m_NextTime.
            m_LeftNum = adDataInfo.m_AdConfig.m_nLimit - msg.m_nNum;
            int cd = adDataInfo.m_nVIPLeft == msg.m_nVIPLeft ? (int)adDataInfo.m_AdConfig.m_nCD : 0;
            m_LeftTime = (uint)(m_LeftNum > 0 ? cd : m_NextTime);
            // The button turns active again here only when no countdown is due; otherwise Update
            // restores it later.
            bool isWhite = m_LeftTime == 0;

            // VIP 剩余次数界面刷新
            ShowLabel(adDataInfo.m_nVIPLeft);
            Messenger<EADType>.Broadcast(MessengerName.Str_ActivityADRes, (ClientData.EADType)adDataInfo.m_nType);

            switch ((ClientData.EADType)adDataInfo.m_nType)
            {
                case EADType.EADType_Egg:
                    // 慰问品 还需要弹界面
                    EggType(msg.m_nOption);
                    break;
                // Home and Power show the reward list; the other listed types need nothing extra.
                case EADType.EADType_Home:
                case EADType.EADType_Power:
                    RewardItem(msg.m_nOption);
                    break;
                case EADType.EADType_HotSpring:
                case EADType.EADType_Wishing:
                case EADType.EADType_DanceSign:
                case EADType.EADType_SevenSign:
                case EADType.EADType_Pray:
                case EADType.EADType_Star:
                case EADType.EADType_LoveTree:
                case EADType.EADType_CatchSprite:
                case EADType.EADType_HatchSprite:
                case EADType.EADType_Gift:
                case EADType.EADType_LuckyRoulette:
                    break;
                case EADType.EADType_PinenutsCollect:
                    break;
            }

            RefreshButtomColor(isWhite);

            // Runs last, after counts, labels and button state are refreshed.
            if (m_Action != null)
            {
                m_Action(msg.m_nOption);
            }
        }

        /// <summary>
        /// Opens the gift-use window that matches the gift's config type for the mall goods named
        /// by the reply's option. Nothing opens when the goods are unknown, the item is not in the
        /// bag, or the type is none of the three.
        /// </summary>
        private void EggType(uint itemId)
        {
            ClientGoodsData goods = CSingleton<ClientMall>.Singleton.GetGoodsByID(itemId);
            if (goods != null)
            {
                Item_t_gift cfg = Config_t_gift.Singleton.GetConfig(goods.ItemData.ItemID);
                ClientItemData itemData = CSingleton<ClientItem>.Singleton.GetItemByItemID(goods.ItemData.ItemID);
                if (itemData != null)
                {
                    if ((int)ItemGift_Type.Gift_Common == cfg.f_Type)
                    {
                        UI_Bag_UseCommonGift.CreateWnd(itemData);
                    }
                    else if ((int)ItemGift_Type.Gift_Random == cfg.f_Type)
                    {
                        UI_Bag_UseRandomGift.CreateWnd(itemData);
                    }
                    else if ((int)ItemGift_Type.Gift_Selectable == cfg.f_Type)
                    {
                        UI_Bag_UseOptionalGift.CreateWnd(itemData);
                    }
                }
            }
        }

        private void RewardItem(uint id)
        {
            AdDataInfo adDataInfo = CSingleton<ClientActivity>.Singleton.GetAdInfo(m_Type);
            if (adDataInfo != null)
            {
                // Boys get the male list; any other sex gets the female list.
                UI_ItemRewardWnd.Create(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? adDataInfo.m_AdConfig.m_listRewardMale : adDataInfo.m_AdConfig.m_listRewardFemale);
            }

            if (m_Type == EADType.EADType_Power
                && CSingleton<ClientPlayer>.Singleton.RoleInfo.Apt >= CSingleton<ClientPlayer>.Singleton.TotalAptUpperLimit)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("体力已达到上限：{0}"), CSingleton<ClientPlayer>.Singleton.TotalAptUpperLimit));
            }
        }

        private void ShowLabel(byte vipLeft)
        {
            m_LblVipLeftTime.text = string.Format(Localization.Get("VIP特权免广告({0}次)"), vipLeft.ToString());
            // Shows m_LeftNum as it stands, so callers set it before calling.
            m_LblLeftTime.text = string.Format(Localization.Get("剩余{0}次"), m_LeftNum.ToString());
        }

        private void OnMallGiftClickItem(uint itemId)
        {
            m_EggId = itemId;
        }

        private string m_StrContentLeftTime;

        private void Update()
        {
            m_Interval += Time.deltaTime;
            if (m_LeftTime > 0)
            {
                if (m_Interval >= 1.0f)
                {
                    // Example: with 61 left, this tick shows 00:01:00.
                    m_LeftTime--;
                    CustomTime(m_LeftTime);
                    m_Interval = 0.0f;
                }
            }
            else
            {
                // Runs every frame while the button is gray. Pray stays gray until NowCanPay is
                // true and Star until m_CanClickEx is true; other types re-enable at once.
                if (!m_CanClick)
                {
                    bool isWhite = true;
                    switch (m_Type)
                    {
                        case EADType.EADType_Pray:
                            {
                                isWhite = CSingleton<ClientDanceRegiment>.Singleton.NowCanPay;
                                break;
                            }
                        case EADType.EADType_Star:
                            {
                                isWhite = m_CanClickEx;
                                break;
                            }
                    }

                    RefreshButtomColor(isWhite);
                    m_LblLeftTime.text = string.Format(Localization.Get("（剩余{0}次）"), m_LeftNum.ToString());
                }
            }
        }

        void CustomTime(uint seconds)
        {
            // Example: 3725 seconds gives 1 hour with 125 left, so 2 minutes and 5 seconds, shown
            // as 01:02:05.
            m_Hours = seconds / 3600;
            seconds -= m_Hours * 3600;
            m_Minutes = seconds / 60;
            m_Seconds = seconds % 60;

            // 7天签到
            if (m_Type == EADType.EADType_SevenSign)
            {
                m_LblLeftTime.text = string.Format("{0}:{1}:{2}", 
                    m_Hours.ToString("D2"), m_Minutes.ToString("D2"), m_Seconds.ToString("D2"));
                return;
            }

            // Fills hours, minutes, seconds and claims left into the format loaded in Start.
            m_LblLeftTime.text = string.Format(m_StrContentLeftTime, m_Hours.ToString("D2"), m_Minutes.ToString("D2"), m_Seconds.ToString("D2"),
                m_LeftNum.ToString());
        }

        /// <summary>
        /// This is the only place that sets m_CanClick, so the tint and the click gate always
        /// change together; m_SpriteAd is optional but m_Btn is not.
        /// </summary>
        public void RefreshButtomColor(bool isWhite)
        {
            m_CanClick = isWhite;
            m_Btn.color = isWhite ? Color.white : Color.black;
            if (m_ShowRewardColor)
            {
                m_LblReward.effectStyle = isWhite ? UILabel.Effect.Outline8 : UILabel.Effect.None;
            }

            if (m_SpriteAd != null)
            {
                m_SpriteAd.color = isWhite ? Color.white : Color.black;
            }
        }
    }
}
