/*
 * Friend search filter window: four popup pickers let the player choose sex, minimum age, maximum
 * age and star sign, and OK turns the chosen picker indices into a recommend-friends request. The
 * option lists are built once on awake and pushed into the pickers with default selections, and
 * opening a picker re-sets its content before showing it. On OK the picker indices are mapped back
 * through the same lists, ages become birth-year bounds taken from server time, and a wait
 * indicator is shown. The window stays open until the recommend-friends result arrives, which
 * clears the wait and hides the window.
 */
using System.Collections.Generic;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    // 好友 - 筛选面板
    public class UI_FriendFiltrateWnd : UI_AutoSortDepthWnd
    {
        /// <summary>
        /// The picker for each filter exposes a CenterIndex that OnClickBtnOK reads. That index
        /// lines up with the matching m_List* list built in InitData.
        /// </summary>
        [SerializeField]
        private UI_PopupListView m_ViewSex; // 性别

        [SerializeField]
        private UI_PopupListView m_ViewMinAge; // 最小年龄

        [SerializeField]
        private UI_PopupListView m_ViewMaxAge; // 最大年龄

        [SerializeField]
        private UI_PopupListView m_ViewConstellation; // 星座

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private GameObject m_BtnOK;

        [SerializeField]
        private GameObject m_BtnSex;

        [SerializeField]
        private GameObject m_BtnMinAge;

        [SerializeField]
        private GameObject m_BtnMaxAge;

        [SerializeField]
        private GameObject m_BtnConstellation;

        /// <summary>
        /// Option lists shown in the pickers. OnClickBtnOK maps each picker's CenterIndex back into
        /// these, so a list and its picker must hold the same entries in the same order.
        /// </summary>
        private List<string> m_ListSex;
        private List<string> m_ListMinAge;
        private List<string> m_ListMaxAge;
        private List<string> m_ListConstellation;

        private UIFlag _uiFlag;

        protected override UIFlag UIFlag
        {
            get {
                return UIFlag.ui_friend_filtrate;
            }
        }

        public override void InitWndOnAwake()
        {
            // Button wiring is done once per window instance. InitData then gives every picker its
            // content and default selection.
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnOK).onClick = OnClickBtnOK;
            UIEventListener.Get(m_BtnMinAge).onClick = OnClickBtnMinAge;
            UIEventListener.Get(m_BtnMaxAge).onClick = OnClickBtnMaxAge;
            UIEventListener.Get(m_BtnConstellation).onClick = OnClickBtnConstellation;
            UIEventListener.Get(m_BtnSex).onClick = OnClickBtnSex;

            m_ViewMinAge.onCenterCallback = OnCenterByMinAgeView;
            m_ViewMaxAge.onCenterCallback = OnCenterByMaxAgeView;

            InitData();

            base.InitWndOnAwake();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            // The window closes itself only when this result arrives. That pairs with the wait
            // indicator shown in OnClickBtnOK.
            Messenger<GameMsg_S2C_GetRecommendFriendsResult>.AddListener(Constants.ModEvent.EventID.OnGetRecommendFriendsRes, OnFindRecommendPlayerRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<GameMsg_S2C_GetRecommendFriendsResult>.RemoveListener(Constants.ModEvent.EventID.OnGetRecommendFriendsRes, OnFindRecommendPlayerRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Every picker starts collapsed each time the window is shown. CenterIndex values are
            // not reset here, so earlier choices carry over between showings.
            m_ViewSex.Hide();
            m_ViewMinAge.Hide();
            m_ViewMaxAge.Hide();
            m_ViewConstellation.Hide();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void InitData()
        {
            // sex
            m_ListSex = new List<string>();
            m_ListSex.Add(Localization.Get("All_Unlimit"));     // 不限
            m_ListSex.Add(Localization.Get("All_Sex_Boy"));     // 男
            m_ListSex.Add(Localization.Get("All_Sex_Girl"));    // 女

            // age
            m_ListMinAge = new List<string>();
            m_ListMaxAge = new List<string>();
            // Both age lists hold "15" through "70", which is 56 entries: index 0 is 15 and index
            // 55 is 70.
            for (int i = 15; i <= 70; ++i)
            {
                var age = i.ToString();
                m_ListMaxAge.Add(age);
                m_ListMinAge.Add(age);
            }

            // constellation
            m_ListConstellation = new List<string>();
            m_ListConstellation.Add(Localization.Get("All_Unlimit"));   // 不限
            // Index 0 is the unlimited entry, so sign i (1..12) sits at index i. That index is
            // sent unchanged as m_nConstellation.
            for (int i = 1; i <= 12; ++i)
            {
                m_ListConstellation.Add(Localization.Get(string.Format("All_Constell_{0}", i.ToString())));
            }

            m_ViewMinAge.InitContent(m_ListMinAge);
            m_ViewMaxAge.InitContent(m_ListMaxAge);
            m_ViewConstellation.InitContent(m_ListConstellation);

            m_ViewSex.m_Txt.text = m_ListSex[0];
            m_ViewSex.CenterIndex = 0;

            m_ViewMinAge.m_Txt.text = m_ListMinAge[0];
            m_ViewMinAge.CenterIndex = 0;

            // Max age defaults to the last entry (70) and min age to the first (15), so an
            // untouched filter covers the full range.
            m_ViewMaxAge.m_Txt.text = m_ListMaxAge[m_ListMaxAge.Count - 1];
            m_ViewMaxAge.CenterIndex = m_ListMaxAge.Count - 1;

            m_ViewConstellation.m_Txt.text = m_ListConstellation[0];
            m_ViewConstellation.CenterIndex = 0;
        }

        private void OnClickBtnMinAge(GameObject go)
        {
            // Content is re-set before every Show. The picker's CenterIndex is what OnClickBtnOK
            // later reads.
            m_ViewMinAge.InitContent(m_ListMinAge);
            m_ViewMinAge.Show();
        }

        private void OnClickBtnMaxAge(GameObject go)
        {
            m_ViewMaxAge.InitContent(m_ListMaxAge);
            m_ViewMaxAge.Show();
        }

        private void OnClickBtnConstellation(GameObject go)
        {
            m_ViewConstellation.InitContent(m_ListConstellation);
            m_ViewConstellation.Show();
        }

        private void OnClickBtnSex(GameObject go)
        {
            m_ViewSex.InitContent(m_ListSex);
            m_ViewSex.Show();
        }

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnClickBtnOK(GameObject go)
        {
            // The picker indices fit in a byte: sex is 0..2 and constellation is 0..12.
            var sexIndex = (byte)m_ViewSex.CenterIndex;
            var constellationIndex = (byte)m_ViewConstellation.CenterIndex;

            var strMinAge = m_ListMinAge[m_ViewMinAge.CenterIndex];
            var strMaxAge = m_ListMaxAge[m_ViewMaxAge.CenterIndex];

            // The age strings are always the numbers 15..70 produced by InitData, so byte.Parse
            // succeeds on them.
            byte minAge = byte.Parse(strMinAge);
            byte maxAge = byte.Parse(strMaxAge);

            // The wait indicator stays up until OnFindRecommendPlayerRes clears it.
            UIMessageMgr.ShowMsgWait(true, "");

            var condition = new UnityGMClient.CFindRecommondCondition();
            // Picker order is unlimited, male, female, but the request encodes male as 0, female
            // as 1 and unlimited as 2.
            if (sexIndex == 0) // 不限
            {
                condition.m_nSex = 2;
            }
            else if (sexIndex == 1) // 男
            {
                condition.m_nSex = 0;
            }
            else if (sexIndex == 2) // 女
            {
                condition.m_nSex = 1;
            }
            // Ages become birth-year bounds. With server year Y, ages 20 to 30 give m_nYearMin
            // Y-30 and m_nYearMax Y-20, so the oldest age yields the earliest year.
            condition.m_nYearMin = (ushort)(ClientData.ClientPlayer.Singleton.CurDtServerTime.Year - maxAge);
            condition.m_nYearMax = (ushort)(ClientData.ClientPlayer.Singleton.CurDtServerTime.Year - minAge);
            condition.m_nConstellation = constellationIndex;

            ClientData.ClientFriend.Singleton.GetRecommendFriend(true, condition);
        }

        private void OnFindRecommendPlayerRes(GameMsg_S2C_GetRecommendFriendsResult msg)
        {
            // Any result, whatever its content, clears the wait and closes the window.
            UIMessageMgr.ShowMsgWait(false, "");

            UIManager.HideUIWnd(UIID);
        }

        private void OnCenterByMinAgeView()
        {

        }

        private void OnCenterByMaxAgeView()
        {
             
        }
    }
}
