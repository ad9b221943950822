/*
 * Runs a quick-select window for motion cards, split into tabs by motion type. Showing the window
 * resets the filter to walking motions and selects tab 1. When the window is ready,
 * RefreshItemList builds one row per configured motion of the current type: owned bag items where
 * they exist, and zero-count placeholders otherwise. It hands these rows to an NGUI wrap content,
 * which fills item controls through UpdateContentItems. Closing plays the slide-out tween and
 * hides the window 0.4 seconds later, and JudgeUseCard applies or clears a card in the current
 * cloth group.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using ClientData;
using EConfig;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_QuickMotionWnd : UIWndBase
    {
        [SerializeField]
        private MotionQuickItemCtrl[] actionCardCtrlArray = null;

        [SerializeField]
        private GameObject closeUIBtn = null;
        [SerializeField]
        private BackAndForthWindow tweenPos;

        [SerializeField]
        private UIWrapContent wrapContent;

        [SerializeField]
        private UI_TagManager tagManager;

        [SerializeField]
        private GameObject tagWalk;
        [SerializeField]
        private GameObject tagRun;
        [SerializeField]
        private GameObject tagFly;
        [SerializeField]
        private UIGrid gridTag;

        /// <summary>
        /// Filter for the current tab; OnShowWnd resets it and OnChangeTag derives it from the tab
        /// index.
        /// </summary>
        private ItemBagFilter_Special motionType;

        /// <summary>
        /// Rows for the wrap content, in configuration order; motions missing from the bag appear
        /// as created items with Count 0.
        /// </summary>
        private List<ClientItemData> currActCardCfgList;

        private Dictionary<uint, ClientItemData> currMotionkDic;

        private UIPanel panel = null;

        private bool isfirstRefresh = false;


        ////////////////////////////////////////////////////////////
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_motion_quick;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeUIBtn).onClick = ClickCloseUIBtn;
            tagManager.onChooseHandle += OnChangeTag;
            // The wrap content calls UpdateContentItems whenever it needs a row filled; the
            // handler is registered once, on awake.
            wrapContent.onInitializeItem = UpdateContentItems;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            motionType = ItemBagFilter_Special.Motion_Walk;
            isfirstRefresh = true;
            if (null != tweenPos)
            {
                tweenPos.Show();
            }
            tagManager.SetSelectedIndex(1);
            gridTag.Reposition();
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            RefreshItemList();
        }

        ////////////////////////UI event///////////////////////////
        private void ClickCloseUIBtn(GameObject go)
        {
            HidePanel();
        }

        public void HidePanel()
        {
            if (null != tweenPos)
            {
                tweenPos.Hide();
            }
            // The 0.4 second delay lets the slide-out tween play before the window is hidden;
            // Invoke finds HideGameObj by name, so renaming that method stops the window from
            // closing.
            Invoke("HideGameObj", 0.4f);
        }

        void HideGameObj()
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnChangeTag(int index)
        {
            // The filter is the tab index plus 4, cast through byte; for example, tab 1 gives
            // filter value 5, so the tab order has to line up with the enum values.
            motionType = (ItemBagFilter_Special)(byte)(index + 4);
            RefreshItemList();
        }

        private void RefreshItemList()
        {
            // Both collections are created on the first refresh, then reused and cleared on every
            // later refresh.
            if (null == currActCardCfgList)
            {
                currActCardCfgList = new List<ClientItemData>();
                currMotionkDic = new Dictionary<uint, ClientItemData>();
            }
            panel = wrapContent.gameObject.GetComponentInParent<UIPanel>();
            // Returns the scroll view to its starting position by zeroing the panel's local
            // position and clip offset.
            ResetScView(panel);
            currActCardCfgList.Clear();
            currMotionkDic.Clear();
            List<ClientItemData> motionList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfSpecial(motionType);
            List <Item_t_motion> showList = Config_t_motion.Singleton.GetMotions(motionType);
            for (int i = 0; i < showList.Count; i++)
            {
                // Every bag entry with this item ID is added, so an owned motion held in several
                // bag entries gets several rows.
                List<ClientItemData> cardCfgData = motionList.FindAll(s => { return s.ItemID == showList[i].f_id; });
                if (cardCfgData.Count > 0)
                {
                    currActCardCfgList.AddRange(cardCfgData);
                }
                else
                {
                    // Motions the player lacks still get a row, built from the config ID with
                    // Count forced to 0, which UpdateContentItems passes on as not owned.
                    ClientItemData data = ClientItemData.CreateItem(showList[i].f_id);
                    data.Count = 0;
                    currActCardCfgList.Add(data);
                }
            }
            // Rows are deactivated and their controls cleared before UpdateAllItem, so controls
            // left from the previous tab do not keep old data.
            NGUITools.SetActiveChildren(wrapContent.gameObject, false);
            ClearItemIcon();
            if (null != currActCardCfgList)
            {
                wrapContent.minIndex = 0;
                wrapContent.maxIndex = currActCardCfgList.Count;
                wrapContent.UpdateAllItem();
            }
        }

        private void ResetScView(UIPanel panel)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }

        ///wrapContent Update Item
        private void UpdateContentItems(GameObject go, int wrapIndex, int realIndex)
        {
            MotionQuickItemCtrl ctrl = go.GetComponent<MotionQuickItemCtrl>();
            // Objects without a control, and rows past the end of the list, are left untouched.
            if (null == ctrl || currActCardCfgList == null || currActCardCfgList.Count <= realIndex)
            {
                return;
            }
            // The bounds check and the data read both use realIndex, the list index.
            ctrl.InitUI(currActCardCfgList[realIndex], currActCardCfgList[realIndex].Count != 0, this);
        }

        private void ClearItemIcon()
        {
            MotionQuickItemCtrl[] ctrls = wrapContent.GetComponentsInChildren<MotionQuickItemCtrl>();
            if (ctrls != null)
            {
                for (int i = 0; i < ctrls.Length; i++)
                {
                    ctrls[i].Clear();
                }
            }
        }

        /// <summary>
        /// If the card's item is already in the current cloth group, 0 is passed for its cloth slot
        /// instead of its SingleID. Either way, the changed group data goes to UpdateClothGroup.
        /// </summary>
        public static void JudgeUseCard(ClientItemData config)
        {
            if (CSingleton<ClientClothGroups>.Singleton.IsInCurrentClothGroup(config.ItemID))
            {
                CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(0, (ItemCloth_3rdType)config.GetClothPos()));
                return;
            }
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(config.SingleID, (ItemCloth_3rdType)config.GetClothPos()));
        }
    }
}
