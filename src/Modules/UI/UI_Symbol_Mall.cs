/*
 * Sticker shop list window. A wrap-content helper reuses a fixed set of row cells, and
 * OnInitializeItem fills row wrapIndex with showList[minIndex]. On the first show every sticker
 * config is copied into listSymbol, and showList is built with unowned stickers first and owned
 * ones last, each part ordered by f_Order. Later shows rerun the search with whatever text is in
 * the input. While the window is enabled, selecting any object not tagged "Top" hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using System.Linq;
using ClientData;

namespace Modules.UI
{
    public class UI_Symbol_Mall : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private UIInput m_InputSearch;

        [SerializeField]
        private GameObject m_BtnSearch;

        [SerializeField]
        private GameObject m_MallItem;

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private UIScrollView m_Sc;

        /// <summary>
        /// Rows are gathered once, in the order PrepareCell returns them, and OnInitializeItem
        /// indexes this list by wrapIndex.
        /// </summary>
        List<UI_MallItem> m_ListSymbolRow = new List<UI_MallItem>();
        List<Item_t_sticker> listSymbol = new List<Item_t_sticker>();
        List<Item_t_sticker> showList = new List<Item_t_sticker>();
        List<int> hadSymbolList = new List<int>();
        private bool m_IsInit = false;
        private bool m_IsSearch = false;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_symbol_mall;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            hadSymbolList = CSingleton<ClientChat>.Singleton.hadSymbolList;
            InitUI();
        }

        new public void Awake()
        {
            base.Awake();
            UIEventListener.Get(m_BtnSearch).onClick = OnClickBtnSearch;
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
        }

        private void InitUI()
        {
            if (m_WrapContentHelp.WasInitPrefab == false)
            {
                List<GameObject> objects = m_WrapContentHelp.PrepareCell(m_MallItem);
                int count = objects.Count;
                for (int i = 0; i < count; i++)
                {
                    UI_MallItem row = objects[i].GetComponent<UI_MallItem>();
                    if (row)
                    {
                        m_ListSymbolRow.Add(row);
                    }
                }
            }

            // Only the first show builds the full list; later shows reuse listSymbol through
            // SearchSymbol.
            if (!m_IsInit)
            {
                InitSymbol();
                m_IsInit = true;
            }
            else
            {
                SearchSymbol();
            }
        }

        void InitSymbol()
        {
            // With fewer than 4 stickers the list fits without scrolling, so the scroll view is
            // turned off.
            if (Config_t_sticker.Singleton.Array.Length < 4)
            {
                m_Sc.enabled = false;
            }
            // This appends to listSymbol, so callers clear both lists first, as SearchSymbol does,
            // to avoid duplicates.
            for (int i = 0; i < Config_t_sticker.Singleton.Array.Length; i++)
            {
                listSymbol.Add(Config_t_sticker.Singleton.Array[i]);
            }
            SortByHad();
            ShowSymbol(true, showList.Count);
        }

        private void ShowSymbol(bool isResetPanel, int listCount)
        {
            m_WrapContentHelp.SetItemRange(listCount);
            // A reset moves the panel and the cells back to the start. An update only refills the
            // cells in place.
            if (isResetPanel)
            {
                m_WrapContentHelp.ResetPanelAndClildPos();
            }
            else
            {
                m_WrapContentHelp.UpdateAllItem();
            }
        }

        void OnEnable()
        {
            UICamera.onSelect += OnSelectCamera;
        }

        void OnDisable()
        {
            UICamera.onSelect -= OnSelectCamera;
        }

        void OnSelectCamera(GameObject selectObj, bool isSelect)
        {
            if(isSelect)
            {
                if (selectObj.CompareTag("Top"))
                    return;
                HideUI();
            }
        }

        public void HideUI()
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // The guard skips cells whose data index is past the end of the list.
            if (showList.Count > minIndex)
            {
                m_ListSymbolRow[wrapIndex].InitUI(showList[minIndex]);
            }
        }

        void SearchSymbol()
        {
            string searchName = m_InputSearch.text;
            // An empty search rebuilds the full owned/unowned ordering from the config.
            if(m_InputSearch.text=="")
            {
                showList.Clear();
                listSymbol.Clear();
                InitSymbol();
                return;
            }
            showList.Clear();

            // Search results keep listSymbol's config order rather than the owned/unowned order.
            foreach(var group in listSymbol)
            {
                // The match is a case-sensitive substring test on the name.
                if(group.f_Name.IndexOf(searchName) != -1)
                {
                    showList.Add(group);
                }
            }
            ShowSymbol(true, showList.Count);
        }

        void SortByHad()
        {
            Item_t_sticker tempGroup = null;
            List<Item_t_sticker> tempList = new List<Item_t_sticker>();

            // For example, with groups 1, 2 and 3 and owned list [2], showList first gets 1 and 3
            // sorted by f_Order, and then 2 is appended after them.
            showList.AddRange(listSymbol.Where(x => !hadSymbolList.Any(x2 => x.f_GroupID == x2)).ToList());
            showList.Sort(new MallItemComparer());

            for (int i = 0; i < hadSymbolList.Count; i++)
            {
                // An owned ID with no config entry has no sticker to list, and is left out.
                tempGroup = listSymbol.Find(t => t.f_GroupID == hadSymbolList[i]);
                if (tempGroup != null)
                {
                    tempList.Add(tempGroup);
                }
            }
            tempList.Sort(new MallItemComparer());

            showList.AddRange(tempList);
        }

        void OnClickBtnSearch(GameObject go)
        {
            SearchSymbol();
            m_IsSearch = true;
        }

        private void OnClickBtnClose(GameObject go)
        {
            HideUI();
        }
    }

    /// <summary>
    /// Orders by f_Order, which must parse as an int; equal values compare as 0.
    /// </summary>
    public class MallItemComparer : IComparer<Item_t_sticker>
    {
        /// <summary>
        /// Each call parses both strings, so "3" against "10" gives -1 as a numeric comparison, not
        /// as a string comparison.
        /// </summary>
        public int Compare(Item_t_sticker x, Item_t_sticker y)
        {
            if (int.Parse(x.f_Order)>int.Parse(y.f_Order))
            {
                return 1;
            }
            return int.Parse(x.f_Order) < int.Parse(y.f_Order) ? -1 : 0;
        }
    }
}
