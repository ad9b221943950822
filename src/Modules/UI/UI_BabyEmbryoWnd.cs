/*
 * Drives the pregnancy screen for one baby. Before the birth time it shows a countdown, the
 * boy/girl rate bar, a gem speed-up and a link to the sex-change window. Once that time passes it
 * shows a live star sign and a birth button. ResetWnd chooses the mode and keeps exactly one
 * repeating timer running for that mode. ResetCountDown calls ResetWnd again when the time is
 * reached, which switches the timer. A messenger event about baby info either refreshes the screen
 * or closes it if the baby is born. OnHideWnd removes the listener, stops both timers and frees
 * the background asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_BabyEmbryoWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject m_buttonClose;
        [SerializeField]
        private UITexture m_textureBg;
        [SerializeField]
        private GameObject m_nodeEmbryoing;
        [SerializeField]
        private GameObject m_btnSpeedUp;
        [SerializeField]
        private GameObject m_btnChangeSex;
        [SerializeField]
        private UILabel m_labelCountDown;
        [SerializeField]
        private BackAndForthWindow m_transBar;
        [SerializeField]
        private UILabel m_labelRateBoy;
        [SerializeField]
        private UILabel m_labelRateGirl;
        [SerializeField]
        private UISprite[] m_spriteRateCells;
        [SerializeField]
        private GameObject m_nodeCanBorn;
        [SerializeField]
        private UILabel m_labelStar;
        [SerializeField]
        private UISprite m_spriteStar;
        [SerializeField]
        private GameObject m_btnStarDetail;
        [SerializeField]
        private GameObject m_btnBorn;

        private uint m_babyID;
        private ImageAssetItem m_imageAsset;
    
        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_embryo; } }
        private BabyInfo BabyInfo { get { return CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID); } }

        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_embryo, UIFlag.none, false, babyID, UIFlag.none);
        }

        /// <summary>
        /// The date part of the input is replaced with today's local date, and only its time of day
        /// is kept. Each star entry has two ranges, both inclusive at the ends, and the first entry
        /// with a matching range is returned. If nothing matches, it throws.
        /// </summary>
        public static Item_t_baby_star GetBabyStar(DateTime time)
        {
            var now = DateTime.Now;
            time = new DateTime(now.Year, now.Month, now.Day, time.Hour, time.Minute, time.Second);
            for (int i = 0; i < Config_t_baby_star.Singleton.Array.Length; ++i)
            {

                var star = Config_t_baby_star.Singleton.Array[i];
                var start1 = DateTime.Parse(star.f_Time1_Start);
                var end1 = DateTime.Parse(star.f_Time1_End);
                if (time >= start1 && time <= end1)
                {
                    return star;
                }

                var start2 = DateTime.Parse(star.f_Time2_Start);
                var end2 = DateTime.Parse(star.f_Time2_End);
                if (time >= start2 && time <= end2)
                {
                    return star;
                }
            }
            throw new InvalidOperationException("Cann't find right star, time: " + time);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
            UIEventListener.Get(m_btnSpeedUp).onClick = OnClickSpeedUp;
            UIEventListener.Get(m_btnChangeSex).onClick = OnClickChangeSex;
            UIEventListener.Get(m_btnStarDetail).onClick = OnClickStarDetail;
            UIEventListener.Get(m_btnBorn).onClick = OnClickBorn;

            //监听目标状态改变
            Messenger.AddListener(MessengerEventDef.Baby_OnBabyInfoChangedRes, OnBabyInfoChangeRes);

            // Attaches safe-area components to the currency bar's top-left and top-right anchors.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"),
             ESafeArea.Left, null);

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"),
             ESafeArea.Right2, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
        }

        private void TryCloseChangeSexWnd()
        {
            var wnd = UIManager.GetUIWnd(UIFlag.ui_baby_change_sex) as UI_BabyChangeSexWnd;
            if (wnd)
            {
                wnd.Hide();
            }
        }

        private void OnBabyInfoChangeRes()
        {
            // Any stage other than Baby means the info changed before birth, so the screen is
            // redrawn. A Baby stage means birth happened, so this window and any open sex-change
            // window close.
            if(BabyInfo.EnumStage != BabyInfo.Stage.Baby)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("宝宝的信息变更了"));
                ResetWnd();            
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("宝宝出生了"));
                Close();
                TryCloseChangeSexWnd();
            }
            
        }

        private void Born()
        {
            // On success the dialog text picks boy when the returned baby's m_nSex is 0. The baby
            // house is refreshed if it is open.
            CSingleton<ClientBaby>.Singleton.Born(m_babyID, (uint msgCode, BabyInfo baby) =>
            {
                if(0 == msgCode)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(baby.m_nSex == 0 ? Localization.Get("宝宝出生了，是一个男孩") : Localization.Get("宝宝出生了，是一个女孩"));
                    Close();

                    var wnd = UIManager.GetUIWnd(UIFlag.ui_baby_house) as UI_BabyHouseWnd;
                    if (null != wnd)
                    {
                        wnd.ResetWnd();
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgCode.ToString()));
                }
            });
        }

        private void OnClickBorn(UnityEngine.GameObject go)
        {
            string tips = Localization.Get("宝宝当前星座：{0}。现在要将宝宝出生吗？");
            // The star sign shown in the confirmation comes from the current server time, which
            // matches what ResetStarName displays.
            var star = GetBabyStar(CSingleton<ClientPlayer>.Singleton.CurDtServerTime);
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(tips, star.f_StarName), Born);
        }

        private void OnClickStarDetail(UnityEngine.GameObject go)
        {
            UI_BabyStarDetailWnd.Create();
        }

        private void OnClickClose(UnityEngine.GameObject go)
        {
            Close();
        }

        private void SpeedUp()
        {
            CSingleton<ClientBaby>.Singleton.BreadSpeed(m_babyID, (UInt32 msgcode) =>
            {
                if (0 == msgcode)
                {
                    UIMessageMgr.ShowMessageTips("加速成功");
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
                }
            });
        }

        private bool CanBorn(out TimeSpan ts)
        {
            // ts is the time left until the birth time. It is negative once that time has passed,
            // which makes CanBorn true.
            var bornTime = CommonFunc.ConvertIntDateTime(BabyInfo.m_nTime);
            var now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            ts = bornTime - now;
            return ts.TotalSeconds < 0;
        }

        private void OnClickSpeedUp(UnityEngine.GameObject go)
        {
            TimeSpan ts;
            if(CanBorn(out ts))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("宝宝孕育已完成，无需加速"));
                return;
            }

            var constant = Config_t_baby_constant.Singleton.Array[0];
            // Remaining time is rounded up to whole hours. For example, 2 h 10 min left costs 3
            // times the per-hour cost.
            int hoursNeed = UnityEngine.Mathf.CeilToInt((float)ts.TotalHours);
            var costGem = constant.f_AcceleratePregnancyCost * (uint)hoursNeed;
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("消耗{0}钻加速，可立即完成孕育。是否加速？"), costGem), () =>
            {
                MallCurrencyType type = MallCurrencyType.MallCurrencyType_Gem;
                // The speed-up request is sent only when this check returns true.
                var ret = CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(type, costGem);
                if (ret)
                {
                    SpeedUp();
                }
            });
        }

        private void OnClickChangeSex(UnityEngine.GameObject go)
        {
            m_transBar.Show();
            // The transition bar's Hide becomes the one-shot callback that the sex-change window
            // runs when it hides.
            UI_BabyChangeSexWnd.Create(m_babyID, m_transBar.Hide);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_babyID = (uint)wndData.ExData;
            base.OnShowWnd(wndData);
            // The background asset loads only once per show cycle, because OnHideWnd destroys it
            // and sets the field to null. The texture is assigned when loading completes.
            if (m_imageAsset == null)
            {
                m_imageAsset = new ImageAssetItem("Baby", "bgBabyEmploy", true);
                m_imageAsset.Load(() =>
                {
                    m_textureBg.mainTexture = m_imageAsset.TexObject;
                });
            }
            ResetWnd();
        }

        private void ResetWnd()
        {
            var pregnancy_time = Config_t_baby_constant.Singleton.Array[0].f_PregnancyTime;
            var bornTime = CommonFunc.ConvertIntDateTime(BabyInfo.m_nTime);

            // The IsInvoking checks below keep ResetWnd safe to call repeatedly from show, events
            // and the countdown without stacking duplicate timers.
            bool canBorn = (CSingleton<ClientPlayer>.Singleton.CurDtServerTime > bornTime);
            m_nodeEmbryoing.SetActive(!canBorn);
            m_nodeCanBorn.SetActive(canBorn);
            if(canBorn)
            {
                CancelInvoke("ResetCountDown");
                if(!IsInvoking("ResetStarName"))
                {
                    InvokeRepeating("ResetStarName", 0.0f, 1.0f);
                }                
            }
            else
            {
                CancelInvoke("ResetStarName");
                if (!IsInvoking("ResetCountDown"))
                {
                    InvokeRepeating("ResetCountDown", 0.0f, 0.3f);
                }
                // The rate bar matters only before birth, so it is redrawn only in this branch.
                ResetRateBar();
            }
        }

        private void ResetStarName()
        {
            var now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            string NameFormatString = Localization.Get("宝宝星座：{0}");
            var star = GetBabyStar(now);
            string name = star.f_StarName;
            m_labelStar.text = string.Format(NameFormatString, name);
            m_spriteStar.spriteName = "constellation/" + star.f_StarID;
        }

        private void ResetCountDown()
        {
            var pregnancy_time = Config_t_baby_constant.Singleton.Array[0].f_PregnancyTime;
            var bornTime = CommonFunc.ConvertIntDateTime(BabyInfo.m_nTime);

            var now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            // Once the time is reached, ResetWnd cancels this countdown and starts the star-name
            // timer.
            if (now > bornTime)
            {
                ResetWnd();
                TryCloseChangeSexWnd();
                UIMessageMgr.ShowMessageTips(Localization.Get("宝宝孕育完成"));
            }
            else
            {
                var dt = bornTime - now;
                // Hours use TotalHours, so they can go past 24. For example, 26 h 5 min 3 s shows
                // as 26:05:03.
                int hours = (int)dt.TotalHours;
                int minute = dt.Minutes;
                int second = dt.Seconds;
                string format = Localization.Get("孕育倒计时 {0:D2}:{1:D2}:{2:D2}");
                m_labelCountDown.text = string.Format(format, hours, minute, second);
            }
        }

        public void ResetRateBar()
        {
            // Before birth m_nSex is the boy percentage. For example, 45 gives labels 45% and 55%,
            // and 4 blue cells followed by 6 red. The sprite array needs at least 10 entries.
            int boyRate = BabyInfo.m_nSex;
            m_labelRateBoy.text = string.Format("{0}%", boyRate);
            m_labelRateGirl.text = string.Format("{0}%", 100 - boyRate);
            int boyGrids = (int)(boyRate / 10.0f);
            for (int i = 0; i < 10; ++i)
            {
                var spr = m_spriteRateCells[i];
                bool isBoy = boyGrids > i;
                spr.spriteName = isBoy ? "frameBlue": "frameRed";
            }
        }

        public override void OnHideWnd()
        {
            //卸载对目标状态改变的监听
            Messenger.RemoveListener(MessengerEventDef.Baby_OnBabyInfoChangedRes, OnBabyInfoChangeRes);
            base.OnHideWnd();

            CancelInvoke("ResetCountDown");
            CancelInvoke("ResetStarName");
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }


    }
}
