/*
 * Shows a shop window of gift eggs, lets the player sort them, preview their clothes on a 3D
 * character of either sex and buy one. Opening the window fetches the gift goods for a country
 * filter or the recommended list, sorts them and feeds them to a wrap-content list of reusable
 * cells. A cell's selection callback stores the chosen goods and starts an asynchronous character
 * load, which fills the name, price and button area when it finishes. A counter of load requests
 * discards late results, and hiding the window releases the background, effects and preview
 * characters. Messenger events keep the opened-egg count and the welfare red point current.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;
using NewPlayer;
using System;
using System.Linq;
using ClientData;

namespace Modules.UI {
    //彩蛋展示和赠送彩蛋的界面
    public class UI_Mall_Gift_BagWnd : UIWndBase {

        [SerializeField] private UITexture m_TxBg;
        [SerializeField] private GameObject m_Back;
        [SerializeField] private UIWrapContent m_WrapContent;
        [SerializeField] private UIScrollView m_Scroll;
        /// <summary>
        /// Fixed set of cell views that the wrap content recycles, so their count can be smaller
        /// than the number of goods.
        /// </summary>
        [SerializeField] private List<UI_Cell_Mall_Gift_Bag> m_ListCell = new List<UI_Cell_Mall_Gift_Bag>();
        [SerializeField] private GameObject m_PrefabCell;
        [SerializeField] private GameObject m_CurItem;
        [SerializeField] private UISprite[] m_SpriteCoin;
        [SerializeField] private UILabel m_ItemName;
        [SerializeField] private UILabel m_ItemPrice;
        [SerializeField] private GameObject m_ItemOrg;
        [SerializeField] private UILabel m_DisPrice;
        [SerializeField] private UILabel m_ItemOrgPrice;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private GameObject m_BtnSingle;
        [SerializeField] private GameObject m_BtnLove;
        [SerializeField] private GameObject m_BtnMale;
        [SerializeField] private GameObject m_BtnFemale;
        [SerializeField] private GameObject m_BtnTransform;
        [SerializeField] private GameObject m_BtnRewardPreview;
        [SerializeField] private GameObject m_BtnBuy;
        [SerializeField] private GameObject m_ObjEffect;
        [SerializeField] private GameObject m_ObjEffect1;
        [SerializeField] private GameObject btn_Gotobag;
        [SerializeField] private UICheckBox[] m_Toggles;
        [SerializeField] private UILabel[] m_TogglesLabel;
        /// <summary>
        /// Label colour for the selected sort toggle; unChooseColor is used for every other toggle
        /// label.
        /// </summary>
        Color chooseColor = new Color (1, 242 / 255f, 35 / 255f);
        Color unChooseColor = new Color (189 / 255f, 239 / 255f, 1);

        //彩蛋赠送打开个数
        [SerializeField] private UITextureEx m_GridTexBg;
        [SerializeField] private GameObject m_EggGiftCountNode;
        [SerializeField] private UILabel m_EggGiftCountText;

        //彩蛋活动
        [SerializeField] private GameObject EggWelfareRoot;
        [SerializeField] private UILabel lbl_BeginAndEndTime;
        [SerializeField] private GameObject btn_EggWelfare;
        [SerializeField] private GameObject icon_EggWelfare_RedPoint;

        ImageAssetItem m_BgAsset;
        ClientData.Sex_Type m_SelectedSex;
        ClientData.Sex_Type m_SelfSex;
        /// <summary>
        /// Item ID of the gift currently selected; it drives the opened-count text, the welfare red
        /// point and the welfare window.
        /// </summary>
        uint m_SelectItemId;
        /// <summary>
        /// Data index whose cell is shown as selected on its first initialisation after a reset; it
        /// is set to -1 after any cell is initialised so later cells are not auto-selected.
        /// </summary>
        int firstSel = 0;      
        ClientGoodsData m_Goods;
        MallFittingClothesLogic m_FittingLogic;
        List<ClientData.ClientGoodsData> m_GiftListData;
        /// <summary>
        /// Preview character for the currently selected sex, chosen from the two slots by comparing
        /// it with the player's own sex.
        /// </summary>
        private UIPlayer m_CurCharacter {
            get {
                return m_SelectSelfSex ? m_SelfCharacter : m_OtherCharacter;
            }
        }
        private bool m_SelectSelfSex {
            get {
                return m_SelectedSex == m_SelfSex;
            }
        }
        UIPlayer m_SelfCharacter;
        UIPlayer m_OtherCharacter;
        /// <summary>
        /// Lovers-clothes index of the previewed outfit; zero means no matching entry, which hides
        /// the lovers button.
        /// </summary>
        uint m_LoversClothsIndex = 0U;
        List<uint> m_DropsId;
        /// <summary>
        /// Country filter from the window data; Default means the recommended gift list is used
        /// instead.
        /// </summary>
        MallFilter_CountryType1 type1;//国际馆
        EffectAssetItem m_SlidingAsset;
        GameObject m_SlidingEffect;
        EffectAssetItem m_SlidingAsset1;
        GameObject m_SlidingEffect1;
        List<uint> activityEggItemIds;//活动彩蛋ID列表
        /// <summary>
        /// Sort order chosen by the toggles; it is a field, so its toggle is re-checked when the
        /// window is shown again.
        /// </summary>
        EMallEggsSHowType showType = EMallEggsSHowType.EMallEggsSHowType_New;

        protected override void SetWndFlag () {
            m_UIID = UIFlag.ui_mall_gift_bag;
        }

        /// <summary>
        /// Counts the gift goods for the player's sex under the given filter and opens the window
        /// only when at least one exists, so the window never opens on an empty list. The filter is
        /// passed as the window data that OnShowWnd casts back. The optional callback is told
        /// whether anything was found.
        /// </summary>
        public static void CreateView(MallFilter_CountryType1 type, Action<bool> act = null) {
            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;

            int num;
            if (type != MallFilter_CountryType1.Default) {
                num = CSingleton<ClientMall>.Singleton.GetCountryGoods(MallFilter_CountryType2.Gift, type, sex).Count;
            }
            else {
                num = CSingleton<ClientMall>.Singleton.GetRecommendGoods(MallFilter_Recommend.Gift, sex).Count;
            }

            if (num > 0) {
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_gift_bag, UIFlag.none, false, type, UIFlag.none);
            }

            if (act != null) {
                act(num > 0);
            }
        }

        /// <summary>
        /// Button handlers and the wrap-content callback are wired once. The player's own sex is
        /// read only here and is later compared with the previewed sex.
        /// </summary>
        public override void InitWndOnAwake () {
            base.InitWndOnAwake();

            UIEventListener.Get(m_Back).onClick = OnClickBackBtn;
            UIEventListener.Get(m_BtnLove).onClick = OnClickLove;
            UIEventListener.Get(m_BtnMale).onClick = OnClickMale;
            UIEventListener.Get(m_BtnFemale).onClick = OnClickFemale;
            UIEventListener.Get(m_BtnRewardPreview).onClick = OnClickRewardPreview;
            UIEventListener.Get(m_BtnBuy).onClick = OnClickBuy;
            UIEventListener.Get(btn_Gotobag).onClick = OnClickToBag;
            UIEventListener.Get(btn_EggWelfare).onClick = OnClickEggWelfare;
            m_SelfSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;

            m_WrapContent.onInitializeItem = OnInitializeItem;

            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_22/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_22/Anchor_TR"), ESafeArea.Right, new List<string>(){"CurrencyRoot/Sprite_TopCurrencyBG"});
            SafeArea.AddComponent(this.transform.Find("Panel20-21/Anchor_CB"), ESafeArea.Right);
            SafeArea.AddComponent(this.transform.Find("Panel20-21/Anchor_CR"), ESafeArea.Right);
            SafeArea.AddComponent(this.transform.Find("Panel20-21/Anchor_DL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("Panel20-21/EggWalfareRoot"), ESafeArea.Left);
        }

        /// <summary>
        /// Each listener added here has a matching removal in RemoveMessage with the same name and
        /// handler; both lists must change together, or a handler stays attached after the window
        /// is gone.
        /// </summary>
        public override void RegisterMessage() {
            base.RegisterMessage();
            Messenger<uint>.AddListener("Str_OnMallGiftClickItem", OnMallGiftClickItem);
            Messenger<GameMsg_S2C_GetActivityEggRes>.AddListener("Str_OnGetEggWelfareInfoRes", OnGetEggWelfareInfoRes);
            Messenger<bool>.AddListener("Str_CheckEggWelfareRedPointState", CheckEggWelfareRedPointState);
            Messenger<bool>.AddListener("OnUseItemRes", OnGiftUsedListener);
        }

        public override void RemoveMessage() {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("Str_OnMallGiftClickItem", OnMallGiftClickItem);
            Messenger<GameMsg_S2C_GetActivityEggRes>.RemoveListener("Str_OnGetEggWelfareInfoRes", OnGetEggWelfareInfoRes);
            Messenger<bool>.RemoveListener("Str_CheckEggWelfareRedPointState", CheckEggWelfareRedPointState);
            Messenger<bool>.RemoveListener("OnUseItemRes", OnGiftUsedListener);
        }

        /// <summary>
        /// Called when a cell is clicked. Only the cells that actually hold data are refreshed:
        /// with 12 goods and 8 cells all 8 are refreshed, with 5 goods only the first 5.
        /// </summary>
        void OnMallGiftClickItem(uint arg1) {
            
            m_SelectItemId = arg1;
            var totolCout = m_GiftListData.Count >= m_ListCell.Count ? m_ListCell.Count : m_GiftListData.Count;
            for (int index = 0, count = totolCout; index < count; index++)
            {
                m_ListCell[index].reFreshSelect(arg1);
            }
            RefreshGiftUsedCount();
            // The welfare panel and its date range only appear for items listed in the activity
            // egg configuration; the dates are shown as month.day, so both years are dropped.
            EggWelfareRoot.SetActive(activityEggItemIds.Contains(arg1));
            if (activityEggItemIds.Contains(arg1))
            {
                var itemEgg = Config_t_activity_welfare_egg.Singleton.Array.FirstOrDefault(x => x.f_ItemID == arg1);
                lbl_BeginAndEndTime.text = string.Format("{0}.{1} - {2}.{3}", Convert.ToDateTime(itemEgg.f_BeginDate).Month, Convert.ToDateTime(itemEgg.f_BeginDate).Day,
                    Convert.ToDateTime(itemEgg.f_EndDate).Month, Convert.ToDateTime(itemEgg.f_EndDate).Day);
            }
        }

        void OnGiftUsedListener(bool success) {
            if (success) {
                RefreshGiftUsedCount();
            }
        }

        /// <summary>
        /// The opened-count line appears only for gifts whose config has f_Records equal to "1";
        /// calling Equals on the literal also returns false when the field is null. A gift with no
        /// entry in the opened-count dictionary shows 0.
        /// </summary>
        void RefreshGiftUsedCount() {
            Dictionary<uint, uint> openCountGiftNumData = CSingleton<ClientItem>.Singleton.OpenCountGiftNumData;
            Item_t_gift giftConfig = Config_t_gift.Singleton.GetConfig(m_SelectItemId);
            //彩蛋赠送活动
            if ("1".Equals(giftConfig.f_Records)) {
                m_EggGiftCountNode.SetActive(true);
                SetEggWelfareRedPointState();
                m_EggGiftCountText.text = string.Format(Localization.Get("[0F5DE0FF]当前彩蛋已累计开启[-][F73575FF]{0}[-][0F5DE0FF]个[-]"),
                     openCountGiftNumData.ContainsKey(m_SelectItemId) ? openCountGiftNumData[m_SelectItemId] : 0);
            }
            else {
                m_EggGiftCountNode.SetActive(false);
            }
        }
        /// <summary>
        /// 跳转到礼物
        /// </summary>
        /// <param name="go"></param>
        void OnClickToBag(GameObject go) {
            // The mall is hidden first, and this window's ID is passed to the bag window.
            UIManager.HideUIWnd(UIFlag.ui_mall);
            UIManager.ShowUISync(UIFlag.ui_bag, UIID, false, null, UIID);
        }

        /// <summary>
        /// 彩蛋活动界面
        /// </summary>
        /// <param name="go"></param>
        void OnClickEggWelfare(GameObject go) {
            UI_Egg_WelfareWnd.Create(m_SelectItemId);
        }

        /// <summary>
        /// The activity egg ID list must be loaded here before any click handler reads it. Each
        /// toggle is checked when its index equals the stored sort type, and all of them share one
        /// change handler.
        /// </summary>
        public override void OnShowWnd (UIWndData wndData) {
            base.OnShowWnd(wndData);

            //初始化活动颜蛋
            activityEggItemIds = Config_t_activity_welfare_egg.Singleton.GetEggItemIds();
            EggWelfareRoot.SetActive(false);
            
            for (int i = 0; i < m_Toggles.Length; i++) {
                m_Toggles[i].value = (int)showType == i;
                m_Toggles[i].onChange = OnCheckBoxChange;
            }

            // The background is loaded only when it is not already held; OnHideWnd destroys it and
            // clears the field, so every new show loads it again.
            if (m_BgAsset == null) {
                m_BgAsset = new ImageAssetItem("UI_BG/", "BG_Gift_Bag", true, false);
                m_BgAsset.Load(delegate () {
                    m_TxBg.mainTexture = m_BgAsset.TexObject;
                });
            }
            //加载彩蛋的底图
            m_GridTexBg.SetMainTexture("UI_BG/", "bg_eggitem");

            m_SelectedSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            // A local and the field both receive the filter; ReFreshItem reads the field.
            MallFilter_CountryType1 type1 = (MallFilter_CountryType1)wndData.ExData;
            this.type1 = (MallFilter_CountryType1)wndData.ExData;
            if (type1 != MallFilter_CountryType1.Default) {
                m_GiftListData = CSingleton<ClientMall>.Singleton.GetCountryGoods(MallFilter_CountryType2.Gift, type1, m_SelectedSex);
            }
            else {
                m_GiftListData = CSingleton<ClientMall>.Singleton.GetRecommendGoods(MallFilter_Recommend.Gift, m_SelectedSex);
            }

            // The wrap range is set from the list length before sorting, and sorting keeps the
            // same goods, so the range stays valid. With 10 goods the indices run from 0 to 9.
            m_WrapContent.minIndex = 0;
            m_WrapContent.maxIndex = m_GiftListData.Count - 1;

            
            // This always refreshes in the New order, even when another toggle is checked, and it
            // selects the first item.
            ReFreshItem(EMallEggsSHowType.EMallEggsSHowType_New);

            if (m_FittingLogic == null) {
                m_FittingLogic = new MallFittingClothesLogic();
            }

            // The fitting logic is created once and reused; it is reset for the current sex on
            // every show.
            m_FittingLogic.InitData(m_SelectedSex);
        }

        /// <summary>
        /// Fetches the list again under the same filter and sex, then sorts it in place through
        /// ref, so the sort may replace the list object. The default case keeps the fetched order.
        /// </summary>
        void ReFreshItem(EMallEggsSHowType type) {
            m_GiftListData = null;
            if (type1 != MallFilter_CountryType1.Default) {
                m_GiftListData = CSingleton<ClientMall>.Singleton.GetCountryGoods(MallFilter_CountryType2.Gift, type1, m_SelectedSex);
            }
            else {
                m_GiftListData = CSingleton<ClientMall>.Singleton.GetRecommendGoods(MallFilter_Recommend.Gift, m_SelectedSex);
            }
            switch (type) {
                case EMallEggsSHowType.EMallEggsSHowType_New:
                    CSingleton<ClientMall>.Singleton.SortGoodsByType(ref m_GiftListData, eMallGoodsSortType.ItemIsNew);
                    break;
                case EMallEggsSHowType.EMallEggsSHowType_GemFirst:
                    CSingleton<ClientMall>.Singleton.SortGoodsByType(ref m_GiftListData, eMallGoodsSortType.GemFirst);
                    break;
                case EMallEggsSHowType.EMallEggsSHowType_PtFirst:
                    CSingleton<ClientMall>.Singleton.SortGoodsByType(ref m_GiftListData, eMallGoodsSortType.PtFirst);
                    break;
                case EMallEggsSHowType.EMallEggsSHowType_GoldFirst:
                    CSingleton<ClientMall>.Singleton.SortGoodsByType(ref m_GiftListData, eMallGoodsSortType.GoldFirst);
                    break;
                case EMallEggsSHowType.EMallEggsSHowType_Populer:
                    CSingleton<ClientMall>.Singleton.SortGoodsByType(ref m_GiftListData, eMallGoodsSortType.Populer);
                    break;
                default:
                    break;
            }
            // Needs a non-empty list; CreateView only opens the window when goods exist.
            m_SelectItemId = m_GiftListData[0].ItemID;
            RefreshGiftUsedCount();
        }

        /// <summary>
        /// wrapIndex picks the cell view and realIndex picks the data item; slots past the end of
        /// the data are hidden rather than filled.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
            if (m_GiftListData.Count <= realIndex) {
                m_ListCell[wrapIndex].Hide();
                return;
            }
            // The cell gets the full list together with the selected ID, and calls back with its
            // goods when chosen, which stores them and reloads the preview for the sex being
            // shown.
            m_ListCell[wrapIndex].Show(firstSel == realIndex, m_SelectItemId, m_GiftListData[realIndex], CSingleton<ClientItem>.Singleton.GetItemIconName(m_GiftListData[realIndex].ItemData.ConfigData),m_GiftListData,
                (goods) => {
                    m_Goods = goods;
                    LoadPlayer(m_SelectedSex);
                });
            firstSel = -1;
        }

        /// <summary>
        /// Checking one toggle also unchecks another, and that change is ignored here. The toggle's
        /// index is cast to the sort type and compared with the label indices, so toggles, labels
        /// and enum values must stay in the same order.
        /// </summary>
        void OnCheckBoxChange(UICheckBox checkbox) {
            if (checkbox.value) {
                showType = (EMallEggsSHowType)checkbox.mIndex;
                for (int i = 0; i < m_TogglesLabel.Length; i++) {
                    m_TogglesLabel[i].color = checkbox.mIndex == i ? chooseColor : unChooseColor;
                }

                // firstSel goes back to 0 before the list is rebuilt, so the cell at index 0 is
                // selected again after the panel reset; the list must be refreshed before
                // UpdateAllItem so the cells read the new order.
                firstSel = 0;
                ReFreshItem(showType);
                m_WrapContent.ResetPanel();
                m_WrapContent.UpdateAllItem (false);
            }
        }

        /// <summary>
        /// Each of the two effects is loaded and instantiated at most once while its asset field is
        /// set. The instance is placed at zero offset under its anchor with unit scale and gets
        /// particle auto-sorting; OnHideWnd destroys both so a later call creates them again.
        /// </summary>
        public void ShowEffect() {
            if (m_SlidingAsset == null) {
                m_SlidingAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_003");
                m_SlidingAsset.Load(delegate () {
                    m_SlidingEffect = UnityEngine.Object.Instantiate(m_SlidingAsset.Prefab) as GameObject;
                    m_SlidingEffect.transform.parent = m_ObjEffect.transform;
                    m_SlidingEffect.transform.localPosition = Vector3.zero;
                    m_SlidingEffect.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect.transform.localScale = Vector3.one;
                    m_SlidingEffect.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect.SetActive(true);
                });
            }

            if (m_SlidingAsset1 == null) {
                m_SlidingAsset1 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_004");
                m_SlidingAsset1.Load(delegate () {
                    m_SlidingEffect1 = UnityEngine.Object.Instantiate(m_SlidingAsset1.Prefab) as GameObject;
                    m_SlidingEffect1.transform.parent = m_ObjEffect1.transform;
                    m_SlidingEffect1.transform.localPosition = Vector3.zero;
                    m_SlidingEffect1.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect1.transform.localScale = Vector3.one;
                    m_SlidingEffect1.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect1.SetActive(true);
                });
            }
        }

        /// <summary>
        /// Releases the resources made while shown, in order: the background, both preview
        /// characters, the effect assets with their instances, the cell views, and the selected
        /// goods.
        /// </summary>
        public override void OnHideWnd () {
            base.OnHideWnd();

            if (m_BgAsset != null) {
                m_BgAsset.Destroy();
                m_BgAsset = null;
            }

            if (m_SelfCharacter != null) {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_SelfCharacter.number);
                m_SelfCharacter = null;
            }

            if (m_OtherCharacter != null) {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_OtherCharacter.number);
                m_OtherCharacter = null;
            }

            if (m_SlidingAsset != null) {
                m_SlidingAsset.Destroy();
                m_SlidingAsset = null;
                UnityEngine.Object.Destroy(m_SlidingEffect);
            }

            if (m_SlidingAsset1 != null) {
                m_SlidingAsset1.Destroy();
                m_SlidingAsset1 = null;
                UnityEngine.Object.Destroy(m_SlidingEffect1);
            }

            for (int index = 0, count = m_ListCell.Count; index < count; index++) {
                m_ListCell[index].Hide();
            }
            m_Goods = null;
            // Any preview model still loading is made stale, so its callback destroys the result.
            loadModelId++;
            // The cell list is kept on hide so the same cells are reused when the window is shown
            // again.
        }

        void OnClickBackBtn(GameObject go) {
            UIManager.HideUIWnd(m_UIID);
        }

        /// <summary>
        /// The single and transform buttons are always hidden; only the lovers button depends on
        /// the outfit.
        /// </summary>
        void CheckBtn() {
            m_BtnSingle.SetActive(false);
            m_BtnLove.SetActive(m_LoversClothsIndex != 0);
            m_BtnTransform.SetActive(false);
        }

        /// <summary>
        /// Counter for preview loads; a load's result is kept only if no newer load or hide has
        /// raised it since.
        /// </summary>
        int loadModelId = 0;
        /// <summary>
        /// The character of the old sex is destroyed and its slot cleared before m_SelectedSex
        /// changes, because m_CurCharacter is chosen by that field. The lovers index is reset so
        /// the new outfit can set it again.
        /// </summary>
        private void loadModel_New(Sex_Type sexType)
        {
            if (m_CurCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_CurCharacter.number);
                if (m_SelectSelfSex)
                    m_SelfCharacter = null;
                else
                    m_OtherCharacter = null;
                m_LoversClothsIndex = 0;
                m_CharacterCtr.TargetPlayer = null;
            }

            m_SelectedSex = sexType;

            uint modelID;
            List<ClientItemData> clothesList = new List<ClientItemData>(); ;

            // The player's own model is used for their own sex; for the other sex, the fitting
            // logic supplies a default model and its starting clothes, and the gift items are
            // added after them.
            if (m_SelectSelfSex)
            {
                modelID = CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID;
            }
            else
            {
                m_FittingLogic.InitData(m_SelectedSex);
                m_FittingLogic.GetOriginClothItemList(ref clothesList);
                modelID = m_FittingLogic.modelID;
            }

            // Reads m_Goods, so a cell callback must have set it before a sex button is used. The
            // preview IDs and the reward drop list are taken from the male or female fields of the
            // gift config.
            if (m_GiftListData.Count > 0)
            {
                Item_t_gift itemGift = Config_t_gift.Singleton.GetConfig(m_Goods.ItemID);
                string sex = itemGift.f_PreviewIDM;
                if (m_SelectedSex != Sex_Type.Boy)
                    sex = itemGift.f_PreviewIDF;

                m_DropsId = itemGift.DropMaleIds;
                if (m_SelectedSex != Sex_Type.Boy)
                    m_DropsId = itemGift.DropFemaleId;

                // The preview string is split on '|' and each part is parsed as an item ID; a
                // string holding two IDs gives two items. IDs for which CreateItem returns null
                // are skipped, and the lovers index is taken from the first item that has a
                // non-zero one.
                string[] nums = sex.Split('|');
                int num = nums.Length;
                for (int i = 0; i < num; i++)
                {
                    ClientItemData itemData = ClientItemData.CreateItem(uint.Parse(nums[i]));
                    if (itemData != null)
                    {
                        clothesList.Add(itemData);

                        if (m_LoversClothsIndex == 0)
                        {
                            m_LoversClothsIndex = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(itemData.ItemID);
                        }
                    }
                }
            }
            // The load takes the current counter value and raises it. After two quick requests,
            // the first holds 0, the second holds 1 and the counter is 2, so when the first result
            // arrives 0 is not equal to 1 and that character is destroyed.
            int modelIndex = loadModelId++;
            AppInterface.GUIModule.ShowUIPlayer(modelID, clothesList, delegate (UIPlayer result)
            {
                if (modelIndex != (loadModelId - 1))
                {
                    AppInterface.GUIModule.PlayerManager.DestroyUICharacter(result.number);
                    return;
                }
                // The result goes into the slot for the sex selected at callback time, which
                // matches the request because any later load would have made this one stale. The
                // role camera is sized to the preview texture.
                if (m_SelectSelfSex)
                {
                    m_SelfCharacter = result;
                    m_SelfCharacter.CreateRoleCamera(m_CharacterCtr.ui_Tx.width, m_CharacterCtr.ui_Tx.height);
                    m_CharacterCtr.TargetPlayer = m_SelfCharacter;
                }
                else
                {
                    m_OtherCharacter = result;
                    m_OtherCharacter.CreateRoleCamera(m_CharacterCtr.ui_Tx.width, m_CharacterCtr.ui_Tx.height);
                    m_CharacterCtr.TargetPlayer = m_OtherCharacter;
                }

                if (m_GiftListData.Count > 0)
                {
                    m_ItemName.text = m_Goods.ItemData.ConfigData.f_Name;
                    ePriceType priceType = m_Goods.FirstPrice.PriceType;
                    // Exactly one of the two price groups is shown: the discount group with the
                    // original and current prices, or the plain group with the original price.
                    m_ItemOrg.SetActive(m_Goods.IsDiscount);
                    m_CurItem.SetActive(!m_Goods.IsDiscount);

                    // All coin icons show the sprite of the goods' currency type.
                    string spriteName = BagWndData_Def.GetUICurrencySpriteName(m_Goods.CurrencyType);
                    for (int index = 0, count = m_SpriteCoin.Length; index < count; index++)
                    {
                        m_SpriteCoin[index].spriteName = spriteName;
                    }

                    ClientGoodsPrices prices = m_Goods.GetGoodsPrices(priceType);
                    if (m_Goods.IsDiscount)
                    {
                        m_ItemOrgPrice.text = prices.OriginalPrice.ToString();
                        m_DisPrice.text = prices.CurrentPrice.ToString();
                    }
                    else
                    {
                        m_ItemPrice.text = prices.OriginalPrice.ToString();
                    }

                    CheckBtn();
                }
            }, null, false, true, true);
        }
        void LoadPlayer(Sex_Type sexType) {
            loadModel_New(sexType);
        }

        void OnClickLove(GameObject go) {
            // CheckBtn is called again after the lovers window opens.
            UI_LoversClothsShowWnd.CreateUI(m_LoversClothsIndex);
            CheckBtn();
        }

        /// <summary>
        /// Does nothing when the sex is already shown, so the preview is not loaded again for
        /// nothing.
        /// </summary>
        void OnClickMale(GameObject go) {
            if (m_SelectedSex != Sex_Type.Boy) {
                LoadPlayer(Sex_Type.Boy);
            }
        }

        void OnClickFemale(GameObject go) {
            if (m_SelectedSex != Sex_Type.Girl) {
                LoadPlayer(Sex_Type.Girl);
            }
        }

        void OnClickRewardPreview(GameObject go) {
            // The drop IDs come from the last preview load and match the sex that was being
            // previewed.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_gift_preview, UIFlag.none, false, m_DropsId, UIFlag.none);
        }

        /// <summary>
        /// Buying only works while the player's own sex is previewed; one unit of the selected
        /// goods is sent to the quick-buy window.
        /// </summary>
        void OnClickBuy(GameObject go) {
            if (!m_SelectSelfSex) {
                return;
            }
            UI_QuickBuyWnd.QuickBuyExData exData = new UI_QuickBuyWnd.QuickBuyExData();
            exData.buyID = m_Goods.ItemID;
            exData.buyCount = 1;
            UIManager.ShowUISync(UIFlag.ui_quick_buy,exData);
        }

        void OnGetEggWelfareInfoRes(GameMsg_S2C_GetActivityEggRes res) {
            SetEggWelfareRedPointState();
        }

        void CheckEggWelfareRedPointState(bool result) {
            SetEggWelfareRedPointState();
        }

        /// <summary>
        /// The red point shows only when the selected item has an entry set to true; a missing
        /// entry counts as false.
        /// </summary>
        void SetEggWelfareRedPointState() {
            bool showRedPoint = false;
            Dictionary<uint, bool> eggWelfareRedDic = CSingleton<ClientActivity>.Singleton.EggWelfareRedPoint;
            if (eggWelfareRedDic.ContainsKey(m_SelectItemId)) {
                showRedPoint = eggWelfareRedDic[m_SelectItemId];
            }
            icon_EggWelfare_RedPoint.SetActive(showRedPoint);
        }


    }
}
