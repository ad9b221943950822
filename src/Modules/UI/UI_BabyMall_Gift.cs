/*
 * Runs the baby mall gift page: a looping carousel of gift goods, a live costume preview on the
 * shown baby, and a grid of possible rewards for the centered gift. Show loads and sorts the goods
 * for a sex, installs OnWarpContentInitItem to bind cells, and resets the scroll panel. LateUpdate
 * shrinks cells by their distance from the center marker. When the carousel centers a different
 * goods, OnChildCenter calls ShowDropItemCell, which starts the CreateRoleModel coroutine to dress
 * the baby and refills the reward rows from the gift's drop tables. Hide restores the default
 * clothes and clears the preview state.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using UI_CurrencyTips;
using UnityEngine;

namespace Modules.UI
{
    public class UI_BabyMall_Gift : MonoBehaviour
    {
        #region Member
        
        // ui component
        [SerializeField] private GameObject root;
        [SerializeField] private UIWrapContent wrapContent;    
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private Transform centerTrans;
        /// <summary>
        /// Feeds the reward rows under the carousel; its onInitItem is wired in Start and its row
        /// cells are created only on the first ShowDropItemCell call.
        /// </summary>
        [SerializeField] private UIWrapContentHelper warpRewardItemHelper;    
        [SerializeField] private GameObject prefabRewardItemRow;
        [SerializeField] private GameObject itemArrow;
        
        // ui data
        [SerializeField] private float minScale = 0.9f;
        private Baby.Baby currBabyModel;
        private List<ClientGoodsData> giftListData = new List<ClientGoodsData>();
        private ClientData.Sex_Type curSexType;
        private UI_BabyMallWnd m_BabyMallWnd;
        /// <summary>
        /// One cell per child of the wrap content, in child order, filled in Start and walked every
        /// frame by UpdateCellScale while shown.
        /// </summary>
        private UI_Cell_BabyMallGiftGoods[] giftGoodsArray;
        private List<UI_Cell_BabyMallGiftRewardRow> rewardRows = new List<UI_Cell_BabyMallGiftRewardRow>();
        private List<GameHelper.RewardItem> rewardItemList = new List<GameHelper.RewardItem>();
        
        
        private UICenterOnChild centerChild;
        private int childCount;
        
        private float maxDistance;
        /// <summary>
        /// When non-zero, the next fresh Show puts the goods with this item ID first and then sets
        /// it back to zero, so it affects one opening only.
        /// </summary>
        public static uint FirstShowItemID = 0;
        [HideInInspector]public bool IsSelf;
        private bool isShow;
        private float tempDistance;
        private bool isLoadModel = false;
        /// <summary>
        /// Data index of the last centered goods; Show reuses it to refresh the preview when
        /// already open, and Hide resets it to 0.
        /// </summary>
        private int centerIndex = 0;
        /// <summary>
        /// Item ID whose preview is applied now; OnChildCenter skips the refresh when the centered
        /// goods has this ID, and Hide resets it so the next center always refreshes.
        /// </summary>
        private uint curShowItemID = 0;
        /// <summary>
        /// Scratch value written by OnWarpContentInitItem; unrelated to the parameter of the same
        /// name in CreateRoleModel.
        /// </summary>
        private int dataIndex;
        private int dataCount;
        #endregion

        public bool IsShow
        {
            get { return isShow; }
        }


        #region Ui Event
        void Start()
        {
            warpRewardItemHelper.onInitItem = OnInitializeRewardItem;
        
            centerChild = wrapContent.GetComponent<UICenterOnChild>();
            centerChild.onCenter = OnChildCenter;
            
            Transform childTransform = wrapContent.transform;
            childCount = childTransform.childCount;
            // One item width is the distance at which a cell reaches minScale.
            maxDistance = wrapContent.itemSize;
            giftGoodsArray = new UI_Cell_BabyMallGiftGoods[childCount];
            for (int cnt = 0; cnt < childCount; cnt++)
            {
                giftGoodsArray[cnt] = childTransform.GetChild(cnt).GetComponent<UI_Cell_BabyMallGiftGoods>();
            }
        }

        void LateUpdate()
        {
            if (isShow)
            {
                UpdateCellScale();
            }
        }
        
        #endregion

        #region Public Method
        /// <summary>
        /// Scale falls linearly from 1 at the center marker to minScale at maxDistance or beyond.
        /// Example: itemSize 200, minScale 0.9, a cell 100 away gives Clamp01(0.5) = 0.5 and scale
        /// 0.95; a cell 300 away clamps to 1 and gets 0.9.
        /// </summary>
        private void UpdateCellScale()
        {
            for (int cnt = 0; cnt < childCount; cnt++)
            {
                tempDistance = Vector3.Distance(centerTrans.InverseTransformPoint(giftGoodsArray[cnt].cachedTransform.position),
                    centerTrans.localPosition);

                giftGoodsArray[cnt].cachedTransform.localScale = Vector3.one *
                                 Mathf.Lerp(1.0f, minScale, Mathf.Clamp01(tempDistance / maxDistance));
            }
        }

        public void Show(ClientData.Sex_Type sexType, UI_BabyMallWnd babyMallWnd, Baby.Baby currShowBaby)
        {
            m_BabyMallWnd = babyMallWnd;
            currBabyModel = currShowBaby;
            // Captured before isShow is set, so the preview refresh at the end runs only when the
            // page was already open.
            bool wasShow = isShow;
            if (!isShow)
            {
                curSexType = sexType;
                // Cells read IsSelf to tint their buy button.
                IsSelf = sexType == m_BabyMallWnd.SelectedSex;
                isShow = true;
                root.SetActive(true);
                giftListData = ClientMall.Singleton.GetBabyGiftGoods(MallFilter_Recommend.Gift, sexType, true);
                ClientMall.Singleton.SortGoodsByType(ref giftListData, eMallGoodsSortType.DefaultSort);

                // This comparator ranks the wanted item first and orders all other goods by
                // SortIndex, replacing the DefaultSort order for this opening.
                if (FirstShowItemID != 0)
                {
                    giftListData.Sort((a, b) =>
                    {
                        if (a.ItemID == FirstShowItemID)
                            return -1;
                        else if(b.ItemID == FirstShowItemID)
                            return 1;
                        else return a.SortIndex.CompareTo(b.SortIndex);
                    });
                    FirstShowItemID = 0;
                }
            
                dataCount = giftListData.Count;
                // OnWarpContentInitItem takes a modulo by dataCount, so it is installed only when
                // there is at least one goods.
                if (dataCount > 0)
                {
                    wrapContent.onInitializeItem = OnWarpContentInitItem;
                }
            
                // The arrow appears only when there are more than three goods.
                itemArrow.SetActive(dataCount>3 );
            }
            else
            {
                curSexType = sexType;
                IsSelf = sexType == m_BabyMallWnd.SelectedSex;
                giftListData = ClientMall.Singleton.GetBabyGiftGoods(MallFilter_Recommend.Gift, sexType, true);
                ClientMall.Singleton.SortGoodsByType(ref giftListData, eMallGoodsSortType.DefaultSort);
                dataCount = giftListData.Count;
                // Cleared first so that a sex with no goods leaves no handler bound to the old
                // list.
                wrapContent.onInitializeItem = null;
                if (dataCount > 0)
                {
                    wrapContent.onInitializeItem = OnWarpContentInitItem;
                }
            }
            
            // Resets clip offset, panel position, spring and momentum so the list starts from its
            // origin before WrapContent rebinds the cells.
            var clipOffset = scrollView.panel.clipOffset;
            clipOffset.x = 0;
            clipOffset.y = 0;
            scrollView.panel.clipOffset = clipOffset;
            scrollView.panel.cachedTransform.localPosition = Vector3.zero;
            scrollView.DisableSpring();
            scrollView.currentMomentum = Vector3.zero;

            wrapContent.SortBasedOnScrollMovement();
            wrapContent.WrapContent();
            
            // On a fresh open the preview comes from the onCenter callback instead; this call
            // covers a sex switch while open.
            if (wasShow)
            {
                ShowDropItemCell(centerIndex, m_BabyMallWnd, currShowBaby);
            }
        }

        /// <summary>
        /// A request made while another load is running is dropped, not queued, because isLoadModel
        /// stays true until the costume change finishes.
        /// </summary>
        System.Collections.IEnumerator CreateRoleModel(int dataIndex, UI_BabyMallWnd babyMallWnd, Baby.Baby currShowBaby)
        {
            if (!isLoadModel)
            {
                isLoadModel = true;

                UIMessageMgr.ShowMsgWait(true, "");
                var babyData = ClientBaby.Singleton.GetBabyByID(babyMallWnd.ShowingBabyID);
                uint imageId = babyData.modelId;
                List<uint> tempEquipList = new List<uint>();
                // An out-of-range index leaves the list empty, so the baby gets ChangeAllCostume
                // with no items.
                if (dataIndex >= 0 && dataIndex < giftListData.Count)
                {
                    var giftData = Config_t_gift.Singleton.GetConfig(giftListData[dataIndex].ItemID);
                    // Boy uses the M preview field and any other sex the F field; each
                    // '|'-separated entry is parsed as an item ID, and entries whose CreateItem
                    // returns null are skipped.
                    string[] previewList = curSexType == Sex_Type.Boy ? giftData.f_PreviewIDM.Split('|') : giftData.f_PreviewIDF.Split('|');
                    for (int i = 0; i < previewList.Length; i++)
                    {
                        var tempItem = ClientItemData.CreateItem(uint.Parse(previewList[i]));
                        if (tempItem != null)
                        {
                            tempEquipList.Add(tempItem.ItemID);
                        }
                    }
                }
                // Polls one frame at a time until the baby model has loaded, then waits one more
                // frame before changing costume.
                while (!currShowBaby.IsLoadComplete)
                {
                    yield return null;
                }

                yield return null;
                currShowBaby.ChangeAllCostume(tempEquipList);
                UIMessageMgr.ShowMsgWait(false, "");
                isLoadModel = false;
            }
        }

        /// <summary>
        /// Does nothing when already hidden, so calling it twice is harmless.
        /// </summary>
        public void Hide()
        {
            if (isShow)
            {
                curShowItemID = 0;
                centerIndex = 0;
                m_BabyMallWnd.GetBabyDefaultCloth();
                isShow = false;
                root.SetActive(false);
                wrapContent.onInitializeItem = null;
            }
        }
#endregion

        #region Private Method
        /// <summary>
        /// The centered cell's dataIndex was set by OnWarpContentInitItem, so it indexes
        /// giftListData directly.
        /// </summary>
        private void OnChildCenter(GameObject go)
        {
            var goodsData = go.GetComponent<UI_Cell_BabyMallGiftGoods>();
            centerIndex = goodsData.dataIndex;
            if (centerIndex < giftListData.Count && curShowItemID != giftListData[centerIndex].ItemID)
            {
                ShowDropItemCell(centerIndex, m_BabyMallWnd, currBabyModel);
                curShowItemID = giftListData[centerIndex].ItemID;
            }
        }

        void ShowDropItemCell(int index, UI_BabyMallWnd babyMallWnd, Baby.Baby currBabyModel)
        {
            StartCoroutine(CreateRoleModel( index, babyMallWnd, currBabyModel));
            // Row cells are made once; each is named by its position and rewardRows keeps the same
            // order, so OnInitializeRewardItem can index rewardRows by wrapIndex.
            if (!warpRewardItemHelper.WasInitPrefab)
            {
                List<GameObject> itemCells = warpRewardItemHelper.PrepareCell(prefabRewardItemRow);
                for (int i = 0, imax = itemCells.Count; i < imax; ++i)
                {
                    itemCells[i].name = i.ToString();
                    UI_Cell_BabyMallGiftRewardRow row = itemCells[i].GetComponent<UI_Cell_BabyMallGiftRewardRow>();
                    if (row)
                    {
                        rewardRows.Add(row);
                    }
                }
            }

            if (index >= 0 && index < giftListData.Count)
            {
                Item_t_gift configData = Config_t_gift.Singleton.GetConfig(giftListData[index].ItemID);
                List<uint> dropId = curSexType == Sex_Type.Boy ? configData.DropMaleIds : configData.DropFemaleId;
                // Merges all drop tables for the sex, keeping the first entry per item ID and
                // skipping missing drop configs. Example: drops {1,2} and {2,3} give 1, 2, 3.
                var repeatFilter = new HashSet<uint>();
                rewardItemList.Clear();
                for (int i = 0; i < dropId.Count; i++)
                {
                    var dropData = Config_t_drop.Singleton.GetConfig(dropId[i]);
                    if (dropData != null)
                    {
                        var data = dropData.m_DropData;
                        for (int j = 0; j < data.Count; j++)
                        {
                            if (!repeatFilter.Contains(data[j].ItemID))
                            {
                                repeatFilter.Add(data[j].ItemID);
                                rewardItemList.Add(data[j]);
                            }
                        }
                    }
                }
                warpRewardItemHelper.SetItemRange(rewardItemList.Count);
                warpRewardItemHelper.SetScrollBarIsShow(false);
                warpRewardItemHelper.ResetPanelAndClildPos();
            }
        }

        /// <summary>
        /// Maps an unbounded realIndex onto the data in a loop. Example with dataCount 5: realIndex
        /// 7 gives 2; realIndex -1 gives 1, then 5 - 1 = 4; realIndex -5 gives 0 and stays 0.
        /// </summary>
        void OnWarpContentInitItem(GameObject go, int wrapIndex, int realIndex)
        {
            dataIndex = Mathf.Abs(realIndex) % dataCount;
            if (realIndex < 0 && dataIndex != 0)
            {
                dataIndex = dataCount - dataIndex;
            } 
            go.GetComponent<UI_Cell_BabyMallGiftGoods>().Show(giftListData[dataIndex], this, dataIndex);
        }
        #endregion

        #region Ui CallBack

        /// <summary>
        /// Opens quick buy for one unit of the gift.
        /// </summary>
        public void BuyGift(uint itemID)
        {
            UI_QuickBuyWnd.QuickBuyExData quickBuyExData = new UI_QuickBuyWnd.QuickBuyExData();
            quickBuyExData.buyID = itemID;
            quickBuyExData.buyCount = 1;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, quickBuyExData);
        }
        
        public void ShowGiftInfo(ClientData.ClientItemData item)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_mall, item, UIFlag.none);
        }

        /// <summary>
        /// Each row shows reward items starting at minIndex.
        /// </summary>
        void OnInitializeRewardItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            rewardRows[wrapIndex].InitData(minIndex, maxIndex, rewardItemList, this);
        }
        #endregion
    }
}
