/*
 * Lists the player's bag items under a main tag and a sub tag, lets the player try clothes on a 3D
 * model, and saves the result as the current cloth group. OnShowWnd resets the fitting data, fills
 * the item list through ShowCurrentTypeItem and GetCurItem, and starts LoadModel, which sets
 * _selfCharacter later in a callback. Row cells read _listCurItem through OnInitializeItem and
 * send clicks back as Messenger messages registered in RegisterMessage. m_FittingClothes holds the
 * tried-on set against the equipped set. The server's save answer arrives as
 * UpdateCurrentClothGroupRes, and OnHideWnd releases the model, the textures and the event
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Besides the window base class, it implements ILittleRedPointable. The red-point cells it
    /// yields are keyed by the hash code of each tag GameObject, and OnNewGet and
    /// RemoveBagCellFromRedPoint use the same key.
    /// </summary>
    public sealed class UI_BagWnd : UIWndBase, ILittleRedPointable
    {
        #region 试衣间功能

        [SerializeField] private UIGrid grid;
        [SerializeField] private GameObject m_BtnSetPWD; //设置解锁密码按钮
        [SerializeField] private GameObject m_BtnInitCloth; //初始化服饰按钮
        [SerializeField] private GameObject m_BtnRevertCloth; //还原最近保存服饰按钮
        [SerializeField] private GameObject m_BtnRideDown; //骑乘下坐按钮
        [SerializeField] private GameObject m_FindItem; //跳转到商城道具道具筛选界面 

        //提供给其他类访问的类
        public BagFittingClothesLogic m_FittingClothes = new BagFittingClothesLogic();
        /// <summary>
        /// Starts as riding. OnClickRemoveRideDown flips it and DideDown applies it to the model.
        /// ClickOnSaveImage also reads it: a ride-down state with a non-empty dideVehicles list
        /// lets a save go through even when no clothing changed.
        /// </summary>
        private bool _isRideOn = true;


        /// <summary>
        /// Makes the fitting data match what is worn now. It runs on show, after leaving cloth
        /// groups, after a group switch and after a revert, so any pending try-ons are dropped.
        /// </summary>
        private void FittingClothesInit()
        {
            m_FittingClothes.InitData();
        }

        /// <summary>
        /// Returns true only when it has opened the confirm box, so that ClickGoBack stops there.
        /// OK saves and marks the window to close once the save result arrives; Cancel calls GoBack
        /// at once and drops the unsaved try-ons.
        /// </summary>
        private bool FittingClothesBack()
        {
            if (!CheckNoChange())
            {
                //二次确认弹窗
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("ItemBag_AskSaveImage"),
                    () =>
                    {
                        // ClickOnSaveImage clears m_IsCloseSaveImage as its first step, so the
                        // flag has to be set after this call or it would be lost.
                        ClickOnSaveImage(null); //保存搭配
                        // OnUpdateClothGroupResHandle reads this flag and calls GoBack after a
                        // successful save, so the window closes only once the server has accepted
                        // the outfit.
                        m_IsCloseSaveImage = true;
                    }, GoBack, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 检测当前拥有的装备和试穿的服饰是否一样
        /// </summary>
        private bool CheckNoChange()
        {
            // True when the tried-on set equals the equipped set, meaning there is nothing to
            // save.
            return !m_FittingClothes.IsChangeByEquiped();
        }

        /// <summary>
        /// 初始化功能按钮监听
        /// </summary>
        private void SmallFunctionEvent()
        {
            // Handlers are assigned with "=", not added, so calling this again replaces them
            // rather than stacking them.
            UIEventListener.Get(m_BtnSetPWD).onClick = OnClickSetPWD;
            UIEventListener.Get(m_BtnInitCloth).onClick = OnClickInitCloth;
            UIEventListener.Get(m_BtnRevertCloth).onClick = OnClickRevertCloth;
            UIEventListener.Get(m_BtnRideDown).onClick = OnClickRemoveRideDown;
            UIEventListener.Get(m_FindItem).onClick = OnClickFindItem;
            grid.Reposition();
        }

        /// <summary>
        /// 设置解锁密码
        /// </summary>
        private void OnClickSetPWD(GameObject go)
        {
            // The window opens in Change mode when a resolve password already exists and in Set
            // mode otherwise.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_resolve, m_PreUIID, true,
                ClientItem.Singleton.HasResolvePwd
                    ? ShowResolvePwdType.Change
                    : ShowResolvePwdType.Set);
        }

        /// <summary>
        /// 还原默认服饰
        /// </summary>
        private void OnClickInitCloth(GameObject go)
        {
            //清空自己身上的和当前试穿的服饰
            m_FittingClothes.ResetCurrentCloth();
            // The model is stripped first so that the loop below starts from a bare character.
            _selfCharacter.PutOffAllCostumes();

            // After the reset, the current list holds the worn clothes; each is taken off again,
            // in the fitting data (TryOnCloth takes off a piece tried on) and on the model.
            List<ClientItemData> _initClothDatas = m_FittingClothes.CurrentClothDatas();
            foreach (ClientItemData item in _initClothDatas)
            {
                m_FittingClothes.TryOnCloth(item);
                _selfCharacter.PutOffOneCostumes(item);
            }

            //刷新
            RefreshClothCell();
            // Costume changes can reset how the model sits, so the current ride state is applied
            // again after each refresh.
            DideDown();
        }

        /// <summary>
        /// 还原这一次所保存服饰
        /// </summary>
        private void OnClickRevertCloth(GameObject go)
        {
            //清空自己身上的和当前试穿的服饰
            m_FittingClothes.ResetCurrentCloth();
            _selfCharacter.PutOffAllCostumes();

            //用上一次穿戴的来复原
            List<ClientItemData> _revertClothDatas = m_FittingClothes.OriginClothDatas();
            // The model is put back to idle before the saved pieces go on again, one at a time.
            _selfCharacter.model.PlayIdleAnim();
            foreach (ClientItemData item in _revertClothDatas)
            {
                m_FittingClothes.TryOnCloth(item);
                _selfCharacter.PutOnOneCostumesWithDiscolor(item,null,false,false);
            }

            m_FittingClothes.InitData(); //重置当前汇总的试穿服饰数据与当前穿上数据一致。

            //刷新
            RefreshClothCell();
            DideDown();
        }

        /// <summary>
        /// 刷新服饰状态
        /// </summary>
        private void RefreshClothCell()
        {
            // Each row redraws its equipped or tried-on marks. The row gets this window so it can
            // ask it about the state of each item.
            for (int i = 0, iMax = _listBagRow.Count; i < iMax; i++)
            {
                _listBagRow[i].RefreshClothEquipedType(this);
            }
        }

        /// <summary>
        /// 骑乘下坐
        /// </summary>
        private void OnClickRemoveRideDown(GameObject go)
        {
            // The ride state is flipped here and applied by DideDown, which does nothing while the
            // button is hidden.
            _isRideOn = !_isRideOn;
            DideDown();
        }

        /// <summary>
        /// 骑乘表现
        /// </summary>
        private void DideDown()
        {
            // While the button is inactive in the hierarchy, neither the button color nor the
            // model changes. _isRideOn keeps its value, and the next call applies it.
            if (!m_BtnRideDown.activeInHierarchy)
                return;
            if (_isRideOn)
            {
                //设为骑上状态
                m_BtnRideDown.GetComponent<UISprite>().color = Color.white;
                // White marks the riding state on the button.
                _selfCharacter.RideOnVehicle();
            }
            else
            {
                //设为骑下状态
                m_BtnRideDown.GetComponent<UISprite>().color = Color.black;
                // Black marks the dismounted state. After getting down, CheckCanFly is asked about
                // the model's flying state.
                _selfCharacter.RideDownVehicle();
                _selfCharacter.CheckCanFly();
            }
        }

        /// <summary>
        /// 跳转到商城筛选界面
        /// </summary>
        private void OnClickFindItem(GameObject go)
        {
            // Opens the mall filter window and passes this window's UIID as the one to return to.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_filtrate, UIID);
        }

        #endregion


        #region 搜索展示背包物品功能

        /// <summary>
        /// Submitting the search box trims its text to this many characters through
        /// CommonFunc.GetStringByLength.
        /// </summary>
        private int m_SearchMaxLength = 12;


        /// <summary>
        /// Searches the bag by the typed text. Empty input restores the current tag's list. If
        /// nothing matches, a message is shown and the list on screen stays as it was. Matches
        /// replace the displayed list as returned, without the tag sorting or the filter toggles.
        /// The scroll position is still taken from the cache of the current tag.
        /// </summary>
        public void ShowGoodsByName(string inputValue)
        {
            if (string.IsNullOrEmpty(inputValue))
            {
                ShowCurrentTypeItem(true);
                return;
            }

            // The raw input string is passed to the item-ID lookup. A null or empty list counts as
            // no match.
            List<ClientItemData> m_ItemById = ClientItem.Singleton.GetItemByItemID(inputValue);

            if (m_ItemById == null || m_ItemById.Count == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("对不起，没有搜索到您想要的物品。"));
                return;
            }

            // Guards against a null list before its count is recorded.
            if (_listCurItem == null)
            {
                _listCurItem = new List<ClientItemData>();
            }
            // Recorded for the same purpose as in ShowCurrentTypeItem, although this path always
            // resets the panel.
            _curOldItemCount = _listCurItem.Count;
            _listCurItem.Clear();
            _listCurItem.AddRange(m_ItemById);


            // The scroll bar shows only when the items fill more than two rows. For example, with
            // maxColumns 5, eleven items show it and ten do not.
            m_WrapContentHelp.SetScrollBarIsShow(_listCurItem.Count > m_WrapContentHelp.maxColumns * 2);
            m_WrapContentHelp.SetItemRange(_listCurItem.Count);
            m_WrapContentHelp.ResetPanelAndClildPos();
            m_WrapContentHelp.SetScrollBarValue(GetPanelScroll((byte) _curMainType, _curSubSetTag));
        }

        #endregion


        #region 背包主分类


        /// <summary>
        /// The main tag manager's selected index maps to ItemBagFilter_Main. The six managers below
        /// map to the sub-filter enums, and each index is cast through byte.
        /// </summary>
        [SerializeField] private UI_TagManager m_BagTagManager;
        [SerializeField] private UI_TagManager m_ClothingTagManager;
        [SerializeField] private UI_TagManager m_JewelryTagManager;
        [SerializeField] private UI_TagManager m_ItemTagManager;
        [SerializeField] private UI_TagManager m_SpecialTagManager;
        [SerializeField] private UI_TagManager m_DiscolorTagManager;
        [SerializeField] private UI_TagManager m_RecentTagManager;

        /// <summary>
        /// Recycles a fixed set of row cells over _listCurItem. Its onInitItem callback is set in
        /// TagEvent.
        /// </summary>
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField] private UITexture m_TxBG;

        /// <summary>
        /// Filled once, in the order PrepareCell returns the rows, when the row prefab first loads.
        /// OnInitializeItem indexes it by wrapIndex, so that order must line up with the helper's
        /// wrap indices.
        /// </summary>
        private readonly List<UI_Cell_BagRow> _listBagRow = new List<UI_Cell_BagRow>();

        /// <summary>
        /// The list the rows display. GetCurItem replaces this reference with the list returned by
        /// ClientItem, or with the filtered copy, on every refresh.
        /// </summary>
        private List<ClientItemData> _listCurItem = new List<ClientItemData>();
        /// <summary>
        /// Count before the last refill. ShowCurrentTypeItem compares it with the new count to
        /// decide whether the panel must be reset.
        /// </summary>
        private int _curOldItemCount;
        /// <summary>
        /// Sub tag of the last refill, as its byte value. Only the sub tag is kept, not the main
        /// tag.
        /// </summary>
        private int _curSubSetTag;

        /// <summary>
        /// The window opens on the Clothing main tag, and every sub tag starts on All.
        /// </summary>
        private ClientData.ItemBagFilter_Main _curMainType = ClientData.ItemBagFilter_Main.Clothing;
        private ItemBagFilter_Clothing _curClothingType = ItemBagFilter_Clothing.All;
        private ClientData.ItemBagFilter_Jewelry _curJewelryType = ClientData.ItemBagFilter_Jewelry.All;
        private ClientData.ItemBagFilter_Props _curItemType = ClientData.ItemBagFilter_Props.All;
        private ClientData.ItemBagFilter_Special _curSpecialType = ClientData.ItemBagFilter_Special.All;
        /// <summary>
        /// The Discolor tag filters with the clothing sub-filter enum, so its tag order follows the
        /// clothing categories.
        /// </summary>
        private ClientData.ItemBagFilter_Clothing _curDiscolorType = ClientData.ItemBagFilter_Clothing.All;
        private ItemBagFilter_Recent _curRecentType = ItemBagFilter_Recent.All;

        /// <summary>
        /// Scroll values keyed first by main tag byte, then by sub tag byte. GetPanelScroll returns
        /// 0 for any pair that is missing.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, float>> _cachedTagScroll =
            new Dictionary<int, Dictionary<int, float>>();

        /// <summary>
        /// Both textures are loaded lazily in LoadTagAsset. OnHideWnd destroys them and sets the
        /// fields to null, so the next show loads them again.
        /// </summary>
        private Common.ImageAssetItem _bgItem;
        private Common.ImageAssetItem _cellBgTxAsset;


        /// <summary>
        /// 设置当前被选中标签
        /// </summary>
        private void SetCurrentTagIndex()
        {
            // Pushes the current enum values into the tag managers as indices. Each manager's tag
            // order must therefore match its enum order. This runs from Start only.
            m_BagTagManager.SetSelectedIndex((byte) _curMainType);
            m_ClothingTagManager.SetSelectedIndex((byte) _curClothingType);
            m_JewelryTagManager.SetSelectedIndex((byte) _curJewelryType);
            m_ItemTagManager.SetSelectedIndex((byte) _curItemType);
            m_SpecialTagManager.SetSelectedIndex((byte) _curSpecialType);
            m_DiscolorTagManager.SetSelectedIndex((byte) _curDiscolorType);
            m_RecentTagManager.SetSelectedIndex((byte) _curRecentType);
        }

        /// <summary>
        /// 绑定标签事件
        /// </summary>
        private void TagEvent()
        {
            // The handlers are added with +=. InitWndOnAwake calls this once, so each handler is
            // attached once.
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_BagTagManager.onChooseHandle += OnChooseTagBagHandle;
            m_ClothingTagManager.onChooseHandle += OnChooseSubTagColthingHandle;
            m_JewelryTagManager.onChooseHandle += OnChooseSubTagJewelryHandle;
            m_ItemTagManager.onChooseHandle += OnChooseSubTagItemHandle;
            m_SpecialTagManager.onChooseHandle += OnChooseSubTagEquipHandle;
            m_DiscolorTagManager.onChooseHandle += OnChooseSubTagDiscolorHandle;
            m_RecentTagManager.onChooseHandle += OnChooseSubTabRecentHandle;
        }

        /// <summary>
        /// 加载标签所需资源
        /// </summary>
        private void LoadTagAsset()
        {
            // The row prefab is loaded and split into cells only the first time. Later shows reuse
            // the rows already in _listBagRow.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                //先分配首个物品cell
                NGUIAssetItem asset = new NGUIAssetItem(UIID, "UI_Cell_Bag_ItemRow");
                // Registered in m_asset so that OnHideWnd can release the prefab asset.
                m_asset.Add(asset);
                asset.Load(() =>
                {
                    GameObject prefabRight = (GameObject) asset.Prefab;


                    // Only children that carry UI_Cell_BagRow are kept. The remaining ones keep
                    // their place in the helper but get no entry here.
                    var rows = m_WrapContentHelp.PrepareCell(prefabRight);
                    for (int i = 0, iMax = rows.Count; i < iMax; i++)
                    {
                        UI_Cell_BagRow row = rows[i].GetComponent<UI_Cell_BagRow>();
                        if (row)
                            _listBagRow.Add(row);
                    }
                });
            }


            if (_bgItem == null)
            {
                // The texture is assigned in the load callback, so the background stays empty
                // until loading finishes.
                _bgItem = new ImageAssetItem("UI_BG/", "BG_Bag");
                _bgItem.Load(() => { m_TxBG.mainTexture = _bgItem.TexObject; });
            }

            if (_cellBgTxAsset == null)
            {
                _cellBgTxAsset = new ImageAssetItem("UI_BG/", "BG_Mall_Right", true);
                _cellBgTxAsset.Load(() => { m_CellBgTx.mainTexture = _cellBgTxAsset.TexObject; });
            }
        }

        /// <summary>
        /// 有特定界面跳到背包页签定位
        /// </summary>
        private void TagShowWnd()
        {
            // Only an entry from the marry lobby changes the tags, which jump to Special and Ring.
            // This runs before OnShowWndAsync, so the first fill already uses them.
            if (PreUIID != UIFlag.ui_marry_lobby)
                return;
            _curMainType = ClientData.ItemBagFilter_Main.Special;
            _curSpecialType = ClientData.ItemBagFilter_Special.Ring;
        }


        /// <summary>
        /// 初始化item，设置序号
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Each row gets its index range and the current list, and draws its slice of
            // _listCurItem.
            _listBagRow[wrapIndex].InitData(minIndex, maxIndex, _listCurItem, this);
        }

        /// <summary>
        /// 标签被选中回调
        /// </summary>
        private void OnChooseTagBagHandle(int index)
        {
            // The tag index is cast through byte to the enum, so it must lie inside the enum's
            // range for GetCurItem to match a case.
            _curMainType = (ClientData.ItemBagFilter_Main) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagColthingHandle(int index)
        {
            _curClothingType = (ItemBagFilter_Clothing) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagJewelryHandle(int index)
        {
            _curJewelryType = (ClientData.ItemBagFilter_Jewelry) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagItemHandle(int index)
        {
            _curItemType = (ClientData.ItemBagFilter_Props) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagEquipHandle(int index)
        {
            _curSpecialType = (ClientData.ItemBagFilter_Special) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagDiscolorHandle(int index)
        {
            _curDiscolorType = (ClientData.ItemBagFilter_Clothing) (byte) index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTabRecentHandle(int index)
        {
            _curRecentType = (ItemBagFilter_Recent)(byte)index;
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Rebuilds the displayed list for the current tags and filters. A requested reset is
        /// dropped when both the sub tag and the item count are unchanged. For example, going from
        /// Clothing/All with 20 items to Jewelry/All with 20 items only redraws the rows, because
        /// both sub tags are 0. With false, the scroll position is always kept.
        /// </summary>
        public void ShowCurrentTypeItem(bool isResetPanel)
        {
            if (_listCurItem == null)
            {
                _listCurItem = new List<ClientItemData>();
            }

            // Must be read before Clear, or the comparison below would always see zero.
            _curOldItemCount = _listCurItem.Count;

            _listCurItem.Clear();

            int subsetTag = 0;

            // subsetTag starts at 0, so the Min and Max cases, which skip the filling, report sub
            // tag 0.
            subsetTag = GetCurItem(subsetTag);


            // Only the sub tag and the count are compared, and the main tag is ignored.
            if (_curSubSetTag == subsetTag && _curOldItemCount == _listCurItem.Count)
            {
                isResetPanel = false;
            }

            // The comparison above needs the previous value, so it is updated only after that
            // check.
            _curSubSetTag = subsetTag;


            // The scroll bar uses the same two-row rule as the search path.
            m_WrapContentHelp.SetScrollBarIsShow(_listCurItem.Count > m_WrapContentHelp.maxColumns * 2);

            if (isResetPanel)
            {
                // The helper first learns the new item count, then puts the panel and its cells
                // back to the start, then applies the cached scroll value.
                m_WrapContentHelp.SetItemRange(_listCurItem.Count);
                m_WrapContentHelp.ResetPanelAndClildPos();
                m_WrapContentHelp.SetScrollBarValue(GetPanelScroll((byte) _curMainType, subsetTag));
            }
            else
            {
                // Keeps the current scroll and asks every visible row to redraw from _listCurItem.
                m_WrapContentHelp.UpdateAllItem();
            }
        }

        /// <summary>
        /// 获取主页签缓存的滚动位置
        /// </summary>
        private float GetPanelScroll(int curMainType, int subset)
        {
            // Both key levels are checked before indexing, so an unseen tag pair yields 0, the top
            // of the list.
            if (_cachedTagScroll.ContainsKey(curMainType) && _cachedTagScroll[curMainType].ContainsKey(subset))
            {
                return _cachedTagScroll[curMainType][subset];
            }

            return 0;
        }

        /// <summary>
        /// Fills _listCurItem for the current main tag. Each main case loads its list and sub tag,
        /// then jumps with goto to the shared Min block for sorting and filtering. Reaching Min or
        /// Max directly leaves the list empty. Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private int GetCurItem(int subsetTag)
        {
            switch (_curMainType)
            {
                case ClientData.ItemBagFilter_Main.Clothing:
                    _listCurItem = ClientItem.Singleton.GetFilteredBagOfClothing(_curClothingType);
                    subsetTag = (byte) _curClothingType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Jewelry:
                    _listCurItem = ClientItem.Singleton.GetFilteredBagOfJewelry(_curJewelryType);
                    subsetTag = (byte) _curJewelryType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Item:
                    _listCurItem = ClientItem.Singleton.GetFilteredBagOfItem(_curItemType);
                    subsetTag = (byte) _curItemType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Special:
                    _listCurItem = ClientItem.Singleton.GetFilteredBagOfSpecial(_curSpecialType);
                    subsetTag = (byte) _curSpecialType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Discolor:
                    // Discolor reads from the DIY clothing query instead of a bag filter, and the
                    // shared block below leaves its order and contents as they are.
                    _listCurItem = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(_curDiscolorType, true);
                    subsetTag = (byte) _curDiscolorType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Recent:
                    _listCurItem = ClientItem.Singleton.GetFilteredBagOfRecentGetItem(_curRecentType);
                    subsetTag = (byte) _curRecentType;
                    goto case ClientData.ItemBagFilter_Main.Min;
                case ClientData.ItemBagFilter_Main.Min:
                case ClientData.ItemBagFilter_Main.Max:
                    // Discolor lists skip both the sort and the filter toggles. Recent lists skip
                    // only the sort and still go through the toggles.
                    if (_curMainType != ClientData.ItemBagFilter_Main.Discolor)
                    {
                        if(_curMainType != ClientData.ItemBagFilter_Main.Recent)
                        {
                            ClientItem.Singleton.SortItemByGrid(_listCurItem);
                        }
                        //筛选条件
                        if (m_FilterTogglesLightEffect.value)
                        {
                            // Keeps items whose config marks a light effect with the value 1.
                            _listCurItem = _listCurItem.FindAll((s) => { return s.ConfigData.f_LightEffect == 1; });
                        }
                        else if (m_FilterTogglesLimit.value)
                        {
                            // Keeps items with a nonzero expiry time, meaning time-limited items.
                            _listCurItem = _listCurItem.FindAll((s) => { return s.ExpiredTime != 0; });
                        }
                        else if (m_FilterTogglesResolve.value)
                        {
                            // Keeps surplus copies of items that are not resolvable and not
                            // equipped, and whose ItemID appears more than once in the whole bag.
                            // Every copy with a MatureTimestamp above 0 is kept. Of the copies
                            // with timestamp 0, the first one met for each ItemID is held back.
                            // Example: copies of one ID with timestamps 0, 0, 5 in list order; the
                            // first 0 is held back, and the second 0 and the 5 are kept, so two
                            // are shown.
                            List<ClientItemData> itemTemp = new List<ClientItemData>();
                            List<uint> chechItemIds = new List<uint>();
                            foreach (var unique in _listCurItem)
                            {
                                // The count covers every copy of this ItemID in the bag, not only
                                // those in the current list.
                                uint num = ClientItem.Singleton.GetItemAllCount(unique.ItemID);
                                if (!unique.CanResolve && !unique.IsEquiped && num > 1)
                                {
                                    // Which zero-timestamp copy is held back depends on list
                                    // order, which follows SortItemByGrid except on the Recent
                                    // tag.
                                    if (unique.MatureTimestamp == 0 && !chechItemIds.Contains(unique.ItemID))
                                    {
                                        chechItemIds.Add(unique.ItemID);
                                        continue;
                                    } 
                                    if (unique.MatureTimestamp > 0)
                                    {
                                        itemTemp.Add(unique);
                                        continue;
                                    } 
                                    if (unique.MatureTimestamp == 0 && chechItemIds.Contains(unique.ItemID))
                                    {
                                        itemTemp.Add(unique);
                                    }
                                }
                            }
                            _listCurItem = itemTemp;
                        }
                    }

                    // The sub tag is returned rather than stored, so that ShowCurrentTypeItem can
                    // compare it with the previous one first.
                    return subsetTag;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion


        /// <summary>
        /// Opens the bag with the given previous window and passes hideFlag through to the window
        /// manager.
        /// </summary>
        public static void Create(UIFlag preFlag, UIFlag hideFlag)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, preFlag, hideFlag: hideFlag);
        }

        /// <summary>
        /// 设置界面标识
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_bag;
        }

        /// <summary>
        /// The tag managers are synced to the fields only here. Start runs once per component, so
        /// later shows keep whatever tags are currently selected.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetCurrentTagIndex();
            OnNewGet(true);
        }

        /// <summary>
        /// Sets every tag's red point from CheckRedPoint. The argument is overwritten for each tag,
        /// so its incoming value does not change the result. The window subscribes to
        /// ClientItem.NewGetEvent while shown.
        /// </summary>
        private void OnNewGet(bool add)
        {
            foreach (var tagCell in m_redPointTopTags)
            {
                add = CheckRedPoint(tagCell);
                // The key is the GameObject's hash code as a string, the same key that
                // GetLittleRedPoint registers and RemoveBagCellFromRedPoint removes.
                LittleRedPointManager.Singleton.Show(tagCell.gameObject.GetHashCode().ToString(), add);
            }

            foreach (var tagCell in m_redPointTagCells)
            {
                add = CheckRedPoint(tagCell);
                LittleRedPointManager.Singleton.Show(tagCell.gameObject.GetHashCode().ToString(), add);
            }
        }


        /// <summary>
        /// Wires every button once, when the window wakes. Handlers are assigned, not added, except
        /// for the input submit and the tag events.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            //界面上的一些关闭 打开等按钮
            UIEventListener.Get(m_BtnGoBack).onClick = ClickGoBack;
            UIEventListener.Get(m_BtnSaveImage).onClick = ClickOnSaveImage;
            UIEventListener.Get(m_BtnSynthetise).onClick = ClickOpenSynthetiseWnd;
            UIEventListener.Get(m_BtnClothGroups).onClick = OnClickOpenClothGroupsWnd;
            UIEventListener.Get(m_BtnGoMall).onClick = OnClickOpenMallWnd;
            UIEventListener.Get(m_BtnPreview).onClick = OnClickPreviewWnd;
            UIEventListener.Get(m_BtnQuickResolve).onClick = OnClickQuickResolve;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            UIEventListener.Get(m_Magic).onClick = OnClickMagic;
            UIEventListener.Get(m_MagicPopupListClose).onClick = OnClickMagicClose;
            // The search reads the input's current text. Submitting the field only trims the text
            // and does not start a search.
            UIEventListener.Get(m_BtnSearch).onClick = (go) => { ShowGoodsByName(m_InputSearch.value); };
            EventDelegate.Add(m_InputSearch.onSubmit,
                () => { m_InputSearch.value = CommonFunc.GetStringByLength(m_InputSearch.value, m_SearchMaxLength); });
            UIEventListener.Get(m_BtnFilter).onClick = OnClickFilter;
            UIEventListener.Get(m_BtnFilterClose).onClick = OnClickFilter;
            // EventDelegate.Set replaces any earlier onChange delegates, so each toggle has
            // exactly one handler.
            EventDelegate.Set(m_FilterTogglesLightEffect.onChange, OnLightEffectChange);
            EventDelegate.Set(m_FilterTogglesLimit.onChange, OnLimitChange);
            EventDelegate.Set(m_FilterTogglesResolve.onChange, OnResolveChange);
            TagEvent();
            SmallFunctionEvent();
            m_FilterLabel.text = Localization.Get("筛选");
            // The three left-hand anchors get ESafeArea.Left and the right-centre anchor gets
            // ESafeArea.Right.
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_LB"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_CR"), ESafeArea.Right);
            
            Transform tr = transform.Find("UI_CommonCurrency/Panel_17/Anchor_TR");
            ESafeArea direction = ESafeArea.Right;
            List<string> bgOffest = new List<string>();
            bgOffest.Add("CurrencyRoot/Sprite_TopCurrencyBG");
            // The currency anchor also receives the path of its background sprite as an offset
            // entry.
            SafeArea.AddComponent(tr, direction, bgOffest);
        }

        /// <summary>
        /// Runs on every show. The order matters: the room flag and tag jump come before the first
        /// fill, the fitting data is reset before rows draw their marks, and NewGetEvent is
        /// subscribed last, with OnHideWnd unsubscribing it.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Without a PayLoad, _isRoomEnter keeps the value from the previous show.
            PayLoad payload = wndData.ExData as PayLoad;
            if (payload != null)
            {
                _isRoomEnter = payload.isRoomEnter;
            }

            // The preview button is shown only when GameDefine.IsBagPreviewOpen is set.
            m_BtnPreview.SetActive(GameDefine.IsBagPreviewOpen);
            checkTrackShow();
            checkMotionShow();
            TagShowWnd();
            FittingClothesInit();
            OnShowWndAsync();
            RefreshMagicCell();
            ClientItem.Singleton.NewGetEvent += OnNewGet;
        }

        /// <summary>
        /// Top tags register with their transform, and sub tags register with their UIWidget and a
        /// different offset. Both use the GameObject hash-code key.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            foreach (var tagCell in m_redPointTopTags)
            {
                yield return new LittleRedPoint(eFuncOpenKey.Bag, tagCell.gameObject.transform, 4,
                    new Vector3(50, 18), tagCell.gameObject.GetHashCode().ToString());
            }

            foreach (var tagCell in m_redPointTagCells)
            {
                yield return new LittleRedPoint(eFuncOpenKey.Bag, tagCell.gameObject.GetComponent<UIWidget>(),
                    new Vector3(40, 30),
                    tagCell.gameObject.GetHashCode().ToString());
            }
        }

        private void checkTrackShow()
        {
            // When the Special tag manager has no child named Track, nothing is changed.
            Transform obj = m_SpecialTagManager.transform.Find("Track");
            if (obj == null)
            {
                return;
            }

            obj.gameObject.SetActive(GameDefine.IsTrackOpen);
        }

        private void checkMotionShow()
        {
            // Only MotionWalk is checked for null. When it exists, MotionRun and MotionFly are
            // looked up without a check, so they must exist beside it.
            Transform obj = m_SpecialTagManager.transform.Find("MotionWalk");
            if (obj == null)
            {
                return;
            }

            obj.gameObject.SetActive(GameDefine.IsMotionOpen);
            m_SpecialTagManager.transform.Find("MotionRun").gameObject.SetActive(GameDefine.IsMotionOpen);
            m_SpecialTagManager.transform.Find("MotionFly").gameObject.SetActive(GameDefine.IsMotionOpen);
        }
        /// <summary>
        /// 检查页签对应的物品中是否有新获得的物品
        /// </summary>
        /// <param name="redPontCell"></param>
        /// <returns></returns>
        private bool CheckRedPoint(RedPointTagCells redPontCell)
        {
            List<ClientItemData> items = null;
            switch (redPontCell.type)
            {
                case RedPointTagCells.Type.Top_Cloth:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.All);
                    break;

                case RedPointTagCells.Type.Top_Jewelry:
                    items = ClientItem.Singleton.GetFilteredBagOfJewelry(ClientData.ItemBagFilter_Jewelry.All);
                    break;

                case RedPointTagCells.Type.Top_Item:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.All);
                    break;

                case RedPointTagCells.Type.Top_Special:
                    items = ClientItem.Singleton.GetFilteredBagOfSpecial(ClientData.ItemBagFilter_Special.All);
                    break;

                case RedPointTagCells.Type.Top_Discolor:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.All, true);
                    break;
                case RedPointTagCells.Type.Cloth_Hair:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.Hair);
                    break;

                case RedPointTagCells.Type.Cloth_Coat:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.Coat);
                    break;

                case RedPointTagCells.Type.Cloth_Pants:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.Pants);
                    break;

                case RedPointTagCells.Type.Cloth_AllBody:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.AllBody);
                    break;

                case RedPointTagCells.Type.Cloth_Shoe:
                    items = ClientItem.Singleton.GetFilteredBagOfClothing(ClientData.ItemBagFilter_Clothing.Shoes);
                    break;

                case RedPointTagCells.Type.Jewelry_Top:
                    items = ClientItem.Singleton.GetFilteredBagOfJewelry(ClientData.ItemBagFilter_Jewelry.Top);
                    break;

                case RedPointTagCells.Type.Jewelry_Body:
                    items = ClientItem.Singleton.GetFilteredBagOfJewelry(ClientData.ItemBagFilter_Jewelry.Body);
                    break;

                case RedPointTagCells.Type.Jewelry_Back:
                    items = ClientItem.Singleton.GetFilteredBagOfJewelry(ClientData.ItemBagFilter_Jewelry.Back);
                    break;

                case RedPointTagCells.Type.Jewelry_Mount:
                    // Jewelry_Mount reads the Vehicle jewelry filter.
                    items = ClientItem.Singleton.GetFilteredBagOfJewelry(ClientData.ItemBagFilter_Jewelry.Vehicle);
                    break;
                case RedPointTagCells.Type.Item_GiftBag:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.GiftBag);
                    break;

                case RedPointTagCells.Type.Item_Materials:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.Materials);
                    break;

                case RedPointTagCells.Type.Item_Sprite:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.Sprite);
                    break;

                case RedPointTagCells.Type.Item_Social:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.Social);
                    break;

                case RedPointTagCells.Type.Item_Other:
                    items = ClientItem.Singleton.GetFilteredBagOfItem(ClientData.ItemBagFilter_Props.Other);
                    break;


                case RedPointTagCells.Type.Special_Ring:
                    items = ClientItem.Singleton.GetFilteredBagOfSpecial(ClientData.ItemBagFilter_Special.Ring);
                    break;

                case RedPointTagCells.Type.Special_Badge:
                    items = ClientItem.Singleton.GetFilteredBagOfSpecial(ClientData.ItemBagFilter_Special.Badge);
                    break;

                case RedPointTagCells.Type.Discolor_Hair:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.Hair, true);
                    break;

                case RedPointTagCells.Type.Discolor_Coat:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.Coat, true);
                    break;

                case RedPointTagCells.Type.Discolor_Pants:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.Pants, true);
                    break;

                case RedPointTagCells.Type.Discolor_AllBody:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.AllBody, true);
                    break;

                case RedPointTagCells.Type.Discolor_Shoes:
                    items = ClientItem.Singleton.GetDiyOfClothingOwnByOrder(ClientData.ItemBagFilter_Clothing.Shoes, true);
                    break;
            }

            if (items == null)
            {
                return false;
            }

            // The red point shows when the tag's list contains at least one item that ClientItem
            // still counts as just obtained.
            return ClientItem.Singleton.ContainJustGetItems(items);
        }

        #region 消息 事件相关注册

        /// <summary>
        /// Each AddListener here has a RemoveListener in RemoveMessage with the same name and
        /// delegate. Adding a listener on one side only would leave a handler attached after the
        /// window is closed.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The sell message is handled by OnClickItemBtnUse.
            Common.Messenger.Messenger<ClientItemData>.AddListener("BagWndOnClickSell", OnClickItemBtnUse);
            Common.Messenger.Messenger<ClientItemData>.AddListener("BagWndOnClickTip", OnClickItemBtnTip);
            Common.Messenger.Messenger<ClientItemData>.AddListener("BagWndOnClickRenew", OnClickItemBtnRenew);
            Common.Messenger.Messenger<UI_Cell_BagItem>.AddListener("BagWndOnClickResolve", OnClickItemBtnResolve);
            Common.Messenger.Messenger<UI_Cell_BagItem>.AddListener("BagWndOnClickPresent", OnClickItemBtnPresent);
            Common.Messenger.Messenger<UI_Cell_BagItem>.AddListener("BagWndOnClickItem", OnClickItem);
            Common.Messenger.Messenger<byte>.AddListener("OnSellItemRes", OnSellItemResHandle);
            Common.Messenger.Messenger<bool>.AddListener("OnUseItemRes", OnUseItemResHandle);
            // This listener is also removed on entering cloth groups and added again on leaving
            // them.
            Common.Messenger.Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Common.Messenger.Messenger<ClientData.ClientItemData>.AddListener(
                "Str_BagDiscolorChange",
                DiscolorChange);
            Common.Messenger.Messenger<uint>.AddListener("OnActivatedFlightItemSuc", OnActivateItemSuc);
            Common.Messenger.Messenger.AddListener("ChangeNickNameResHandle", OnChangeNickNameRes);
            Common.Messenger.Messenger.AddListener("EnterClothGroups", OnEnterClothGroupsHandle);
            Common.Messenger.Messenger.AddListener("ExitClothGroups", OnExitClothGroupsHandle);

            Common.Messenger.Messenger.AddListener("OnResolveClose", OnResolveResClose);
            Common.Messenger.Messenger.AddListener("OnPresentGiftClose", OnPresentGiftResClose);
            Messenger<byte, string>.AddListener("ClothGroupChangeName", ClothGroupChangeName);
            Messenger<byte, string>.AddListener("UpdateClothNameRes", OnUpdateClothGroupNameRes);
            Messenger<bool, List<uint>>.AddListener("SelectClothGroupRes", OnSelectClothGroup);
            Messenger<bool>.AddListener("UnLockClothGroupRes", OnUnLockClothGroupResHandle);
            Common.Messenger.Messenger<GameObject>.AddListener("Str_OnClickSaveImage", ClickOnSaveImage);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<ClientItemData>.RemoveListener("BagWndOnClickSell", OnClickItemBtnUse);
            Common.Messenger.Messenger<ClientItemData>.RemoveListener("BagWndOnClickTip", OnClickItemBtnTip);
            Common.Messenger.Messenger<ClientItemData>.RemoveListener("BagWndOnClickRenew", OnClickItemBtnRenew);
            Common.Messenger.Messenger<UI_Cell_BagItem>.RemoveListener("BagWndOnClickResolve", OnClickItemBtnResolve);
            Common.Messenger.Messenger<UI_Cell_BagItem>.RemoveListener("BagWndOnClickPresent", OnClickItemBtnPresent);
            Common.Messenger.Messenger<UI_Cell_BagItem>.RemoveListener("BagWndOnClickItem", OnClickItem);
            Common.Messenger.Messenger<byte>.RemoveListener("OnSellItemRes", OnSellItemResHandle);
            Common.Messenger.Messenger<bool>.RemoveListener("OnUseItemRes", OnUseItemResHandle);
            Common.Messenger.Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Common.Messenger.Messenger<ClientData.ClientItemData>.RemoveListener(
                "Str_BagDiscolorChange",
                DiscolorChange);
            Common.Messenger.Messenger<uint>.RemoveListener("OnActivatedFlightItemSuc", OnActivateItemSuc);
            Common.Messenger.Messenger.RemoveListener("ChangeNickNameResHandle", OnChangeNickNameRes);
            Common.Messenger.Messenger.RemoveListener("EnterClothGroups", OnEnterClothGroupsHandle);
            Common.Messenger.Messenger.RemoveListener("ExitClothGroups", OnExitClothGroupsHandle);
            Common.Messenger.Messenger.RemoveListener("OnResolveClose", OnResolveResClose);
            Common.Messenger.Messenger.RemoveListener("OnPresentGiftClose", OnPresentGiftResClose);
            Messenger<byte, string>.RemoveListener("ClothGroupChangeName", ClothGroupChangeName);
            Messenger<byte, string>.RemoveListener("UpdateClothNameRes", OnUpdateClothGroupNameRes);
            Messenger<bool, List<uint>>.RemoveListener("SelectClothGroupRes", OnSelectClothGroup);
            Messenger<bool>.RemoveListener("UnLockClothGroupRes", OnUnLockClothGroupResHandle);
            Common.Messenger.Messenger<GameObject>.RemoveListener("Str_OnClickSaveImage", ClickOnSaveImage);
        }

        #endregion

        #region 服务器消息反馈

        /// <summary>
        /// Prefab assets loaded for this window. OnHideWnd destroys each one and empties the list.
        /// </summary>
        private List<NGUIAssetItem> m_asset = new List<NGUIAssetItem>();


        /// <summary>
        /// The list is filled before the model is requested, so rows can draw while the character
        /// is still loading.
        /// </summary>
        private void OnShowWndAsync()
        {
            LoadTagAsset();
            ShowCurrentTypeItem(true);
            UICoroutine.uiCoroutine.StartCoroutine(LoadModel());
        }

        /// <summary>
        /// Requests the UI character with the role's model and the current group's equipped
        /// clothes. The callback stores it in _selfCharacter and binds the camera and the texture
        /// control. Until then OnClickItem ignores clicks. The coroutine ends one frame after the
        /// request.
        /// </summary>
        IEnumerator LoadModel()
        {
            AppInterface.GUIModule.ShowUIPlayer(ClientPlayer.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(),
            (NewPlayer.UIPlayer result) =>
            {
                _selfCharacter = result;
                _selfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = _selfCharacter;
                foreach (var item in _listCurItem)
                {
                    item.IsEquip();
                }
            }, ClientSpirit.Singleton.LeadingSpirit ,false);
            yield return null;
        }


        /// <summary>
        /// Undoes everything set up on show: the model and its camera, the list and fitting data,
        /// row contents, selection, textures, assets, NewGetEvent, the just-obtained marks, the
        /// red-point drives and the waiting window.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // The model may still be loading or may already be gone after entering cloth groups,
            // so its cleanup is skipped when it is null.
            if (_selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(_selfCharacter.number);
                _selfCharacter.DestroyRoleCamera();
                GameHelper.HideSelfCharacter(m_CharacterCtrl);
            }

            _listCurItem.Clear();
            m_FittingClothes.CleanData();
            m_CharacterCtrl.TargetPlayer = null;

            if (m_SellItemWnd != null)
            {
                m_SellItemWnd.HideUI();
            }

            for (int i = 0, iMax = _listBagRow.Count; i < iMax; i++)
            {
                _listBagRow[i].HideAllItem();
            }

            m_SelectedItem = null;

            if (_bgItem != null)
            {
                _bgItem.Destroy();
                _bgItem = null;
                m_TxBG.mainTexture = null;
            }

            // m_asset is emptied after release, so a later show starts with an empty list.
            if (m_asset != null)
            {
                for (int i = 0; i < m_asset.Count; i++)
                {
                    m_asset[i].Destroy();
                }

                m_asset.Clear();
            }

            if (_cellBgTxAsset != null)
            {
                _cellBgTxAsset.Destroy();
                _cellBgTxAsset = null;
            }

            // Pairs with the += in OnShowWnd, so that new-item events stop reaching a hidden
            // window.
            ClientItem.Singleton.NewGetEvent -= OnNewGet;

            ClientItem.Singleton.RemoJustGetItemShowed();
            RemoveBagCellFromRedPoint();

            UIManager.SingleUIMgr.MsgWaitClothWnd.HideUI();
        }

        /// <summary>
        /// Removes the red-point drives for the same hash-code keys that OnNewGet showed.
        /// </summary>
        private void RemoveBagCellFromRedPoint()
        {
            foreach (var tagCell in m_redPointTopTags)
            {
                LittleRedPointManager.Singleton.RemoveEventDrive(tagCell.gameObject.GetHashCode().ToString());
            }

            foreach (var tagCell in m_redPointTagCells)
            {
                LittleRedPointManager.Singleton.RemoveEventDrive(tagCell.gameObject.GetHashCode().ToString());
            }
        }

        /// <summary>
        /// Redraws rows in place without resetting the panel, even if the item count changed.
        /// </summary>
        private void OnResolveResClose()
        {
            ShowCurrentTypeItem(false);
        }

        private void OnPresentGiftResClose()
        {
            ShowCurrentTypeItem(false);
        }

        /// <summary>
        /// Hides this window's object and destroys its model while cloth groups are open. The
        /// save-result listener is removed, so results arriving meanwhile do not reach
        /// OnUpdateClothGroupResHandle.
        /// </summary>
        private void OnEnterClothGroupsHandle()
        {
            CachedGameObject.SetActive(false);
            m_CharacterCtrl.TargetPlayer = null;
            if (_selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(_selfCharacter.number);
                _selfCharacter = null;
            }

            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
        }

        /// <summary>
        /// Reverses OnEnterClothGroupsHandle: it shows the object, reloads the model, resyncs the
        /// fitting data and rows, and listens for save results again.
        /// </summary>
        private void OnExitClothGroupsHandle()
        {
            CachedGameObject.SetActive(true);
            UICoroutine.uiCoroutine.StartCoroutine(LoadModel());
            FittingClothesInit();
            RefreshClothCell();
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
        }
        /// <summary>
        /// Applies the current group's clothes to the model and resyncs the fitting data. Without a
        /// loaded model, nothing changes.
        /// </summary>
        private void RefreshClothGroup()
        {
            if (_selfCharacter != null)
            {
                _selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
                FittingClothesInit();
                RefreshClothCell();
            }
        }
        private void OnChangeNickNameRes()
        {
            ShowCurrentTypeItem(false);
        }

        private void OnActivateItemSuc(uint itemID)
        {
            ShowCurrentTypeItem(false);
        }

        /// <summary>
        /// A recolored piece is redrawn only if it is tried on now. When the window was opened from
        /// a room and the piece belongs to the equipped group, the group is saved again without the
        /// success notice.
        /// </summary>
        private void DiscolorChange(ClientData.ClientItemData itemData)
        {
            if (_selfCharacter != null && m_FittingClothes.IsTryOn(itemData))
            {
                _selfCharacter.PutOnOneCostumesWithDiscolor(itemData);
            }

            if (_isRoomEnter && CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth().Find(x => x.SingleID == itemData.SingleID) !=
                null)
            {
                // If the broadcast reaches OnUpdateClothGroupResHandle, that handler skips its
                // notice and then resets the flag to true. The flag is therefore set to false
                // again, so that the answer to UpdateClothGroup below is silent too.
                showUpdateClothNotice = false;
                Messenger<bool>.Broadcast("UpdateCurrentClothGroupRes", true);
                showUpdateClothNotice = false;
                CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(
                    CSingleton<ClientClothGroups>.Singleton.currentEquipedCloth());
            }
        }

        /// <summary>
        /// A suppressor for a single save notice. OnUpdateClothGroupResHandle sets it back to true
        /// after every result.
        /// </summary>
        private bool showUpdateClothNotice = true;

        /// <summary>
        /// On a successful result with the notice allowed, it shows the tip unless the resolve-item
        /// flag is set, makes the fitting data match the saved outfit, and closes the window if the
        /// save began from the back prompt.
        /// </summary>
        private void OnUpdateClothGroupResHandle(bool result)
        {
            if (result && showUpdateClothNotice)
            {
                if (!CSingleton<ClientItem>.Singleton.m_OpenResolveItem)
                {
                    UIMessageMgr.ShowMessageTipsById(Localization.Get("形象保存成功！"));
                }

                m_FittingClothes.InitData();

                if (m_IsCloseSaveImage)
                    GoBack();
            }

            showUpdateClothNotice = true;
        }

        private void OnSellItemResHandle(byte result)
        {
            // A nonzero code shows a tip whose key is "ItemError_" plus the code, for example 3
            // gives "ItemError_3". The list is then not refreshed.
            if (result != 0)
            {
                Common.Messenger.Messenger<string>.Broadcast("ShowMsgTipsById", "ItemError_" + result);
                return;
            }

            ShowCurrentTypeItem(false);
        }

        private void OnUseItemResHandle(bool result)
        {
            if (result)
            {
                ShowCurrentTypeItem(false);

                // CurrUsingItemData is set only by the title branch of OnClickItemBtnUse, so this
                // tip only follows using a title item.
                if (CurrUsingItemData != null && EGeneID.Title == CurrUsingItemData.GetGeneId())
                {
                    GeneData gene = CurrUsingItemData.GetGeneData();
                    if (gene != null)
                    {
                        var titleData = Config_t_title.Singleton.GetConfig((uint) gene.gene2rdType);
                        if (titleData != null)
                            UIMessageMgr.ShowMessageTips(String.Format(Localization.Get("UseItemGetNewTitle"), titleData.f_TitleName));
                    }
                }
            }

            // Cleared on success and failure alike, so a later result never refers to an older
            // item.
            CurrUsingItemData = null;
        }

        #endregion

        #region 按钮事件处理

        private void ClickGoBack(GameObject go)
        {
            if (FittingClothesBack()) return;
            GoBack();
        }

        /// <summary>
        /// Clears the room track pool, then returns to the marry lobby's room selection or to the
        /// wishing well's jump target, or simply hides the bag.
        /// </summary>
        private void GoBack()
        {
            CSingleton<RoomTrackPool>.Singleton.ClearPoolByRoomCheck();

            switch (PreUIID)
            {
                case UIFlag.ui_marry_lobby:
                    UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_marry_lobby,UIID, hideFlag: UIID);
                    break;
                case UIFlag.ui_wishingwell:
                    CommonFunJump.Singleton.FunWndSkip(12, UIFlag.ui_world, UIID);
                    break;
                default:
                    UIManager.HideUIWnd(UIID);
                    break;
            }
        }

        /// <summary>
        /// 判断是否穿上了这件服饰
        /// </summary>
        public bool IsTryOnByItem(ClientItemData item)
        {
            if (m_FittingClothes != null)
            {
                return m_FittingClothes.IsTryOn(item);
            }

            return item.IsEquiped;
        }

        /// <summary>
        /// Saves the tried-on outfit to the current group. Any expired piece blocks the save with a
        /// tip. With no change and no ride-down case, nothing is sent, so no
        /// UpdateCurrentClothGroupRes follows and the window does not close.
        /// </summary>
        private void ClickOnSaveImage(GameObject go)
        {
            m_IsCloseSaveImage = false;
            if (m_FittingClothes.IsHaveOverdue())
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("您试穿了过期物品，保存失败！"));
                return;
            }

            if (m_FittingClothes.IsChangeByEquiped() || (!_isRideOn && dideVehicles.Count > 0))
            {
                // Sends the fitting data converted to group info under the current group ID. The
                // answer arrives as UpdateCurrentClothGroupRes.
                ClientClothGroups.Singleton.UpdateClothGroup(m_FittingClothes.GetConvertClothGroupInfo(),
                    CSingleton<ClientClothGroups>.Singleton.CurGroupID);
            }
        }

        private void ClickOpenSynthetiseWnd(GameObject go)
        {
            OpenSynthetiseWnd();
        }

        private static void OnClickOpenClothGroupsWnd(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_magic_translation_theatre, UIFlag.ui_bag);
        }

        private void OnClickOpenMallWnd(GameObject go)
        {
            // Passes both m_PreUIID and this window's UIID on to the mall window.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, m_PreUIID, false, null, UIID);
        }

        /// <summary>
        /// The preview needs a saved outfit. With unsaved changes, OK starts a save and adds a
        /// listener that opens the preview only if the save result is true while m_IsCloseSaveImage
        /// is still set.
        /// </summary>
        private void OnClickPreviewWnd(GameObject go)
        {
            if (m_FittingClothes.IsChangeByEquiped())
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("[3C7ACF]进入预览界面需要先保存搭配哦！[-]"), () =>
                {
                    ClickOnSaveImage(null);
                    m_IsCloseSaveImage = true;
                    Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", (result) =>
                    {
                        if (result && m_IsCloseSaveImage)
                            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_preview, m_PreUIID, false, true,
                                UIID);
                        m_IsCloseSaveImage = false;
                    });
                });
                return;
            }

            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_preview, m_PreUIID, false, null, UIID);
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Bag);
        }

        private void OnClickQuickResolve(GameObject go)
        {
            // Opens the quick-resolve window with m_PreUIID carried along.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_quickresolve, m_PreUIID, true, false);
        }

        /// <summary>
        /// With an item, the magic shop opens on the DIY tag filtered to clothing. Without one, it
        /// opens with null entry data.
        /// </summary>
        public void OpenSynthetiseWnd(ClientItemData itemData = null)
        {
            SynthesisEnter enterData = null;
            if (itemData != null)
            {
                enterData = new SynthesisEnter();
                enterData.itemData = itemData;

                enterData.tagType = TagType.DIY;
                enterData.filterMain = ClientData.ItemBagFilter_Main.Clothing;
            }

            UI_MagicShopWnd.CreateWnd(enterData);
        }

        /// <summary>
        /// Picks the action for a used item by checking, in this order: recolorable, packet gift,
        /// baby gift, dance group item, title, spirit, beautify, then two consume-config items, and
        /// finally the item's link field. A gift type outside the three listed cases does nothing.
        /// </summary>
        private void OnClickItemBtnUse(ClientItemData item)
        {
            if (item.canDiscolor)
            {
                OpenSynthetiseWnd(item);
            }
            else if (item.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.Packet))
            {
                // The gift config is used without a null check, so every packet item needs an
                // entry in it.
                Item_t_gift giftCfg = Config_t_gift.Singleton.GetConfig(item.ItemID);
                switch (((ClientData.ItemGift_Type) giftCfg.f_Type))
                {
                    case ClientData.ItemGift_Type.Gift_Common:
                        UI_Bag_UseCommonGift.CreateWnd(item);
                        break;

                    case ClientData.ItemGift_Type.Gift_Random:
                        UI_Bag_UseRandomGift.CreateWnd(item);
                        break;

                    case ClientData.ItemGift_Type.Gift_Selectable:
                        UI_Bag_UseOptionalGift.CreateWnd(item);
                        break;
                }
            }
            else if (item.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.BabyGift))
            {
                Item_t_gift giftCfg = Config_t_gift.Singleton.GetConfig(item.ItemID);
                switch (((ClientData.ItemGift_Type) giftCfg.f_Type))
                {
                    case ClientData.ItemGift_Type.Gift_Common:
                        UI_Bag_UseCommonGift.CreateWnd(item);
                        break;

                    case ClientData.ItemGift_Type.Gift_Random:
                        UI_Bag_UseRandomGift.CreateWnd(item);
                        break;

                    case ClientData.ItemGift_Type.Gift_Selectable:
                        UI_Bag_UseOptionalGift.CreateWnd(item);
                        break;
                }
            }
            else if (item.IsExpendableOther_ByGene(ClientData.EGeneID.DanceGroupBuildItem))
            {
                // Dance group items open only for players who are in a dance group. Others get a
                // tip.
                if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                {
                    UI_Bag_UseCommonGift.CreateWnd(item);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("还未加入舞团，不能使用该道具"));
                }
            }
            else if (item.IsExpendableOther_ByGene(ClientData.EGeneID.Title))
            {
                CurrUsingItemData = item;
                // CurrUsingItemData is set first, so OnUseItemResHandle can show the new title.
                // The item is used directly only when it cannot stack beyond one.
                if (item.GetMaxStackCount() == 1)
                {
                    ClientItem.Singleton.UseItem(item.SingleID, 1, 0);
                }
            }
            else if (item.IsExpendableOther_ByGene(ClientData.EGeneID.SpiritId))
            {
                UI_Bag_UseCommonGift.CreateWnd(item);
            }
            else if (item.IsExpendableOther_ByGene(ClientData.EGeneID.AddBeautify))
            {
                ClientItem.Singleton.UseItem(item.SingleID, 1, 0);
            }
            else
            {
                // The item is compared with the f_ItemID of two consume-config entries. The first
                // one opens the rename window.
                if (Config_t_consume.Singleton.GetConfig(31).f_ItemID ==
                    item.ItemID)
                {
                    UI_FixNameWnd.CreateUI(true);
                }
                else if (Config_t_consume.Singleton.GetConfig(44)
                             .f_ItemID ==
                         item.ItemID)
                {
                    var req = new GameMsg_C2S_OpenCarnival();
                    // On success the callback broadcasts OnUseItemRes itself, so this window
                    // refreshes its list, and also asks for the carnival button to show.
                    ClientActivity.Singleton.SendMsg_OpenCarnivalActivity(req, () =>
                    {
                        Messenger<bool>.Broadcast("OnUseItemRes", true);
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("嘉年华活动已开启"));
                        Messenger<bool>.Broadcast("Str_ShowCarnivalBtn", true);
                    });
                }
                else
                {
                    // The link must parse as an unsigned integer; otherwise the click does
                    // nothing. The parsed value selects a growth-guidance config whose trace ID
                    // picks the jump.
                    if (!uint.TryParse(item.ConfigData.f_Link,out uint num))
                    {
                        return;
                    }

                    Item_t_guidance_of_growth guidanceCfg = Config_t_guidance_of_growth.Singleton.GetConfig(num);
                    if (guidanceCfg != null)
                    {
                        CommonFunJump.Singleton.FunWndSkip(guidanceCfg.f_TraceID, UIFlag.none, UIID);
                    }
                }
            }
        }

        /// <summary>
        /// Spirit items open the spirit preview using the gene's second type and per-exp value.
        /// Every other item, with or without gene data, opens the item info window.
        /// </summary>
        private void OnClickItemBtnTip(ClientItemData item)
        {
            if (item == null)
            {
                return;
            }

            GeneData geneData = item.GetGeneData();

            if (geneData != null)
            {
                if (geneData.geneId == EGeneID.SpiritId)
                {
                    UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((uint) geneData.gene2rdType,
                        (uint) geneData.perAddExp);
                    return;
                }

                UI_ItemInfoWnd.Create(item);
            }
            else
            {
                UI_ItemInfoWnd.Create(item);
            }
        }

        private void OnClickItemBtnRenew(ClientItemData item)
        {
            // Renewal opens only for items that can be renewed. Others are ignored silently.
            if (item.CanRenew)
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_item_renew, UIFlag.ui_bag, false, item);
        }

        /// <summary>
        /// 选定要分解的item
        /// </summary>
        /// <param name="item"></param>
        private void OnClickItemBtnResolve(UI_Cell_BagItem item)
        {
            // Items saved in a magic transformation group need a confirmation first, because
            // resolving removes them from the group.
            if (CSingleton<ClientClothGroups>.Singleton.IsInClothGroups(item.ItemData.SingleID))
            {
                var msg = Localization.Get("此道具保存在魔法变身中，分解后会从魔法变身中消失，要继续吗");
                UIMessageMgr.ShowMessageBoxNew(MsgBoxType.OKAndCancel, "", msg, () => { ItemResolve(item); }, null);
            }
            else
            {
                ItemResolve(item);
            }
        }

        private void ItemResolve(UI_Cell_BagItem item)
        {
            // Items marked NoResolve stop here before anything is taken off.
            if (item.ItemData.NoResolve)
                return;

            //穿着时分解，先脱下
            if (m_FittingClothes.IsTryOn(item.ItemData))
            {
                // OnClickItem toggles the piece, so a tried-on piece comes off. While the model is
                // not loaded, it returns early and the piece stays tried on.
                OnClickItem(item);
            }

            UIManager.ShowUISync(UIFlag.ui_item_resolve, UIFlag.ui_bag, item.ItemData);
        }

        //显示赠送二次确认界面
        private void OnClickItemBtnPresent(UI_Cell_BagItem item)
        {
            // Picks the first present config whose item ID matches and hands it to the confirm
            // window together with the cell's icon.
            var present = Array.Find(Config_t_present.Singleton.Array, (p) => p.f_ItemID == item.ItemData.ItemID);
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_confirm_present_gift, UIFlag.ui_bag, true,
                new UI_GiftConfirmWnd.Content(item.Icon, present));
        }

        /// <summary>
        /// Selects a cell and, for equippable items, toggles the piece on the model. Clicks are
        /// ignored until LoadModel has produced the character. Ride state is reapplied at the end
        /// in every case.
        /// </summary>
        private void OnClickItem(UI_Cell_BagItem cellItem)
        {
            if (_selfCharacter == null)
            {
                Debug.Log("model cannot load finish");
                return;
            }

            ClientData.ClientItemData itemData = cellItem.ItemData;
            // sameType stays true when nothing was selected before, or when the same cell is
            // clicked again. It becomes false when the new item shares its ItemID with the
            // previous selection; for example, a second copy of the same item does not open the
            // cloth scene.
            bool sameType = true;
            // A new selection is taken when there is none, when its data is gone, or when the
            // instance ID differs. The old cell's highlight is turned off first.
            if (m_SelectedItem == null || m_SelectedItem.ItemData == null ||
                itemData.SingleID != m_SelectedItem.ItemData.SingleID)
            {
                if (m_SelectedItem != null)
                {
                    sameType = itemData.ItemID != m_SelectedItem.ItemData.ItemID;
                    m_SelectedItem.RefreshCellItemStyle(false);
                }

                m_SelectedItem = cellItem;
            }

            if (m_SelectedItem != null)
            {
                m_SelectedItem.RefreshCellItemStyle(true);
            }

            // Items that cannot be equipped are only highlighted.
            if (itemData.IsEquip())
            {
                TryClothType tryType = m_FittingClothes.TryOnCloth(itemData);
                switch (tryType)
                {
                    case TryClothType.TryOn:

                        if (itemData.ConfigData.f_Type1 == 0 && itemData.ConfigData.f_Type2 >= 30 && itemData.ConfigData.f_Type2 <= 32) // 换装预览时点击动作表情，播放动作表情
                        {
                            _selfCharacter.ShowMotionInMallPreview(itemData);
                        }
                        else
                        {
                            var centerPos = new Vector3(m_CharacterCtrl.transform.localPosition.x, 0, 0);
                            UIManager.SingleUIMgr.MsgWaitClothWnd.ShowUI(centerPos);
                            // act is declared before it is assigned so that the handler can
                            // unsubscribe itself. The waiting window is then hidden once, and the
                            // handler does not fire on later loads.
                            Action act = null;
                            act = () =>
                            {
                                _selfCharacter.model.LoadPutOnFinish -= act;
                                UIManager.SingleUIMgr.MsgWaitClothWnd.HideUI();
                            };
                            _selfCharacter.model.LoadPutOnFinish += act;
                            _selfCharacter.PutOnOneCostumesWithDiscolor(itemData);
                            // The highlight is set again after the put-on starts.
                            cellItem.RefreshCellItemStyle(true);
                            if (sameType)
                            {
                                ShowClothScene(itemData);
                            }
                        }

                        break;
                    case TryClothType.TryOff:
                        // Any running motion preview is stopped before the piece is taken off.
                        _selfCharacter.StopMotionPreview();
                        _selfCharacter.PutOffOneCostumes(itemData);
                        cellItem.RefreshCellItemStyle(false);
                        break;
                }

                // None means the fitting data did not change, so the rows are left as they are.
                if (tryType != TryClothType.None)
                {
                    RefreshClothCell();
                }
            }

            DideDown();
        }

        /// <summary>
        /// 打开服饰对应的场景展示
        /// </summary>
        private void ShowClothScene(ClientItemData itemData)
        {
            // Opens a scene only for items that have a cloth-scene config, and hands over the
            // model and the item.
            Item_t_cloth_scene clothScene = Config_t_cloth_scene.Singleton.GetConfig(itemData.ItemID);
            if (clothScene != null)
            {
                var payload = new UI_ClothSceneWnd.Payload
                {
                    uiPlayer = _selfCharacter,
                    clothSceneItem = clothScene,
                    clientItemData = itemData
                };
                UIManager.ShowUISync(UIFlag.ui_clothscene, UIFlag.ui_bag, payload);
            }
        }

        #endregion

        #region 是否meage控件等

        [SerializeField] private GameObject m_Magic;
        [SerializeField] private UILabel m_LblMagicCurName;
        [SerializeField] private GameObject m_MagicPopupList;
        [SerializeField] private GameObject m_MagicPopupListClose;
        [SerializeField] private UIGrid m_MagicGrid;
        [SerializeField] private UI_MagicTransformationThemeCell m_MagicPopupListCell;
        [SerializeField] private TweenRotation m_MagicTween;

        [SerializeField] private GameObject m_BtnSearch;
        [SerializeField] private UIInput m_InputSearch;

        [SerializeField] private GameObject m_BtnFilter;
        [SerializeField] private GameObject m_BtnFilterClose;
        [SerializeField] private GameObject m_FilterPanel;
        [SerializeField] private UILabel m_FilterLabel;
        [SerializeField] private UIToggle m_FilterTogglesLightEffect;
        [SerializeField] private UIToggle m_FilterTogglesLimit;
        [SerializeField] private UIToggle m_FilterTogglesResolve;
        [SerializeField] private TweenRotation m_FilterTween;
        
        private bool m_IsSelectFilter = false;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] private GameObject m_BtnGoBack;
        [SerializeField] private GameObject m_BtnSaveImage;
        [SerializeField] private GameObject m_BtnSynthetise;
        [SerializeField] private GameObject m_BtnClothGroups;
        [SerializeField] private GameObject m_BtnGoMall;
        [SerializeField] private GameObject m_BtnPreview;
        [SerializeField] private GameObject m_BtnQuickResolve;
        [SerializeField] private GameObject BtnHelp;
        [SerializeField] private UITexture m_CellBgTx;
        /// <summary>
        /// Set in the inspector. Each entry pairs a tag GameObject with the query CheckRedPoint
        /// uses for it.
        /// </summary>
        [SerializeField] private RedPointTagCells[] m_redPointTopTags;
        [SerializeField] private RedPointTagCells[] m_redPointTagCells;
        private UI_Bag_SellItem m_SellItemWnd;
        /// <summary>
        /// The highlighted cell. OnClickItem switches it, and OnHideWnd clears it.
        /// </summary>
        private UI_Cell_BagItem m_SelectedItem;
        /// <summary>
        /// Set after a save is requested from the back prompt or the preview prompt. The
        /// save-result handlers read it, and ClickOnSaveImage clears it.
        /// </summary>
        private bool m_IsCloseSaveImage = false;

        /// <summary>
        /// 缓存整体的UI_UIPlayer
        /// </summary>
        private NewPlayer.UIPlayer _selfCharacter;

        /// <summary>
        /// The title item waiting for its use result. OnUseItemResHandle clears it.
        /// </summary>
        private ClientData.ClientItemData CurrUsingItemData;

        /// <summary>
        /// Set from the show payload. It lets DiscolorChange resave the equipped group.
        /// </summary>
        private bool _isRoomEnter;

        /// <summary>
        /// Read only by ClickOnSaveImage, where a non-empty list in the ride-down state allows a
        /// save.
        /// </summary>
        private List<ClientItemData> dideVehicles = new List<ClientItemData>();

        private void OnClickMagic(GameObject go)
        {
            RefreshMagicShow();
        }

        private void OnClickMagicClose(GameObject go)
        {
            RefreshMagicShow();
        }

        /// <summary>
        /// The cell at position i shows group i of ClothGroups. RefreshMagicCurName and
        /// OnUpdateClothGroupNameRes index it by group ID, so group IDs must equal list positions.
        /// </summary>
        private readonly List<UI_MagicTransformationThemeCell> m_MagicCellList =
            new List<UI_MagicTransformationThemeCell>();

        /// <summary>
        /// Shared by the open and close buttons, so either one flips the popup state.
        /// </summary>
        private bool m_SelectMagic;

        private void RefreshMagicShow()
        {
            // The popup's visibility and the arrow tween both follow the flipped flag.
            m_SelectMagic = !m_SelectMagic;
            m_MagicPopupList.SetActive(m_SelectMagic);
            m_MagicTween.Play(m_SelectMagic);
        }

        private void RefreshMagicCurName(byte index)
        {
            m_LblMagicCurName.text = m_MagicCellList[index].CurName;
        }

        private void RefreshMagicCell()
        {
            // The cells of the last show go first, so each group has one.
            for (int i = 0; i < m_MagicCellList.Count; i++)
                Destroy(m_MagicCellList[i].gameObject);
            m_MagicCellList.Clear();
            var list = ClientClothGroups.Singleton.ClothGroups;
            // The count is cast to byte, so only counts below 256 build every cell.
            for (byte i = 0, iMax = (byte) list.Count; i < iMax; i++)
            {
                var cell = m_MagicPopupListCell.Instantiate<UI_MagicTransformationThemeCell>(m_MagicGrid.transform);
                m_MagicCellList.Add(cell);
                cell.Show = true;
                cell.RefreshInfo(list[i]);
                // Closes the popup and shows the new name at once. The model and cells are updated
                // later, when SelectClothGroupRes arrives in OnSelectClothGroup.
                cell.SelectAction = groupId =>
                {
                    RefreshMagicShow();
                    RefreshMagicCurName(groupId);
                    ClientClothGroups.Singleton.SelectClothGroup(groupId);
                };
            }

            m_MagicGrid.Reposition();
            // After the cells are built, the label shows the name of the current group.
            RefreshMagicCurName(ClientClothGroups.Singleton.CurGroupID);
        }

        /// <summary>
        /// The new name is compared with every cell, including the one being renamed, so keeping a
        /// group's current name also counts as a duplicate. On a duplicate, a tip is shown and no
        /// request is sent.
        /// </summary>
        private void ClothGroupChangeName(byte groupId, string newName)
        {
            //检查重名
            bool repeatName = false;
            for (int i = 0, iMax = m_MagicCellList.Count; i < iMax; i++)
            {
                if (newName == m_MagicCellList[i].CurName)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("与其他变身格重名了"));
                    repeatName = true;
                    break;
                }
            }

            if (!repeatName)
            {
                ClientClothGroups.Singleton.UpDateClothGroupName(newName, groupId);
            }
        }

        /// <summary>
        /// Only the renamed cell is refreshed, from the group data rather than from the name
        /// argument, and the label is updated for that group.
        /// </summary>
        private void OnUpdateClothGroupNameRes(byte groupId, string newName)
        {
            m_MagicCellList[groupId].RefreshInfo(ClientClothGroups.Singleton.ClothGroups[groupId]);
            RefreshMagicCurName(groupId);
        }

        /// <summary>
        /// On success, the model and fitting data switch to the group's clothes, every cell is
        /// refreshed, and the label names the current group.
        /// </summary>
        private void OnSelectClothGroup(bool res, List<uint> list)
        {
            if (res)
            {
                RefreshClothGroup();
                OnUnLockClothGroupResHandle(true);
                RefreshMagicCurName(ClientClothGroups.Singleton.CurGroupID);
            }
        }

        /// <summary>
        /// Refreshes every cell from its group. ClothGroups must have at least as many entries as
        /// there are cells.
        /// </summary>
        public void OnUnLockClothGroupResHandle(bool result)
        {
            if (result)
            {
                var list = ClientClothGroups.Singleton.ClothGroups;
                for (byte i = 0, iMax = (byte) m_MagicCellList.Count; i < iMax; i++)
                {
                    m_MagicCellList[i].RefreshInfo(list[i]);
                }
            }
        }

        private void OnClickFilter(GameObject go)
        {
            // The filter panel and its arrow tween follow the flipped flag.
            m_IsSelectFilter = !m_IsSelectFilter;
            m_FilterPanel.SetActive(m_IsSelectFilter);
            m_FilterTween.Play(m_IsSelectFilter);
        }

        private void OnLightEffectChange()
        {
            // Passes its index when checked and -1 when unchecked, then refills with a panel
            // reset.
            RefreshFilterToggles(m_FilterTogglesLightEffect.value ? 0 : -1);
            ShowCurrentTypeItem(true);
        }

        private void OnLimitChange()
        {
            RefreshFilterToggles(m_FilterTogglesLimit.value ? 1 : -1);
            ShowCurrentTypeItem(true);
        }

        private void OnResolveChange()
        {
            RefreshFilterToggles(m_FilterTogglesResolve.value ? 2: -1);
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Keeps at most one filter checked and names it on the label. For example, checking Limit
        /// while LightEffect is on gives index 1: the label shows the 限时 text and LightEffect is
        /// turned off. Index -1 clears all three and restores the 筛选 label.
        /// </summary>
        private void RefreshFilterToggles(int index)
        {
            switch (index)
            {
                case 0:
                    m_FilterLabel.text = Localization.Get("光效");
                    break;
                case 1:
                    m_FilterLabel.text = Localization.Get("限时");
                    break;
                case 2:
                    m_FilterLabel.text = Localization.Get("可分解");
                    break;
                default:
                    m_FilterLabel.text = Localization.Get("筛选");
                    break;
            }

            // A toggle is written only when it differs from its target, so toggles already in
            // place are not set again.
            if (m_FilterTogglesLightEffect.value != (index == 0) )
            {
                m_FilterTogglesLightEffect.value = index == 0;
            }

            if (m_FilterTogglesLimit.value != (index == 1) )
            {
                m_FilterTogglesLimit.value = index == 1;
            }

            if (m_FilterTogglesResolve.value != (index == 2) )
            {
                m_FilterTogglesResolve.value = index == 2;
            }
        }

        #endregion

        /// <summary>
        /// Filled in the inspector. type selects the bag query in CheckRedPoint, and gameObject
        /// both anchors the point and provides its key.
        /// </summary>
        [Serializable]
        public struct RedPointTagCells
        {
            public enum Type
            {
                Cloth_Hair,
                Cloth_Coat,
                Cloth_Pants,
                Cloth_AllBody,
                Cloth_Shoe,
                Jewelry_Top,
                Jewelry_Body,
                Jewelry_Back,
                Jewelry_Mount,
                Item_GiftBag,
                Item_Materials,
                Item_Sprite,
                Item_Social,
                Item_Other,
                Special_Ring,
                Special_Badge,
                Discolor_Hair,
                Discolor_Coat,
                Discolor_Pants,
                Discolor_AllBody,
                Discolor_Shoes,
                Top_Cloth,
                Top_Jewelry,
                Top_Item,
                Top_Special,
                Top_Discolor,
            }

            public GameObject gameObject;
            public Type type;
        }

        /// <summary>
        /// Passed as ExData when the bag is shown. OnShowWnd copies isRoomEnter into _isRoomEnter.
        /// </summary>
        public class PayLoad
        {
            public bool isRoomEnter;
        }
    }
}
