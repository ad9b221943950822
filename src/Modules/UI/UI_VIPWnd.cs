/*
 * Hosts the VIP and recharge screen and shows one of four widgets at a time, chosen by tag index
 * or by the Widget passed as ExData. SwitchWidget is the single path for a change of widget. It
 * toggles each widget's Show flag, resets the chosen one, refreshes the VIP header, moves the
 * header pieces for that layout and syncs the tag bar. While registered, the "OnRefreshVIPInfo"
 * message reruns the header refresh. Closing goes back to PreUIID through UIManager instead of
 * hiding in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
using NHttpData;
using UnityGMProtocol;

using Analysis;

namespace Modules.UI
{
    /// <summary>
    /// VIP和充值界面
    /// </summary>
    public class UI_VIPWnd : UI_AutoSortDepthWnd, ILittleRedPointable
    {
        /// <summary>
        /// The enum values double as tag indices: SwitchWidget passes (int)target to the tag bar,
        /// and the tag handler maps indices 0 to 3 back to these values. The declaration order must
        /// match the tag order.
        /// </summary>
        public enum Widget
        {
            Recharge,
            VipPrivilege,
            MonthCard,
            Recharge_Official,
        }

        [SerializeField]
        GameObject m_btnClose;

        [SerializeField]
        UI_TagManager m_tagManager;//标签栏

        [SerializeField]
        UITexture m_textureVague;//模糊背景UI

        [SerializeField]
        GameObject m_ObjVip;//Vip图标

        [SerializeField]
        UILabel m_vipLevel;//人物VIP等级

        [SerializeField]
        UISlider m_vipBar;//VIP界面VIP等级进度条

        [SerializeField]
        UILabel m_labelNextGem;//下一等级文本

        [SerializeField]
        UILabel m_labelNextLevel;//距离下一个VIP等级所需金额text

        [SerializeField]
        UILabel m_labelCurProgress;//距离下一个VIP等级还需充值金额

        [SerializeField]
        UI_VipPrivilegeWidget m_vipPrivilegeWidget;

        [SerializeField]
        UI_RechargeWidget m_rechargeWidget;//充值界面

        [SerializeField]
        UI_VIPMonthCardWnd m_monthCardWnd;//月卡

        [SerializeField]
        UI_RechargeWidget_CN_activity m_rechargeWidget_CN_activity;//国服限时福利礼包

        [SerializeField]
        GameObject m_root_VIPCorwn;

        [SerializeField]
        GameObject m_root_VIPProgressBar;

        [SerializeField]
        GameObject m_root_VIPHints;

        /// <summary>
        /// This initial value is replaced on every show, because OnShowWnd always calls
        /// SwitchWidget.
        /// </summary>
        private Widget m_currentWidget = Widget.VipPrivilege;

        /// <summary>
        /// Local positions for the header crown, progress bar and hints in the Recharge layout. The
        /// three fields below hold the VipPrivilege layout.
        /// </summary>
        private Vector3 v_VIPCorwn_Recharge = new Vector3(-176, 72, 0);

        private Vector3 v_VIPProgressBar_Recharge = new Vector3(-62, 34, 0);

        private Vector3 v_VIPHints_Recharge = new Vector3(-100, -160, 0);


        private Vector3 v_VIPCorwn_VipPrivilege = new Vector3(244, 90, 0);

        private Vector3 v_VIPProgressBar_VipPrivilege = new Vector3(-75, -32.1f, 0);
        
        private Vector3 v_VIPHints_VipPrivilege = new Vector3(0f, -231.7f, 0);


        public UI_RechargeWidget RechargeWidget
        {
            get { return m_rechargeWidget; }
        }

        public UI_VIPMonthCardWnd MonthCardWnd
        {
            get { return m_monthCardWnd; }
        }

        public UI_RechargeWidget_CN_activity RechargeWidget_CN_activity
        {
            get { return m_rechargeWidget_CN_activity; }
        }

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_vip; }
        }

        /// <summary>
        /// Opens the window through UIManager and passes the widget as ExData. Recharge is the
        /// default.
        /// </summary>
        public static void Create(Widget defaultWidget = Widget.Recharge)
        {
            UIManager.ShowUISync(UIFlag.ui_vip, defaultWidget);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            //绑定关闭界面按钮
            UIEventListener.Get(m_btnClose).onClick = this.OnClickClose;
            m_tagManager.onChooseHandle += m_tagManager_onChooseHandle;
            // The cell of the last tag is hidden, so that tab has no visible button on the tag
            // bar.
            m_tagManager.TagArray[m_tagManager.TagArray.Count - 1].m_Cell.gameObject.SetActive(false);
            //安全区组件
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency_New/Panel_33/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            Transform transform = this.transform.Find("UI_CommonCurrency_New/Panel_33/Anchor_TR");
            // Only the top currency background is listed as an exception for the right-hand safe
            // area.
            int eSafeArea = (int)ESafeArea.Right;
            List<string> safeAreaUnsafeArea = new List<string>();
            safeAreaUnsafeArea.Add("CurrencyRoot/Sprite_TopCurrencyBG");
            SafeArea.AddComponent(transform, (ESafeArea)eSafeArea, safeAreaUnsafeArea, false, ESafeAreaOffset.All);
        }

        /// <summary>
        /// 标签页切换
        /// </summary>
        /// <param name="index"></param>
        void m_tagManager_onChooseHandle(int index)
        {
            // Indices outside 0 to 3 throw, so a tag bar with more entries than Widget values
            // fails here.
            switch (index)
            {
                case 0:
                    this.SwitchWidget(Widget.Recharge);
                    break;
                case 1:
                    this.SwitchWidget(Widget.VipPrivilege);
                    break;
                case 2:
                    this.SwitchWidget(Widget.MonthCard);
                    break;
                case 3:
                    this.SwitchWidget(Widget.Recharge_Official);
                    break;
                default:
                    throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// 关闭按键事件
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            Hide();
        }

        /// <summary>
        /// 隐藏该界面
        /// </summary>
        void Hide()
        {
            // Returns to the previous window by showing PreUIID and passing this window's UIID.
            UIManager.ShowUISync(PreUIID, UIFlag.none, true, null, UIID);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // This listener must be removed in RemoveMessage. Otherwise UpdateVIPInfo would keep
            // running after the window stops listening.
            Common.Messenger.Messenger.AddListener("OnRefreshVIPInfo", UpdateVIPInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("OnRefreshVIPInfo", UpdateVIPInfo);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="wndData"></param>
        public override void OnShowWnd(UIWndData wndData)
        {
            // If ExData is absent the window opens on Recharge. If ExData is present it is unboxed
            // directly to Widget.
            Widget widget = Widget.Recharge;
            if (wndData.ExData != null)
            {
                widget = (Widget)wndData.ExData;
            }
            // The base show runs before SwitchWidget, so the widgets are reset after the base
            // setup.
            base.OnShowWnd(wndData);
            SwitchWidget(widget);
            //构造显示界面时上一个界面截图模糊背景
            m_textureVague.mainTexture = UI_VagueBackgroundWnd.GetVagueScreenShot(base.gameObject);
            //增加充值界面进入的埋点
            Analysis.AnalysisManager.TrackCommonEvent(Analysis.AnalysisEventType.ENTER_RECHARGE_MALL);
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        /// <param name="target"></param>
        void SwitchWidget(Widget target)
        {
            // Shows exactly one of the privilege, recharge, month card and official recharge
            // widgets.
            m_currentWidget = target;

            // Exactly one Show flag is true for a valid Widget value. For an unknown value all
            // four widgets are hidden and the method logs and returns before the header is
            // refreshed.
            bool showPrivilege = target == Widget.VipPrivilege;
            bool showRecharge = target == Widget.Recharge;
            bool showWidget_Official = target == Widget.Recharge_Official;
            this.m_vipPrivilegeWidget.Show = showPrivilege;
            this.m_rechargeWidget.Show = showRecharge;
            this.m_rechargeWidget_CN_activity.Show = showWidget_Official;
            this.m_monthCardWnd.Show = target == Widget.MonthCard;
            switch (target)
            {
                case Widget.VipPrivilege:
                    this.m_ObjVip.SetActive(true);
                    // A player at VIP 0 sees the VIP 1 privileges, because the level is clamped to
                    // a minimum of 1.
                    uint curVipLevel = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
                    if (curVipLevel < 1)
                    {
                        curVipLevel = 1;
                    }
                    this.m_vipPrivilegeWidget.Reset(curVipLevel);
                    break;
                case Widget.Recharge:
                    this.m_ObjVip.SetActive(true);
                    m_rechargeWidget.Reset();
                    break;
                case Widget.MonthCard:
                    this.m_ObjVip.SetActive(false);
                    m_monthCardWnd.Reset();
                    break;
                case Widget.Recharge_Official:
                    this.m_ObjVip.SetActive(true);
                    m_rechargeWidget_CN_activity.Reset();
                    break;
                default:
                    UnityEngine.Debug.LogError("Unexpected Widget: " + target.ToString());
                    return;
            }
            UpdateVIPInfo();
            SetVIPInfoUIStyle(target);
            // The tag bar is updated last, using the enum value as the index.
            m_tagManager.SetSelectedIndex((int)target);
        }

        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {

            // Adds one red point to the month card tag, index 2. Its display is decided by
            // ShowRedPoint_MonthCard.
            yield return new LittleRedPoint(eFuncOpenKey.Recharge, m_tagManager.TagArray[2].m_Cell.transform, 100, new Vector3(50, 0, 0), LittleRedPointHelper.ShowRedPoint_MonthCard);
        }

        /// <summary>
        /// 更新VIP信息
        /// </summary>
        void UpdateVIPInfo()
        {
            ushort curVipLevel = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
            // The header shows growth toward the next level. At VIP 0 it reads the config for
            // level 1.
            int nextLevel = curVipLevel + 1;
            Item_t_vip nextConfig =  Config_t_vip.Singleton.GetConfig((uint)nextLevel);
            m_vipLevel.text = "VIP" + curVipLevel.ToString();
            if (nextConfig != null)
            {
                // need is the remaining growth. With growth 300 and a next threshold of 1000, the
                // bar is at 0.3, the progress reads "300/1000" and need is 700.
                uint need = nextConfig.f_GrowthValue - CSingleton<ClientVIP>.Singleton.VIPInfo.m_nGrowth;
                this.m_vipBar.value = (float)CSingleton<ClientVIP>.Singleton.VIPInfo.m_nGrowth / nextConfig.f_GrowthValue;
                this.m_labelCurProgress.text = string.Format("{0}/{1}", CSingleton<ClientVIP>.Singleton.VIPInfo.m_nGrowth, nextConfig.f_GrowthValue);
                this.m_labelNextGem.text = need.ToString();
                this.m_labelNextLevel.text = string.Format(Localization.Get("[FFFFFFFF]即可成为[-][FBA063FF] VIP{0} [-]特权用户[-]"), nextLevel);
            }
            else
            {
                // When no next-level config exists, the bar is filled and the parent of the
                // next-gem label is hidden.
                this.m_vipBar.value = 1;
                m_labelNextGem.transform.parent.gameObject.SetActive(false);
                
            }

            
            // This runs on every header refresh, whichever widget is showing.
            this.m_vipPrivilegeWidget.SetSuperGiftBuyBtnState();
        }

        /// <summary>
        /// VIP信息界面显示样式
        /// </summary>
        /// <param name="style"></param>
        void SetVIPInfoUIStyle(Widget style)
        {
            // Recharge and VipPrivilege move the crown, bar and hints to their stored positions.
            // MonthCard hides the VIP object. Recharge_Official falls to default and leaves the
            // pieces where the previous style put them.
            switch (style)
            {
                case Widget.Recharge:
                    this.m_ObjVip.SetActive(true);
                    this.m_root_VIPCorwn.transform.localPosition = v_VIPCorwn_Recharge;
                    this.m_root_VIPProgressBar.transform.localPosition = v_VIPProgressBar_Recharge;
                    this.m_root_VIPHints.transform.localPosition = v_VIPHints_Recharge;
                    break;
                case Widget.VipPrivilege:
                    this.m_ObjVip.SetActive(true);
                    this.m_root_VIPCorwn.transform.localPosition = v_VIPCorwn_VipPrivilege;
                    this.m_root_VIPProgressBar.transform.localPosition = v_VIPProgressBar_VipPrivilege;
                    this.m_root_VIPHints.transform.localPosition = v_VIPHints_VipPrivilege;
                    break;
                case Widget.MonthCard:
                    this.m_ObjVip.SetActive(false);
                    break;
                default:
                    break;
            }

        }
    }
}
