/*
 * Growth guide window with tag tabs and a scrolling list. On show it subscribes to
 * "GuideGrowth_SelectTag", builds the tabs, and broadcasts the remembered tag (or the minimum tag)
 * so that SelectTag runs through the messenger. SelectTag stores the tag in
 * CommonFunJump.guideGrowthTagIndex, updates tab states, loads that tag's config rows and starts a
 * coroutine that prepares cells and sets the list range. The wrap helper then calls
 * OnInitializeItem to fill each visible cell. The listener is removed on hide, and closing resets
 * the remembered tag to the minimum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_GuideGrowthWnd : UIWndBase
    {
        [SerializeField] GameObject closeBtn;
        [SerializeField] UIGrid tagGrid;
        [SerializeField] GuideGrowthTagItem tagItem;
        [SerializeField] GameObject prefabCell;
        [SerializeField] UIWrapContentHelper cellContent;

        /// <summary>
        /// Number of rows for the selected tag; it bounds both the wrap range and OnInitializeItem.
        /// </summary>
        private int nowInfoCount = 0;
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_guide_growth;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            cellContent.onInitItem = OnInitializeItem;
        }

        protected override void Start()
        {
            base.Start();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Must be registered before ShowAllTag, whose broadcast is what fills the list.
            Messenger<uint>.AddListener("GuideGrowth_SelectTag", SelectTag);
            
            ShowAllTag();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<uint>.RemoveListener("GuideGrowth_SelectTag", SelectTag);
        }

        private void SelectTag(uint type)
        {
            CommonFunJump.guideGrowthTagIndex = type;
            for (int i = 0, max = allTag.Count; i < max; ++i)
                allTag[i].SetTagStateByType(type);
            CurrList = Config_t_guidance_of_growth.Singleton.GetConfigListByType(type);
            nowInfoCount = CurrList.Count;
            // The coroutine runs on UICoroutine.uiCoroutine rather than on this window.
            UICoroutine.uiCoroutine.StartCoroutine(RefreshPanelInfo(true));
        }
        List<GuideGrowthTagItem> allTag = new List<GuideGrowthTagItem>();
        List<GuideItem> listContentCell = new List<GuideItem>();
        List<Item_t_guidance_of_growth> CurrList = new List<Item_t_guidance_of_growth>();
        private void ShowAllTag()
        {
            if (allTag.Count == 0)
            for (int i = 0, max = Config_t_guidance_of_growth.Singleton.tagDataList.Count; i < max; ++i)
            {
                // Tabs are created on the first show only and reused on later opens.
                GameObject cell = NGUITools.AddChild(tagGrid.gameObject, tagItem.CachedObj);
                GuideGrowthTagItem tempTagItem = cell.GetComponent<GuideGrowthTagItem>();
                if (null != tempTagItem)
                {
                    tempTagItem.InitInfo(Config_t_guidance_of_growth.Singleton.tagDataList[i]);
                    allTag.Add(tempTagItem);
                }

            }
            // Zero means no tag is remembered, so the smallest tag type is used.
            if (CommonFunJump.guideGrowthTagIndex == 0)
            {
                CommonFunJump.guideGrowthTagIndex = Config_t_guidance_of_growth.Singleton.minTagType;
            }
            Messenger<uint>.Broadcast("GuideGrowth_SelectTag", CommonFunJump.guideGrowthTagIndex);
        }

        private void ClickCloseBtn(GameObject go)
        {
            // Resets the remembered tag so the next open starts on the first tab.
            CommonFunJump.guideGrowthTagIndex = Config_t_guidance_of_growth.Singleton.minTagType;
            UIManager.HideUIWnd(UIID);
        }

        IEnumerator RefreshPanelInfo(bool isResetPanel)
        {
            // Cells are prepared once. listContentCell keeps the prepared order, so a wrapIndex
            // maps to the matching cell.
            if (!cellContent.WasInitPrefab)
            {
                List<GameObject> tempList = cellContent.PrepareCell(prefabCell);

                for (int i = 0, max = tempList.Count; i < max; ++i)
                {
                    GuideItem item = tempList[i].GetComponent<GuideItem>();
                    listContentCell.Add(item);
                }
            }
            
            // Waits one frame after cell creation before setting the range and positions.
            yield return null;

            cellContent.SetItemRange(nowInfoCount);

            // SelectTag always passes true, so a tag change scrolls the panel back to its start.
            if (isResetPanel)
            {
                cellContent.ResetPanelAndClildPos();
            }
            else
            {
                cellContent.ResetChildPositions();
            }
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is used as the row index and wrapIndex as the cell. With 5 rows and
            // minIndex 7, the cell is left as it was.
            if (minIndex < nowInfoCount)
            {
                listContentCell[wrapIndex].InitInfo(CurrList[minIndex]);
            }
        }
    }

}
