/*
 * Popup listing newly completed achievements. OnShowWnd takes the list from wndData.ExData, clones
 * one item per entry into a grid, and starts a 10 second countdown. Lists of up to three entries
 * go into grid and longer ones into gridLeft; only the grid in use is active. The close button, a
 * click on the container, or the end of the countdown closes the window, and hiding it hides every
 * clone.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 成就达成界面
    /// </summary>
    public class UI_AchievementAchieveWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private GameObject closePanelBtn;//关闭
        [SerializeField] private GameObject SVContainer;//容器

        [SerializeField] private UIGrid grid;
        [SerializeField] private UIGrid gridLeft;

        [SerializeField] private UI_AchievementAchieveItem cellPrefab;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_achievement_achieve;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Hides the template so that only clones show.
            cellPrefab.HideUI();
            UIEventListener.Get(closePanelBtn).onClick = OnClickCloseBG;
            UIEventListener.Get(SVContainer).onClick = OnClickCloseBG;
        }

        private void OnClickCloseBG(GameObject go)
        {
            Close();
        }

        List<UI_AchievementAchieveItem> ListItemInfo = new List<UI_AchievementAchieveItem>();
        List<AchievementItemInfo> CurrAchInfoList = new List<AchievementItemInfo>();

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Without ExData, the previous list is kept.
            if(wndData != null && wndData.ExData != null)
            {
                CurrAchInfoList = wndData.ExData as List<AchievementItemInfo>;
            }
            ListItemInfo.Clear();
            RefreshPanel();
            totalTime = 10f;
        }

        private void RefreshPanel()
        {
            UI_AchievementAchieveItem item = null;
            // The choice depends on count: 3 entries use grid, and 4 use gridLeft.
            UIGrid currGrid = CurrAchInfoList.Count <= 3 ? grid : gridLeft;
            grid.gameObject.SetActive(CurrAchInfoList.Count <= 3);
            gridLeft.gameObject.SetActive(CurrAchInfoList.Count > 3);
            for (int i = 0, count = CurrAchInfoList.Count; i < count; i++)
            {
                item = cellPrefab.Clone(currGrid.gameObject);
                if (null != item)
                {
                    item.ShowUI(CurrAchInfoList[i]);
                    ListItemInfo.Add(item);
                }
            }
            // Asks the chosen grid to lay out the new clones.
            currGrid.repositionNow = true;
        }


        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for(int i = 0,count = ListItemInfo.Count;i<count;i++)
            {
                ListItemInfo[i].HideUI();
            }
        }

        float totalTime = 10f;
        void Update()
        {
            // Unscaled time keeps the countdown running even when Time.timeScale is 0. OnShowWnd
            // resets it to 10 seconds on each show.
            totalTime -= Time.unscaledDeltaTime;
            if(totalTime <= 0)
            {
                Close();
            }
        }
    }
}
