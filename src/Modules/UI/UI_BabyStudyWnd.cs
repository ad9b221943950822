/*
 * Shows one baby's three study abilities (language, motion, DIY) with their level, exp bar,
 * vitality cost and countdowns, and drives starting and speeding up study. Two enum fields carry
 * the state: m_selectType is the tab being viewed, and m_studyingType is the ability actually
 * studying, or Default. ResetWnd redraws everything from these two fields and m_babyInfo, and it
 * is called after each change. Starting goes through BabyGoStudy and then StartStudy. While
 * studying, the study button opens UI_BabyStudyToolWnd, whose successful use broadcasts
 * Baby_OnStudySpeedRes into SpeedFinish. Countdown labels call StudyFinish when they run out, and
 * partner events replace m_babyInfo and replay the same paths.
 */
using ClientData;
using Common;
using Common.Messenger;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_BabyStudyWnd : UIWndBase
    {
        [SerializeField] private GameObject m_buttonClose;
        [SerializeField] private UITexture m_textureBg;
        [SerializeField] private UISprite m_btnPowerLanguage;
        [SerializeField] private UISprite m_btnPowerSport;
        [SerializeField] private UISprite m_btnPowerHand;
        [SerializeField] private UISprite m_btnPowerLanguageIcon;
        [SerializeField] private UISprite m_btnPowerSportIcon;
        [SerializeField] private UISprite m_btnPowerHandIcon;
        [SerializeField] private GameObject m_btnRank;
        [SerializeField] private GameObject m_btnStudy;
        [SerializeField] private UISprite m_btnStudyBg;
        [SerializeField] private UILabel m_labelPowerLevel;
        [SerializeField] private UISprite m_spriteBar;
        [SerializeField] private UILabel m_labelBar;
        [SerializeField] private UILabel m_labelCost;
        [SerializeField] private UI_LabelCountDown m_labelTime;
        [SerializeField] private UILabel m_labelStudy;
        [SerializeField] private UI_LabelCountDown m_labelTimeLanguage;
        [SerializeField] private UI_LabelCountDown m_labelTimeMonyion;
        [SerializeField] private UI_LabelCountDown m_labelTimeDiy;
        [SerializeField] private GameObject m_btnPowerDesc;
        [SerializeField] private UILabel m_labelName;
        [SerializeField] private UI_BabyTexture m_babyTexture;

        private BabyInfo m_babyInfo;

        private ImageAssetItem m_imageAsset;

        // 正在处于的学习状态类型
        private EBabyAbilityType m_studyingType;

        // 当前选中的能力类型
        private EBabyAbilityType m_selectType = EBabyAbilityType.EBabyAbilityType_Language;

        /// <summary>
        /// True when the selected ability has no config row for the next level; ResetWnd recomputes
        /// it and OnClickStudy does nothing while it is set.
        /// </summary>
        private bool m_isMax;

        Item_t_baby_constant m_constantConfig;

        /// <summary>
        /// Exp-bar values that ResetWnd computes for the selected ability, measured from the
        /// current level's threshold; useValues is the vitality cost shown in the cost label.
        /// </summary>
        private uint currentExp;
        private uint maxExp;
        private BabyAbility currentAbility;
        private uint useValues;
        private uint preMaxExp;

        /// <summary>
        /// Read by UI_BabyStudyToolWnd to know which ability a speed-up item applies to.
        /// </summary>
        public EBabyAbilityType studyingType
        {
            get { return m_studyingType; }
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_baby_study;
        }

        public static void Create(BabyInfo babyInfo)
        {
            // The BabyInfo passed here arrives as wndData.ExData in OnShowWnd.
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_study, UIFlag.none, false, babyInfo, UIFlag.none);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
            UIEventListener.Get(m_btnPowerLanguage.gameObject).onClick = OnClickPowerLanguage; // 语言
            UIEventListener.Get(m_btnPowerSport.gameObject).onClick = OnClickPowerSport; // 运动
            UIEventListener.Get(m_btnPowerHand.gameObject).onClick = OnClickPowerHand; // 动手
            UIEventListener.Get(m_btnRank).onClick = OnClickRank;
            UIEventListener.Get(m_btnStudy).onClick = OnClickStudy;
            UIEventListener.Get(m_btnPowerDesc).onClick = onClickPowerDesc;

            // The background texture loads asynchronously and is assigned in the callback;
            // OnHideWnd releases it.
            m_imageAsset = new ImageAssetItem("Baby", "bgBabyNenLi");
            m_imageAsset.Load(() => { m_textureBg.mainTexture = m_imageAsset.TexObject; });

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG", 
            });
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener added here is removed in RemoveMessage with the same delegate.
            Messenger.AddListener(MessengerEventDef.Baby_OnStudySpeedRes, SpeedFinish);
            Messenger<BabyInfo>.AddListener(MessengerEventDef.Baby_CoupleStartStudy, CoupleStartStudy);
            Messenger<BabyInfo>.AddListener(MessengerEventDef.Baby_CoupleSpeedStudy, CoupleSpeedStudy);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(MessengerEventDef.Baby_OnStudySpeedRes, SpeedFinish);
            Messenger<BabyInfo>.RemoveListener(MessengerEventDef.Baby_CoupleStartStudy, CoupleStartStudy);
            Messenger<BabyInfo>.RemoveListener(MessengerEventDef.Baby_CoupleSpeedStudy, CoupleSpeedStudy);
        }

        private void onClickPowerDesc(GameObject go)
        {
            // Passes the selected ability, the sex as an int and that ability's current level.
            UI_BabyPowerDetailWnd.Create(m_selectType, (int)m_babyInfo.EnumSex, m_babyInfo.m_mapAbility[(byte)m_selectType].m_nLevel);
        }

        // 开始学习
        void OnClickStudy(GameObject go)
        {
            // At max level the button does nothing, whether or not the baby is studying.
            if (m_isMax)
                return;

            if (m_babyInfo.isStudy)
            {
                // While studying, the button acts only on the ability being studied and opens the
                // speed-up tool list; the countdown label is moved up and tinted red until
                // ResetTimeLabel restores it when the tool window hides.
                if (m_selectType == m_studyingType)
                {
                    UI_BabyStudyToolWnd.Create(m_babyInfo.m_nID);
                    m_labelTime.transform.localPosition += new Vector3(0, 195, 0);
                    m_labelTime.label.color = Color.red;
                }
            }
            else
            {
                // When not studying, the server is asked to start; code 0 means success and
                // StartStudy updates the view, while any other code is shown in a localized
                // message box.
                CSingleton<ClientBaby>.Singleton.BabyGoStudy(m_babyInfo.m_nID, (byte)m_selectType, delegate(uint msgCode)
                {
                    if (msgCode == 0)
                    {
                        StartStudy();
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgCode.ToString()));
                    }
                });
            }
        }

        // 开始学习 同步
        private void CoupleStartStudy(BabyInfo baby)
        {
            // Only events for the baby shown here are applied, and the received BabyInfo replaces
            // the local copy before the redraw.
            if (baby.m_nID == m_babyInfo.m_nID)
            {
                m_babyInfo = baby;
                // 情侣间需要
                UIMessageMgr.ShowMessageTips("您的爱人带宝宝开始学习啦");
                // The tab follows the partner's chosen ability so that StartStudy records it as
                // studying.
                m_selectType = m_babyInfo.studyingType;
                StartStudy();
            }
        }

        // 开始加速 同步
        private void CoupleSpeedStudy(BabyInfo baby)
        {
            if (baby.m_nID == m_babyInfo.m_nID)
            {
                m_babyInfo = baby;
                // 情侣间需要
                UIMessageMgr.ShowMessageTips("您的爱人开启了宝宝学习加速");
                // Reuses the local speed-up path, which either finishes or redraws depending on
                // the updated isStudy.
                SpeedFinish();
            }
        }

        private void StartStudy()
        {
            // The selected tab becomes the studying ability, so ResetWnd's
            // selected-equals-studying branch shows the speed-up label and the countdown.
            m_studyingType = m_selectType;
            ResetWnd();
            PlayStudyAnim();

            // Tells listeners that the study state changed; StudyFinish sends the same event.
            Messenger.Broadcast(MessengerEventDef.Baby_OnStudyRes);
        }

        private void PlayStudyAnim()
        {
            // Default, or any other value, plays no animation.
            if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Language) //语言
            {
                m_babyTexture.BabyRenderer.PlayStudyLanuage();
            }
            else if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Motion) // 运动
            {
                m_babyTexture.BabyRenderer.PlayStudySport();
            }
            else if (m_studyingType == EBabyAbilityType.EBabyAbilityType_DIY) // 动手
            {
                m_babyTexture.BabyRenderer.PlayStudyDiy();
            }
        }

        private void EndStudyAnim()
        {
            m_babyTexture.BabyRenderer.EndAnimation();
        }

        // 加速了学习时间，学习完成时
        private void SpeedFinish()
        {
            // Both the tool window's success broadcast and the partner sync land here. If the
            // speed-up used up the remaining time, isStudy is already false and the study is
            // wrapped up; otherwise only the countdown is refreshed.
            if (!m_babyInfo.isStudy)
            {
                StudyFinish();
            }
            else
            {
                ResetWnd();
            }
        }

        private void StudyFinish()
        {
            // This fallback gain is kept only when m_studyingType matches none of the three
            // abilities, for example Default.
            uint exp = 100;

            if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Language)
            {
                exp = m_constantConfig.f_AddAbility_Language;
            }
            else if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Motion)
            {
                exp = m_constantConfig.f_AddAbility_Motion;
            }
            else if (m_studyingType == EBabyAbilityType.EBabyAbilityType_DIY)
            {
                exp = m_constantConfig.f_AddAbility_DIY;
            }

            // If the config gives 20 for that ability, the tip reads as the localized prefix, the
            // localized enum name and " + 20".
            UIMessageMgr.ShowMessageTips(Localization.Get("学习完成，") + Localization.Get(m_studyingType.ToString()) + " + " +
                                         exp.ToString());

            // Once this is Default, no tab equals m_studyingType, so the next ResetWnd shows the
            // start button and the cost.
            m_studyingType = EBabyAbilityType.EBabyAbilityType_Default;

            Messenger.Broadcast(MessengerEventDef.Baby_OnStudyRes);

            EndStudyAnim();
            ResetWnd();
        }

        void OnClickRank(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_rank, UIFlag.ui_baby_rank, UIFlag.none, false, null, UIFlag.none);
        }

        void OnClickPowerHand(GameObject go)
        {
            // While studying, only the studying ability's tab can be selected; the other tabs stay
            // locked until the study ends.
            if (m_babyInfo.isStudy && m_studyingType != EBabyAbilityType.EBabyAbilityType_DIY)
                return;
            m_selectType = EBabyAbilityType.EBabyAbilityType_DIY;
            ResetWnd();
        }

        void OnClickPowerSport(GameObject go)
        {
            if (m_babyInfo.isStudy && m_studyingType != EBabyAbilityType.EBabyAbilityType_Motion)
                return;
            m_selectType = EBabyAbilityType.EBabyAbilityType_Motion;
            ResetWnd();
        }

        void OnClickPowerLanguage(GameObject go)
        {
            if (m_babyInfo.isStudy && m_studyingType != EBabyAbilityType.EBabyAbilityType_Language)
                return;
            m_selectType = EBabyAbilityType.EBabyAbilityType_Language;
            ResetWnd();
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // Create passes a BabyInfo as ExData, and every later line uses the object cast here.
            m_babyInfo = wndData.ExData as BabyInfo;
            base.OnShowWnd(wndData);

            // 常量配置
            m_constantConfig = Config_t_baby_constant.Singleton.Array[0];

            // 默认显示语言
            m_selectType = EBabyAbilityType.EBabyAbilityType_Language;
            
            // 创建宝宝
            m_babyTexture.BabyRenderer.CreateModel(m_babyInfo);

            // 去掉宝宝的三方服饰
            m_babyTexture.BabyRenderer.ShowingBaby.PutOffOneCostume(ItemCloth_3rdType.Vehicle);

            m_labelName.text = m_babyInfo.ColoredName; // 小孩子的name
            // Resetting to Default first keeps a reshown window from holding an earlier study. If
            // the baby is studying, the tab jumps to the studying ability and its animation
            // starts.
            m_studyingType = EBabyAbilityType.EBabyAbilityType_Default;
            if (m_babyInfo.isStudy)
            {
                m_studyingType = m_babyInfo.studyingType;
                PlayStudyAnim();
                m_selectType = m_studyingType;
            }

            // When the travel function switch is closed, the DIY (hand) tab is hidden.
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyTravel))
            {
                m_btnPowerHand.cachedGameObject.SetActive(false);
            }

            ResetWnd();
        }

        /// <summary>
        /// <para>根据选择的类型来重置面板显示</para>
        /// </summary>
        void ResetWnd()
        {
            // Read once and reused by both the main countdown and the per-ability countdown.
            int remainTime = m_babyInfo.StudyRemainTime; // 剩余时间

            // Cleared on each refresh; the switch sets it when the next level has no config row.
            m_isMax = false;

            string type_normal, type_press;

            switch (m_selectType)
            {
                // 语言面板
                case EBabyAbilityType.EBabyAbilityType_Language:
                    currentAbility = m_babyInfo.m_mapAbility[(byte) EBabyAbilityType.EBabyAbilityType_Language];
                    m_labelPowerLevel.text = string.Format(Localization.Get("语言等级 LV{0}"), currentAbility.m_nLevel);

                    // f_AbilityValue is used as the exp at which a level starts, and the bar shows
                    // progress inside the current level. With 300 at level 3, 500 at level 4 and
                    // m_nExp 380, currentExp is 80, maxExp is 200 and the label reads 80/200.
                    preMaxExp = Config_t_baby_study1.Singleton.GetConfig(this.currentAbility.m_nLevel).f_AbilityValue;
                    currentExp = this.currentAbility.m_nExp - preMaxExp;
                    Item_t_baby_study1 item_study = Config_t_baby_study1.Singleton.GetConfig(currentAbility.m_nLevel + 1);
                    // A null row for level + 1 means this ability is at max level.
                    if (item_study != null)
                    {
                        maxExp = item_study.f_AbilityValue - preMaxExp;
                        useValues = m_constantConfig.f_VitalityCost_Language;
                    }
                    else
                    {
                        m_isMax = true;
                    }

                    break;

                // 运动面板
                case EBabyAbilityType.EBabyAbilityType_Motion:
                    // Same computation as the language case, using the study2 table and the motion
                    // vitality cost.
                    currentAbility = m_babyInfo.m_mapAbility[(byte) EBabyAbilityType.EBabyAbilityType_Motion];
                    m_labelPowerLevel.text = string.Format(Localization.Get("运动等级 LV{0}"), currentAbility.m_nLevel);

                    preMaxExp = Config_t_baby_study2.Singleton.GetConfig(currentAbility.m_nLevel).f_AbilityValue;
                    currentExp = currentAbility.m_nExp - preMaxExp;
                    Item_t_baby_study2 item_study2 = Config_t_baby_study2.Singleton.GetConfig(
                        currentAbility.m_nLevel + 1);
                    if (item_study2 != null)
                    {
                        maxExp = item_study2.f_AbilityValue - preMaxExp;
                        useValues = m_constantConfig.f_VitalityCost_Motion;
                    }
                    else
                    {
                        m_isMax = true;
                    }

                    break;

                // 动手面板
                case EBabyAbilityType.EBabyAbilityType_DIY:
                    // Same computation, using the study3 table and the DIY vitality cost.
                    currentAbility = m_babyInfo.m_mapAbility[(byte) EBabyAbilityType.EBabyAbilityType_DIY];
                    m_labelPowerLevel.text = string.Format(Localization.Get("动手等级 LV{0}"), currentAbility.m_nLevel);

                    preMaxExp = Config_t_baby_study3.Singleton.GetConfig(currentAbility.m_nLevel).f_AbilityValue;
                    currentExp = currentAbility.m_nExp - preMaxExp;
                    Item_t_baby_study3 item_study3 = Config_t_baby_study3.Singleton.GetConfig(
                        currentAbility.m_nLevel + 1);
                    if (item_study3 != null)
                    {
                        maxExp = item_study3.f_AbilityValue - preMaxExp;
                        useValues = m_constantConfig.f_VitalityCost_DIY;
                    }
                    else
                    {
                        m_isMax = true;
                    }

                    break;
                default:
                    // Any other value, including Default, throws.
                    throw new InvalidOperationException("Unexpected power type: " + m_selectType);
            }

            if (m_isMax)
            {
                m_labelBar.text = Localization.Get("满级");
                m_spriteBar.fillAmount = 1;
            }
            else
            {
                m_labelBar.text = string.Format("{0}/{1}", currentExp, maxExp);
                // 1f forces float division, so 80 and 200 give a fill of 0.4.
                m_spriteBar.fillAmount = 1f * currentExp / maxExp;
            }

            type_normal = "circleYellow";
            type_press = "circleBlue";
            m_btnStudyBg.color = Color.white;

            // Equal only when the viewed tab is the one recorded as studying; m_selectType cannot
            // be Default here because the switch throws for it.
            if (m_selectType == m_studyingType) //正在计时的
            {
                m_labelStudy.text = Localization.Get("加速");

                // The countdown runs from remainTime in hours:minutes:seconds.
                m_labelTime.Show(Localization.Get("学习中 {0:D2}:{1:D2}:{2:D2}"), remainTime, true);

                m_labelCost.cachedGameObject.SetActive(false);
            }
            else
            {
                m_labelStudy.text = Localization.Get("学习");

                // Grey marks the button as unusable, because another ability is studying or this
                // one is maxed.
                if (m_babyInfo.isStudy || m_isMax)
                    m_btnStudyBg.color = Color.gray;

                m_labelTime.cachedGameObject.SetActive(false);

                m_labelCost.cachedGameObject.SetActive(true);
                m_labelCost.text = string.Format(Localization.Get("消耗活力值： {0}/{1}"), m_babyInfo.m_nValue, useValues);
            }

            // The selected tab uses the yellow circle and the others use the blue one.
            m_btnPowerLanguage.spriteName = (m_selectType == EBabyAbilityType.EBabyAbilityType_Language)
                ? type_normal
                : type_press;
            m_btnPowerSport.spriteName = (m_selectType == EBabyAbilityType.EBabyAbilityType_Motion)
                ? type_normal
                : type_press;
            m_btnPowerHand.spriteName = (m_selectType == EBabyAbilityType.EBabyAbilityType_DIY)
                ? type_normal
                : type_press;

            // Only the studying ability's small countdown runs, and when it ends it calls
            // StudyFinish; any type that is neither language nor motion falls to the DIY label.
            if (m_babyInfo.isStudy) //如果是有活动的
            {
                if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Language) //语言是正在学习的
                {
                    m_labelTimeLanguage.Show("{0:D2}:{1:D2}:{2:D2}", remainTime, true);
                    m_labelTimeLanguage.onFinished = StudyFinish;
                }
                else if (m_studyingType == EBabyAbilityType.EBabyAbilityType_Motion) //运动了
                {
                    m_labelTimeMonyion.Show("{0:D2}:{1:D2}:{2:D2}", remainTime, true);
                    m_labelTimeMonyion.onFinished = StudyFinish;
                }
                else //动手了
                {
                    m_labelTimeDiy.Show("{0:D2}:{1:D2}:{2:D2}", remainTime, true);
                    m_labelTimeDiy.onFinished = StudyFinish;
                }

                // Tabs and icons that are not studying are greyed, matching the selection lock in
                // the OnClickPower handlers.
                m_btnPowerLanguage.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_Language)
                    ? Color.white
                    : Color.gray;
                m_btnPowerSport.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_Motion)
                    ? Color.white
                    : Color.gray;
                m_btnPowerHand.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_DIY)
                    ? Color.white
                    : Color.gray;

                m_btnPowerLanguageIcon.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_Language)
                    ? Color.white
                    : Color.gray;
                m_btnPowerSportIcon.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_Motion)
                    ? Color.white
                    : Color.gray;
                m_btnPowerHandIcon.color = (m_studyingType == EBabyAbilityType.EBabyAbilityType_DIY)
                    ? Color.white
                    : Color.gray;
            }
            else
            {
                // When not studying, all small countdowns are hidden and every tab and icon is
                // shown in white.
                m_labelTimeLanguage.Hide();
                m_labelTimeMonyion.Hide();
                m_labelTimeDiy.Hide();

                m_btnPowerLanguage.color = Color.white;
                m_btnPowerSport.color = Color.white;
                m_btnPowerHand.color = Color.white;

                m_btnPowerLanguageIcon.color = Color.white;
                m_btnPowerSportIcon.color = Color.white;
                m_btnPowerHandIcon.color = Color.white;
            }
        }

        public void ResetTimeLabel()
        {
            // Called from UI_BabyStudyToolWnd.Hide to undo the offset and red tint applied in
            // OnClickStudy.
            m_labelTime.transform.localPosition = new Vector3(0, -265);
            m_labelTime.label.color = Color.white;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Releases the background loaded in InitWndOnStart; the null check covers a second
            // hide.
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }
    }
}
