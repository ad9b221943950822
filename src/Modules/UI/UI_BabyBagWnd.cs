/*
 * Shows one baby's bag and lets the player try clothes on a rendered baby model, then save the
 * outfit. OnShowWnd takes the baby id from the window data, builds the fitting logic and requests
 * the bag. The bag reply reaches GetBabyBagRes, which runs ResetWnd and then ShowCurrentTypeItem:
 * m_currentItems is rebuilt for the current main and sub tags, and the wrap-content helper hands
 * that list to each row through OnInitializeItem. Cell buttons call back through the IHandler
 * methods. Saving sends item ids, and the reply is routed through m_updateClothReason. The
 * listeners added in RegisterMessage are removed in RemoveMessage with the same handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using UnityGMClient;
using ClientData;
using UnityGMClient.Network.Services;
using UnityGMClient.Network.Utility;
using Common;
using System.Collections;
using Object = UnityEngine.Object;
using GrabCamera;
using Modules.UI;
namespace Modules.UI
{
    /// <summary>
    /// Acts as the bag cells' handler and supplies one little red point for the synthesis button.
    /// </summary>
    public class UI_BabyBagWnd : UIWndBase, ILittleRedPointable, UI_BabyCellBagItem.IHandler
    {
        [SerializeField] private UITexture m_TxBG;

        [SerializeField]
        private GameObject m_BtnGoBack; //返回按钮
        [SerializeField]
        private GameObject m_BtnSaveImage; //保存穿搭
        [SerializeField]
        private GameObject m_BtnSynthetise; //合成
        [SerializeField]
        private GameObject m_BtnGoMall; //前往商城
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private UI_TagManager m_BagTagManager;
        [SerializeField]
        private UI_TagManager m_ClothingTagManager;
        [SerializeField]
        private UI_TagManager m_JewelryTagManager;
        [SerializeField]
        private UI_TagManager m_ItemTagManager;
        [SerializeField]
        private UI_TagManager m_SpecialTagManager;
        [SerializeField]
        private GameObject m_BLRoot;
        private enum UpdateClothReason
        {
            ClickSaveImage,
            ClickGoBack,
            OtherReason,
        }
        /// <summary>
        /// Set by the save and go-back clicks once the save request has been issued.
        /// OnClothChangedRes reads it to pick the message and whether to close, then resets it, so
        /// a clothes change with no click reports as an outside change.
        /// </summary>
        private UpdateClothReason m_updateClothReason = UpdateClothReason.OtherReason;
        [SerializeField]
        private GameObject m_objCellRow;
        [SerializeField]
        private UI_BabyTexture m_textureBaby;
        [SerializeField]
        private GameObject m_BtnQuickResolve;//快速分解
        /// <summary>
        /// These defaults are cast to byte and used as the tag managers' starting indices in Awake,
        /// so each enum value doubles as a tag index. The props tags are the exception, remapped in
        /// OnChooseSubTagItemHandle.
        /// </summary>
        private ItemBagFilter_Main m_curMainType = ItemBagFilter_Main.Clothing;
        private ItemBagFilter_Clothing m_curClothingType = ItemBagFilter_Clothing.All;
        private ItemBagFilter_Jewelry m_curJewelryType = ItemBagFilter_Jewelry.All;
        private ItemBagFilter_Props m_curItemType = ItemBagFilter_Props.All;
        private ItemBagFilter_Special m_curSpecialType = ItemBagFilter_Special.All;
        /// <summary>
        /// Filled once from the cells prepared in ResetWnd and indexed by the helper's wrapIndex in
        /// OnInitializeItem.
        /// </summary>
        private List<UI_BabyCellBagRow> m_itemRows = new List<UI_BabyCellBagRow>();
        /// <summary>
        /// One list shared by every row, rebuilt in place by ShowCurrentTypeItem (the ClientBaby
        /// filters receive it by ref) and emptied on hide.
        /// </summary>
        private List<DBBabyItem> m_currentItems = new List<DBBabyItem>();
        /// <summary>
        /// Passes babyID as the window's extra data, and OnShowWnd unboxes it as uint, so the value
        /// must stay a uint.
        /// </summary>
        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_bag, UIFlag.none, false, babyID);
        }
        /// <summary>
        /// Rebuilt for each baby in OnShowWnd; it tracks what is tried on against what is equipped.
        /// </summary>
        Baby.BabyBagFittingClothesLogic m_fittingClothes;//试穿的道具
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_baby_bag;
        }

        [SerializeField] private UITexture m_CellBgTx;

        // called first
        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(m_BtnGoBack).onClick = new UIEventListener.VoidDelegate(OnClickGoGack);
            UIEventListener.Get(m_BtnSaveImage).onClick = new UIEventListener.VoidDelegate(OnClickOnSaveImage);
            UIEventListener.Get(m_BtnSynthetise).onClick = new UIEventListener.VoidDelegate(OnClickOpenSynthetiseWnd);
            UIEventListener.Get(m_BtnGoMall).onClick = new UIEventListener.VoidDelegate(OnClickOpenMallWnd);
            UIEventListener.Get(m_BtnQuickResolve).onClick = new UIEventListener.VoidDelegate(OnOpenQuickResolveWnd);

            // The helper calls this for every visible row whenever items are laid out or scrolled.
            m_WrapContentHelp.onInitItem = OnInitializeItem;

            m_BagTagManager.onChooseHandle += OnChooseTagBagHandle;
            m_ClothingTagManager.onChooseHandle += OnChooseSubTagColthingHandle;
            m_JewelryTagManager.onChooseHandle += OnChooseSubTagJewelryHandle;
            m_ItemTagManager.onChooseHandle += OnChooseSubTagItemHandle;
            m_SpecialTagManager.onChooseHandle += OnChooseSubTagEquipHandle;

            // Selecting the defaults here keeps the highlighted tags in step with the m_cur*
            // fields that ShowCurrentTypeItem filters by.
            m_BagTagManager.SetSelectedIndex((byte)m_curMainType);
            m_ClothingTagManager.SetSelectedIndex((byte)m_curClothingType);
            m_JewelryTagManager.SetSelectedIndex((byte)m_curJewelryType);
            m_ItemTagManager.SetSelectedIndex((byte)m_curItemType);
            m_SpecialTagManager.SetSelectedIndex((byte)m_curSpecialType);

            // The background textures are assigned when loading finishes; OnHideWnd destroys both
            // assets and nulls the fields.
            m_assetImage = new ImageAssetItem("UI_BG/", "BG_Bag", false, false);
            m_assetImage.Load(() =>
            {
                m_TxBG.mainTexture = m_assetImage.TexObject;
            });
            if (null == m_CellBgTxAsset)
            {
                m_CellBgTxAsset = new ImageAssetItem("UI_BG/", "BG_Mall_Right", true, false);
                m_CellBgTxAsset.Load(() =>
                {
                    m_CellBgTx.mainTexture = m_CellBgTxAsset.TexObject;
                });
            }

            // Shifts the currency bar and the side and top anchors inside the device safe area.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Top, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_CR"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel15-16/Anchor_TL"), ESafeArea.Left);
        }

        /// <summary>
        /// With unsaved try-ons, OK sends the save and marks ClickGoBack, so the window closes only
        /// after a successful reply; Cancel closes at once and drops the try-ons.
        /// </summary>
        void OnClickGoGack(GameObject go)
        {
            if (m_fittingClothes.IsChangeByEquiped())
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("ItemBag_AskSaveImage"), () =>
                {
                    UpdateCloth();
                    m_updateClothReason = UpdateClothReason.ClickGoBack;
                }, Close);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Sends a save request only when the try-on differs from what is equipped. An unchanged
        /// outfit just shows the success tip with no request, so no reply follows.
        /// </summary>
        void UpdateCloth()
        {
            // Any expired item among the try-ons blocks the whole save.
            if (m_fittingClothes.IsHaveOverdue())
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("您试穿了过期物品，保存失败！"));
                return;
            }

            if (m_fittingClothes.IsChangeByEquiped())
            {
                var equips = m_fittingClothes.GetConvertClothGroupInfo();
                var ids = new List<long>();
                // Only the values, the long item ids, are sent; the group keys are dropped.
                foreach (var kv in equips)
                {
                    ids.Add(kv.Value);
                }
                CSingleton<ClientBaby>.Singleton.UpdateBabyCloth(m_babyID, ids);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("形象保存成功！"));
            }
        }

        void OnClickOnSaveImage(GameObject go)
        {
            UpdateCloth();
            m_updateClothReason = UpdateClothReason.ClickSaveImage;
        }

        /// <summary>
        /// Always opens synthesis, passing the baby id and this window as the one to return to.
        /// </summary>
        void OnClickOpenSynthetiseWnd(GameObject go)
        {
            //打开界面时 永远显示合成界面
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_synthesis, UIFlag.ui_baby_bag, false, m_babyID, UIFlag.ui_baby_bag);
        }

        /// <summary>
        /// Opens the baby mall on the Recommend filter, returning to this window.
        /// </summary>
        void OnClickOpenMallWnd(GameObject go)
        {
            //打开商城界面
            //1.跳转到儿童商城
            //2.默认选推荐标签
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_mall, UIFlag.ui_baby_bag, true, MallFilter_Main.Recommend, UIFlag.ui_baby_bag);
        }

        void OnOpenQuickResolveWnd(GameObject go)
        {
            // Opens quick resolve from this window; the meaning of the two true flags lies with
            // that window.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_quickresolve, UIFlag.ui_baby_bag, true, true);
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Each row gets the whole shared list plus minIndex from the helper, rather than a
            // slice.
            m_itemRows[wrapIndex].InitData(this, minIndex, m_currentItems, m_babyID);
        }

        /// <summary>
        /// Main tag changes reset the scroll because the list contents change entirely.
        /// </summary>
        private void OnChooseTagBagHandle(int index)
        {
            m_curMainType = (ItemBagFilter_Main)((byte)index);
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagColthingHandle(int index)
        {
            m_curClothingType = (ItemBagFilter_Clothing)((byte)index);
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagJewelryHandle(int index)
        {
            m_curJewelryType = (ItemBagFilter_Jewelry)((byte)index);
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Tabs 0 and 1 both map to All. Tabs 2 to 6 are shifted by 5 to reach the enum values, so
        /// tab 2 becomes 7 and tab 6 becomes 11.
        /// </summary>
        private void OnChooseSubTagItemHandle(int index)
        {
            //道具二级界面  0全部  1礼包（显示全部）   2消耗品 3广播卡（英文ID与界面对应不上）  4表情  5发型  6其它3个type 与界面不一样
            if (index == 0 || index == 1)
            {
                m_curItemType = ItemBagFilter_Props.All;
            }
            else
            {
                //2,3,4,5,6
                index += 5;
                m_curItemType = (ItemBagFilter_Props)((byte)index);
            }
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagEquipHandle(int index)
        {
            m_curSpecialType = (ItemBagFilter_Special)((byte)index);
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Each listener here has a matching removal in RemoveMessage; a mismatch would leave a
        /// closed window receiving events.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<bool>.AddListener("OnUseItemRes", OnUseItemResHandle);
            Messenger<uint>.AddListener(MessengerEventDef.Baby_OnClothesChangedRes, OnClothChangedRes);
            Messenger.AddListener(MessengerEventDef.Baby_OnBagChangedRes, OnBagChangedRes);
            Messenger.AddListener(MessengerEventDef.Baby_OnBabyInfoChangedRes, OnBabyInfoChangedRes);
            Messenger.AddListener("OnResolveClose", OnResolveResClose);
            Messenger.AddListener("OnPresentGiftClose", OnPresentGiftResClose);
            Messenger.AddListener(MessengerEventDef.Baby_GetBabyBagRes, GetBabyBagRes);
        }

        /// <summary>
        /// Rebuilds without resetting the scroll, so the player keeps their place.
        /// </summary>
        private void OnBabyInfoChangedRes()
        {
            ResetWnd(false);
            UIMessageMgr.ShowMessageTips(Localization.Get("宝宝信息变更了"));
        }

        private void OnBagChangedRes()
        {
            ResetWnd(false);
            UIMessageMgr.ShowMessageTips(Localization.Get("儿童包信息变更了"));
        }

        private ClientItemData m_currentUsingItemData;
        /// <summary>
        /// On success the list refreshes in place. When the item was a title item recorded by
        /// OnClickBtnUse, its gene's second type selects the title config and the title name is
        /// shown. The recorded item is cleared whether or not the use succeeded.
        /// </summary>
        private void OnUseItemResHandle(bool result)
        {
            if (result)
            {
                ShowCurrentTypeItem(false);
                //特殊处理：使用称号道具，弹称号获得提示
                if (m_currentUsingItemData != null && EGeneID.Title == m_currentUsingItemData.GetGeneId())
                {
                    GeneData geneData = m_currentUsingItemData.GetGeneData();
                    if (geneData != null)
                    {
                        Item_t_title titleInfo = Config_t_title.Singleton.GetConfig((uint)geneData.gene2rdType);
                        if (titleInfo != null)
                        {
                            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("UseItemGetNewTitle"), titleInfo.f_TitleName));
                        }
                    }
                }
            }
            m_currentUsingItemData = null;
        }

        /// <summary>
        /// A non-zero code is shown as a localization key, and the method returns before resetting
        /// the reason. On success the fitting state is reloaded from the new equipped set before
        /// the reason picks the message.
        /// </summary>
        private void OnClothChangedRes(uint msgcode)
        {
            if (msgcode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()), null, null);
                return;
            }

            m_fittingClothes.InitData();

            switch (m_updateClothReason)
            {
                case UpdateClothReason.ClickSaveImage:
                    UIMessageMgr.ShowMessageTipsById(Localization.Get("形象保存成功！"));
                    break;
                case UpdateClothReason.ClickGoBack:
                    UIMessageMgr.ShowMessageTipsById(Localization.Get("形象保存成功！"));
                    Close();
                    break;
                case UpdateClothReason.OtherReason:
                    UIMessageMgr.ShowMessageTipsById(Localization.Get("宝宝服装信息变更了"));
                    break;
                default:
                    // Only reachable if a new enum value is added without a case.
                    throw new InvalidOperationException("Unexpected reason: " + m_updateClothReason);
            }
            m_updateClothReason = UpdateClothReason.OtherReason;
        }

        /// <summary>
        /// Resolving may remove an equipped piece, so the original clothes are reread before the
        /// list refreshes in place.
        /// </summary>
        private void OnResolveResClose()
        {
            m_fittingClothes.RefreshOriginCloth();
            ShowCurrentTypeItem(false);
        }

        /// <summary>
        /// Resets the scroll after a gift, since the list contents may have shrunk.
        /// </summary>
        private void OnPresentGiftResClose()
        {
            ShowCurrentTypeItem(true);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<bool>.RemoveListener("OnUseItemRes", OnUseItemResHandle);
            Messenger<uint>.RemoveListener(MessengerEventDef.Baby_OnClothesChangedRes, OnClothChangedRes);
            Messenger.RemoveListener(MessengerEventDef.Baby_OnBagChangedRes, OnBagChangedRes);
            Messenger.RemoveListener(MessengerEventDef.Baby_OnBabyInfoChangedRes, OnBabyInfoChangedRes);
            Messenger.RemoveListener("OnResolveClose", OnResolveResClose);
            Messenger.RemoveListener("OnPresentGiftClose", OnPresentGiftResClose);
            Messenger.RemoveListener(MessengerEventDef.Baby_GetBabyBagRes, GetBabyBagRes);
        }

        private uint m_babyID;
        /// <summary>
        /// The list stays empty until the bag reply triggers ResetWnd. The baby model is created at
        /// once from the id.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_babyID = (uint)wndData.ExData;
            m_fittingClothes = new Baby.BabyBagFittingClothesLogic(m_babyID);
            // When baby travel is switched off, the synthesis button hides and the mall button
            // takes its spot.
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyTravel))
            {
                m_BtnSynthetise.SetActive(false);
                m_BtnGoMall.transform.localPosition = m_BtnSynthetise.transform.localPosition;
            }
            CSingleton<ClientBaby>.Singleton.GetBabyBagInfo();
            m_textureBaby.BabyRenderer.CreateModel(m_babyID);
        }

        private void GetBabyBagRes()
        {
            ResetWnd(true);
        }

        /// <summary>
        /// Cells are prepared only on the first call; later calls reuse m_itemRows. resetPanel only
        /// controls whether the scroll returns to the top.
        /// </summary>
        public void ResetWnd(bool resetPanel)
        {
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                List<GameObject> goRows = m_WrapContentHelp.PrepareCell(m_objCellRow);
                for (int i = 0; i < goRows.Count; ++i)
                {
                    var row = goRows[i].GetComponent<UI_BabyCellBagRow>();
                    // Prepared cells without a UI_BabyCellBagRow are skipped, so m_itemRows can
                    // hold fewer rows than goRows.
                    if (row)
                    {
                        m_itemRows.Add(row);
                    }
                }
            }


            m_fittingClothes.InitData();

            ShowCurrentTypeItem(resetPanel);
        }

        //显示当前选中时装类型的道具
        public void ShowCurrentTypeItem(bool isResetPanel)
        {
            // GetBabyByID returns null once the baby no longer exists; the list is then left as it is.
            // OnClickItem checks for null as well.
            BabyInfo baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            if (baby == null)
            {
                return;
            }
            // The baby's sex is also handed to ClientSynthesis, and the cloth, jewelry and special
            // filters use it.
            Sex_Type sex = baby.EnumSex;
            CSingleton<ClientSynthesis>.Singleton.sex = sex;
            if (m_curMainType == ItemBagFilter_Main.Clothing)
            {
                CSingleton<ClientBaby>.Singleton.OnlyGetCloth(m_curClothingType, sex, ref m_currentItems);
            }
            else if (m_curMainType == ItemBagFilter_Main.Jewelry)
            {
                CSingleton<ClientBaby>.Singleton.OnlyGetJewelry(m_curJewelryType, sex, ref m_currentItems);
            }
            else if (m_curMainType == ItemBagFilter_Main.Item)
            {
                // Prop items come as ClientItemData, so the list is cleared and each one is
                // wrapped in a DBBabyItem.
                var filterItems = CSingleton<ClientItem>.Singleton.GetFilteredBabyBagOfItem(m_curItemType);

                m_currentItems.Clear();
                foreach (var clientItemData in filterItems)
                {
                    var item = new DBBabyItem(clientItemData);
                    m_currentItems.Add(item);
                }
            }
            else if (m_curMainType == ItemBagFilter_Main.Special)
            {
                CSingleton<ClientBaby>.Singleton.OnlyGetSpecial(m_curSpecialType, sex, ref m_currentItems);
            }


            //首字母降序
            m_currentItems.Sort((a, b) =>
            {
                var itemA = a.ItemData.ConfigData.f_FirstOrder;
                var itemB = b.ItemData.ConfigData.f_FirstOrder;
                return itemB.CompareTo(itemA);
            });
            m_WrapContentHelp.SetItemRange(m_currentItems.Count);
            // The scrollbar shows only past two rows' worth: with maxColumns 4, nine items show it
            // and eight do not.
            m_WrapContentHelp.SetScrollBarIsShow(m_currentItems.Count > m_WrapContentHelp.maxColumns * 2);
            m_WrapContentHelp.UpdateAllItem();
            // Without a reset, an in-place refresh keeps the player's scroll position.
            if (isResetPanel)
            {
                m_WrapContentHelp.ResetPanelAndClildPos();
                m_WrapContentHelp.SetScrollBarValue(0);
            }
        }

        //隐藏界面前清除
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_currentItems.Clear();
            m_fittingClothes.CleanData();
            for (int i = 0, size = m_itemRows.Count; i < size; ++i)
            {
                m_itemRows[i].HideAllItem();
            }
            m_selectedItem = null;

            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                m_TxBG.mainTexture = null;
            }
            if (null != m_CellBgTxAsset)
            {
                m_CellBgTxAsset.Destroy();
                m_CellBgTxAsset = null;
            }
        }

        /// <summary>
        /// The one highlighted cell; OnClickItem clears the previous highlight before setting a new
        /// one.
        /// </summary>
        private UI_BabyCellBagItem m_selectedItem;
        private Common.ImageAssetItem m_assetImage;
        private Common.ImageAssetItem m_CellBgTxAsset;



        /// <summary>
        /// Opens item details, returning to this window.
        /// </summary>
        void UI_BabyCellBagItem.IHandler.OnClickBtnTip(UI_BabyCellBagItem self)
        {
            var itemData = self.BabyItem.ItemData;

            UIManager.ShowUISync(UIFlag.ui_item_info, this.UIID, itemData);
        }

        /// <summary>
        /// Packets open the gift window matching their gift config type. Dance group build items
        /// need group membership. Title items are recorded for OnUseItemResHandle and used directly
        /// only when their max stack is 1. Any other item follows its f_Link jump id and does
        /// nothing if that fails to parse or has no config.
        /// </summary>
        void UI_BabyCellBagItem.IHandler.OnClickBtnUse(UI_BabyCellBagItem self)
        {
            var itemData = self.BabyItem.ItemData;
            if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet))
            {
                var giftInfo = Config_t_gift.Singleton.GetConfig(itemData.ItemID);
                if (giftInfo.f_Type == (int)ItemGift_Type.Gift_Common)
                {
                    UI_Bag_UseCommonGift.CreateWnd(itemData);
                }
                else if ((int)ItemGift_Type.Gift_Random == giftInfo.f_Type)
                {
                    UI_Bag_UseRandomGift.CreateWnd(itemData);
                }
                else if ((int)ItemGift_Type.Gift_Selectable == giftInfo.f_Type)
                {
                    UI_Bag_UseOptionalGift.CreateWnd(itemData);
                }
            }
            else
            {
                if (itemData.IsExpendableOther_ByGene(EGeneID.DanceGroupBuildItem))
                {
                    if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                    {
                        UI_Bag_UseCommonGift.CreateWnd(itemData);
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("还未加入舞团，不能使用该道具"));
                    }
                }
                else if (itemData.IsExpendableOther_ByGene(EGeneID.Title)) //称号道具
                {
                    m_currentUsingItemData = itemData;
                    if (itemData.GetMaxStackCount() == 1)
                    {
                        CSingleton<ClientItem>.Singleton.UseItem(itemData.SingleID, (byte)ClientItem.eUseItemPos.ePos_BagItem, (byte)ClientItem.eUseItemType.eType_Normal);
                    }
                }
                else
                {
                    uint jumpId = 0;
                    if (uint.TryParse(itemData.ConfigData.f_Link, out jumpId))
                    {
                        var jumpData = Config_t_guidance_of_growth.Singleton.GetConfig(jumpId);
                        if (jumpData != null)
                        {
                            CommonFunJump.Singleton.FunWndSkip(jumpData.f_TraceID, UIFlag.none, UIID);
                        }
                    }
                }
            }
        }

        void UI_BabyCellBagItem.IHandler.OnClickBtnRenew(UI_BabyCellBagItem self)
        {
            var itemData = self.BabyItem.ItemData;
            // Nothing happens for items that cannot be renewed.
            if (itemData.CanRenew)
            {
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_item_renew, UIFlag.ui_bag, false, itemData);
            }
        }

        /// <summary>
        /// Items in a cloth group or owned by another role are refused with a message; NoResolve
        /// items are silently ignored.
        /// </summary>
        void UI_BabyCellBagItem.IHandler.OnClickBtnResolve(UI_BabyCellBagItem self)
        {
            var itemData = self.BabyItem.ItemData;

            if (CSingleton<ClientClothGroups>.Singleton.IsInClothGroups(itemData.SingleID))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Resolve_Error_InMagicClothGroup"));
                return;
            }

            if (self.BabyItem.m_nOwnerID != CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("该时装不属于您，无法分解"));
                return;
            }


            if (!itemData.NoResolve)
            {
                UIManager.ShowUISync(UIFlag.ui_item_resolve, UIFlag.ui_baby_bag, itemData);
                // An item being tried on goes through the same path as a direct tap on its cell,
                // so the model and fitting state see that click too.
                if (m_fittingClothes.IsTryOn(itemData))
                {
                    OnClickItem(self);
                }
            }
        }

        //赠送时尚币
        void UI_BabyCellBagItem.IHandler.OnClickBtnPresent(UI_BabyCellBagItem self)
        {
            //会弹出二次确认界面;
            ClientItemData item = self.BabyItem.ItemData;
            // Array.Find returns the first present config for this item id, or null if none
            // matches.
            Item_t_present present = Array.Find(Config_t_present.Singleton.Array, (Item_t_present p) => p.f_ItemID == item.ItemID);
            UI_GiftConfirmWnd.Content content = new UI_GiftConfirmWnd.Content(self.Icon, present);
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_confirm_present_gift, UIFlag.ui_bag, true, content);
        }

        void UI_BabyCellBagItem.IHandler.OnClickItem(UI_BabyCellBagItem self)
        {
            OnClickItem(self);
        }

        /// <summary>
        /// Checks run in order: baby present, matching sex, not used by another baby. Only then
        /// does the cell become selected, and only equippable items change the model.
        /// </summary>
        private void OnClickItem(UI_BabyCellBagItem cellItem)
        {
            //单击了一个item，则看是否可以试穿
            var itemData = cellItem.BabyItem.ItemData;

            BabyInfo baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            if (baby == null)
            {
                // The single-status tip appears only for single players; otherwise a missing baby
                // just returns.
                if (CSingleton<ClientCouple>.Singleton.Single)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您目前是单身，无法使用宝宝时装"));
                }

                // 不存在了其它时机会判断
                return;
            }

            //判断性别
            if (!itemData.ComparedToSex(baby.EnumSex))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("宝宝不能装异性的时装"));
                return;
            }

            if (cellItem.OtherBabyUsed)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("其它宝宝正在使用此时装"));
                return;
            }

            //高亮显示单击的cellItem
            if (m_selectedItem != null)
            {
                m_selectedItem.Selected = false;
            }
            m_selectedItem = cellItem;
            m_selectedItem.Selected = true;

            if (itemData.IsEquip())
            {
                // TryOn puts the piece on the model and TryOff takes it off. Any result but Denied
                // refreshes every row, since one piece can take off another.
                var equiped = m_fittingClothes.TryOnCloth(itemData);
                if (equiped == TryClothType.TryOn)
                {
                    m_textureBaby.BabyRenderer.PutOnOneCostumes(itemData);
                }
                else if (equiped == TryClothType.TryOff)
                {
                    m_textureBaby.BabyRenderer.PutOffOneCostumes(itemData);
                }
                //穿上衣的时候下衣会自动脱掉则全列表刷新，刷新
                if (equiped != TryClothType.Denied)
                {
                    for (int i = 0, size = m_itemRows.Count; i < size; ++i)
                    {
                        m_itemRows[i].RefreshClothEquipedType();
                    }
                }
            }
        }

        /// <summary>
        /// Reports the try-on state when fitting logic exists; otherwise, before any OnShowWnd, it
        /// falls back to the item's equipped flag.
        /// </summary>
        bool UI_BabyCellBagItem.IHandler.ItemTryOn(UI_BabyCellBagItem self)
        {
            var itemData = self.BabyItem.ItemData;
            if (m_fittingClothes != null)
            {
                return m_fittingClothes.IsTryOn(itemData);
            }
            else
            {
                return itemData.IsEquiped;
            }
        }
        
        
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // One red point on the synthesis button under the Bag key, offset 30,30, driven by
            // HasItemToSynthetiseByBaby.
            yield return new LittleRedPoint(
                eFuncOpenKey.Bag,
                m_BtnSynthetise.GetComponent<UIWidget>(), new Vector3(30, 30, 0),
                CSingleton<ClientSynthesis>.Singleton.HasItemToSynthetiseByBaby);
        }
    }
}
