/*
 * Previews a set of items on a 3D character or on a baby model, with one cell per item that
 * toggles it on or off. OnShowWnd reads a ClothsShowParam and picks the preview sex. It splits the
 * items into a list for that sex and a list for the opposite one, and fills slot dictionaries
 * keyed by item sub-type. It then starts loading the model in a coroutine and builds the cells.
 * The cells broadcast "ItemPreviewOnClickItem", which RefreshItem handles by dressing the current
 * model and updating the slot dictionary. The properties m_CurShowClientItem, m_CurCanShowItem and
 * CurCharacter compare m_SelectedSex with m_SelfSex to choose the self state or the other-sex
 * state, so a sex switch swaps the whole working set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using GMDataBase;
using NewPlayer;
using Polaris.Common.Service;
using UnityEngine;
using Vectrosity;

namespace Modules.UI
{
    /// <summary>
    /// Window registered under UIFlag.ui_item_info_preview. Model reloads destroy every character
    /// first, then poll each frame until a load callback sets CurCharacter again. Update eases the
    /// camera and the model rotation toward targets that CheckCameraType sets.
    /// </summary>
    public class UI_ItemInfoPreviewWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject Btn_SwitchRideMode;
        [SerializeField] private GameObject Btn_SwitchSex;
        [SerializeField] private GameObject Btn_EnterAct;
        [SerializeField] private UISprite m_SpSwitchRideMode;
        [SerializeField] private UISprite m_SpSwitchSex;
        [SerializeField] private UISprite m_SpEnterAct;
        [SerializeField] private GameObject Btn_Switch;
        [SerializeField] private TweenRotation m_objArrow;
        [SerializeField] private TweenPosition m_SwitchTweenPos;
        [SerializeField] private TweenPosition m_ItemBgTweenPos;
        [SerializeField] private UIGrid m_Grid;
        [SerializeField] private UI_ItemPreviewCell m_CellPrefab;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] private UI_BabyTexture m_babyTexture;
        [SerializeField] private UIScrollView m_CellScrollView;
        [SerializeField] private UITextureEx m_TxDressedUpBg;
        [SerializeField] private GameObject m_BgRoot;

        /// <summary>
        /// Payload that Create passes as the window's ExData and OnShowWnd casts back. With the
        /// default empty list and no earlier oneItem, OnShowWnd hides the three mode buttons and
        /// returns before loading a model or building cells.
        /// </summary>
        public class ClothsShowParam
        {
            /// <summary>
            /// True when opened from item info. In that mode the first item's equip config is
            /// expanded into its group or suit, and the sex switch button can appear.
            /// </summary>
            public bool isItemInfo = true;
            public byte modelID = 1;
            public List<ClientData.ClientItemData> curShowClothsData = new List<ClientData.ClientItemData>();
        }

        /// <summary>
        /// Cells created by LoadClothsCell. The list is destroyed and refilled on every rebuild,
        /// and RefreshOneCellSprite searches it by ItemID.
        /// </summary>
        private List<UI_ItemPreviewCell> m_ListItemPreviewCell = new List<UI_ItemPreviewCell>();
        /// <summary>
        /// Every item that fits m_SelfSex, duplicates of a sub-type included. Each one gets a cell.
        /// </summary>
        private List<ClientData.ClientItemData> m_AllClientItem = new List<ClientData.ClientItemData>();
        /// <summary>
        /// Same as m_AllClientItem, for the sex opposite to m_SelfSex.
        /// </summary>
        private List<ClientData.ClientItemData> m_OtherAllClientItem = new List<ClientData.ClientItemData>();
        /// <summary>
        /// Starts as a copy of m_AllClientItem. OnShowWnd removes any item whose sub-type was
        /// already taken, so at most one item per sub-type is put on the model at load time.
        /// </summary>
        private List<ClientData.ClientItemData> m_AllCanShowItem = new List<ClientData.ClientItemData>();
        /// <summary>
        /// Other-sex counterpart of m_AllCanShowItem, deduplicated the same way.
        /// </summary>
        private List<ClientData.ClientItemData> m_OtherAllCanShowItem = new List<ClientData.ClientItemData>();

        /// <summary>
        /// Slot dictionary for the self model: item sub-type (f_Type2) mapped to the item currently
        /// worn in that slot. Putting on an item of an occupied sub-type replaces the entry.
        /// </summary>
        private Dictionary<UInt16, ClientData.ClientItemData> m_ShowClientItem =
            new Dictionary<UInt16, ClientData.ClientItemData>();

        /// <summary>
        /// Slot dictionary for the other-sex model, keyed the same way as m_ShowClientItem.
        /// </summary>
        private Dictionary<UInt16, ClientData.ClientItemData> m_OtherShowClientItem =
            new Dictionary<UInt16, ClientData.ClientItemData>();

        /// <summary>
        /// Slot dictionary for whichever sex is on screen. RefreshItem, the camera framing and the
        /// motion and track checks all read and write through this property, so they follow a sex
        /// switch without further code.
        /// </summary>
        private Dictionary<UInt16, ClientData.ClientItemData> m_CurShowClientItem
        {
            get
            {
                if (m_SelectedSex != m_SelfSex)
                {
                    return m_OtherShowClientItem;
                }

                return m_ShowClientItem;
            }
        }

        /// <summary>
        /// The param's item list as passed in. Its first entry becomes oneItem, and outside
        /// item-info mode its entries are used directly without group or suit expansion.
        /// </summary>
        private List<ClientData.ClientItemData> m_CurPersonalClothsData = new List<ClientData.ClientItemData>();

        /// <summary>
        /// Deduplicated list for the sex on screen. CheckFootPrint and CheckAction use its count
        /// and first entry to decide whether a lone foot or motion item should play its preview.
        /// </summary>
        private List<ClientData.ClientItemData> m_CurCanShowItem
        {
            get
            {
                if (m_SelectedSex != m_SelfSex)
                {
                    return m_OtherAllCanShowItem;
                }

                return m_AllCanShowItem;
            }
        }

        /// <summary>
        /// Self model, other-sex model and passenger model. _coupleCharacter is only set by
        /// LoadCoupleModel during double ride. DestroyAllCharacter nulls all three, which the wait
        /// loops rely on to detect a finished reload.
        /// </summary>
        private UIPlayer _selfCharacter, _otherCharacter, _coupleCharacter;
        private UIPlayer CurCharacter
        {
            get
            {
                if (m_SelectedSex != m_SelfSex)
                {
                    return _otherCharacter;
                }

                return _selfCharacter;
            }
        }

        /// <summary>
        /// Baby model used instead of a character when oneItem is a baby item. It is built with the
        /// deduplicated item IDs of the current sex.
        /// </summary>
        private Baby.Baby m_CurBaby = null;

        /// <summary>
        /// First item of the passed list. It decides baby mode, which sex rule applies, and in
        /// item-info mode which group or suit is expanded.
        /// </summary>
        private ClientData.ClientItemData oneItem;
        /// <summary>
        /// Last item of sub-type Wing, Suit, Halo or Fenshen found for the self sex. ShowEnterAct
        /// uses it to look up a cloth scene.
        /// </summary>
        private ClientData.ClientItemData m_EquipData;
        /// <summary>
        /// Other-sex counterpart of m_EquipData, read by ShowEnterAct when the opposite sex is
        /// selected.
        /// </summary>
        private ClientData.ClientItemData m_OtherEquipData;

        /// <summary>
        /// First Mount item found for the self sex; a mount try-on in RefreshItem replaces it.
        /// SwitchRideMode, HideRide and ShowEnterAct all act on this value.
        /// </summary>
        private ClientData.ClientItemData m_VehicleData;
        /// <summary>
        /// Equip config of the first mount. Its f_RidePosition decides whether the second ride
        /// click loads a passenger or hides the mount.
        /// </summary>
        private Item_t_equip m_VehicleCfg;

        /// <summary>
        /// Created once and reused across shows. InitData is called with the selected sex on show
        /// and on each sex switch, and its modelID is used to load the other-sex model.
        /// </summary>
        private MallFittingClothesLogic m_FittingLogic;

        /// <summary>
        /// Kept from the last OnShowWnd. A wndData.ExData that is not a ClothsShowParam makes the
        /// cast there throw.
        /// </summary>
        private ClothsShowParam m_CurClothsShowParam;

        /// <summary>
        /// The player's current dressed-up data. Its background ID picks the window background.
        /// </summary>
        private ClientData.CurrDressedUp m_CurrSelectData = new ClientData.CurrDressedUp();

        /// <summary>
        /// An effect background and an image background replace each other; ClearBg destroys
        /// whichever exists before SetDressedUpBg loads a new one.
        /// </summary>
        private EffectAssetItem m_DressedUpBgEffect;

        private ImageAssetItem m_DressedUpBgImage;

        protected override UIFlag UIFlag => UIFlag.ui_item_info_preview;

        /// <summary>
        /// True while the current slot dictionary holds a Mount item. It seeds the ride-mode
        /// counter after a load or a sex switch.
        /// </summary>
        private bool isShowRide
        {
            get { return m_CurShowClientItem.ContainsKey((UInt16)ClientData.ItemType_Type.Mount); }
        }

        /// <summary>
        /// Returns the first motion slot present, checked in the order Motion1, Motion2, Motion3,
        /// or 0 when none is worn. CheckAction and PutOffMotion call it again after each removal to
        /// clear every motion slot. For example, with Motion1 and Motion3 worn it yields Motion1,
        /// then Motion3, then 0.
        /// </summary>
        private UInt16 m_curShowAction
        {
            get
            {
                if (m_CurShowClientItem.ContainsKey((UInt16)ClientData.ItemType_Type.Motion1))
                {
                    return (UInt16)ClientData.ItemType_Type.Motion1;
                }

                if (m_CurShowClientItem.ContainsKey((UInt16)ClientData.ItemType_Type.Motion2))
                {
                    return (UInt16)ClientData.ItemType_Type.Motion2;
                }

                if (m_CurShowClientItem.ContainsKey((UInt16)ClientData.ItemType_Type.Motion3))
                {
                    return (UInt16)ClientData.ItemType_Type.Motion3;
                }

                return 0;
            }
        }

        /// <summary>
        /// Builds a new list on each read, so a reload coroutine can keep its snapshot while the
        /// slot dictionary changes. Item order follows the dictionary's enumeration.
        /// </summary>
        private List<ClientData.ClientItemData> m_CurShowClientItemList
        {
            get
            {
                List<ClientData.ClientItemData> tmpList = new List<ClientData.ClientItemData>();
                foreach (var pair in m_CurShowClientItem)
                {
                    tmpList.Add(pair.Value);
                }

                return tmpList;
            }
        }

        /// <summary>
        /// Copied from the param on show; decides expansion versus direct use of the list and
        /// whether the sex button is shown.
        /// </summary>
        private bool m_IsItemInfo;

        /// <summary>
        /// Base camera local position, set to (0, 1, 8) after each model load. CheckCameraType adds
        /// a framing offset to it to get m_CameraMoveTargetPos, and Update lerps the camera there.
        /// </summary>
        private Vector3 m_OroginCameraPos;
        private Vector3 m_CameraMoveTargetPos;
        /// <summary>
        /// Both speeds are multiplied by Time.deltaTime to form the Lerp and Slerp factor. At 5 and
        /// 60 frames per second each frame covers about 8% of the remaining distance.
        /// </summary>
        private int m_CaMoveSpeed = 5;
        private int m_ModelRotaSpeed = 5;

        /// <summary>
        /// Identity means no rotation is pending. Update only slerps the model while this differs
        /// from identity and resets it to identity when done.
        /// </summary>
        private Quaternion m_TargetRotation = Quaternion.Euler(0f, 0f, 0f);

        /// <summary>
        /// Update does its automatic work only while m_IsCanAutoUpdateCha is true. It clears the
        /// position and rotation flags as each goal is reached, and once both are clear it hands
        /// control back to the user. CheckCameraType sets all three to true again.
        /// </summary>
        private bool m_IsCanAutoUpdatePos = true;
        private bool m_IsCanAutoUpdateRotate = true;
        private bool m_IsCanAutoUpdateCha = true;

        /// <summary>
        /// m_IsCanFlyTrack holds the last CheckCanFlyTrack result used to start a track walk, so
        /// RefreshItem can tell when it changes. While m_IsShowTrack is true, Update leaves the
        /// camera and the rotation alone.
        /// </summary>
        private bool m_IsCanFlyTrack;
        private bool m_IsShowTrack;

        /// <summary>
        /// Set while OnShowWnd scans the items, and used only to decide whether the ride and
        /// enter-action buttons are visible.
        /// </summary>
        private bool m_IsHaveRideMode;
        private bool m_IsHaveEnterAni;

        /// <summary>
        /// "man" or "woman". Appended to "sex_" to name the sex button sprite.
        /// </summary>
        private string m_Sex;

        /// <summary>
        /// Ride-mode state for SwitchRideMode, raised by one before each switch: 1 means single
        /// ride, 2 means double ride (or hide, for a mount without two seats), and 3 means hide.
        /// The hide paths reset it to 0. It is 1 after a load with a mount worn, so the first click
        /// goes to state 2.
        /// </summary>
        private uint m_ClickRideTimes = 0;

        /// <summary>
        /// Model used for the self character. OnShowWnd may replace the param's modelID when a
        /// cloth item doesn't fit the player's sex.
        /// </summary>
        private uint m_ModelId;
        /// <summary>
        /// Model used for the passenger in LoadCoupleModel, and for the other sex in
        /// ShowClothScene. m_CoupleIDInit marks that it was taken from the player's role, so
        /// OnShowWnd doesn't overwrite it with the default.
        /// </summary>
        private uint m_CoupleID;
        private bool m_CoupleIDInit;

        /// <summary>
        /// True while the item panel is shown. Each press of the switch button flips it and chooses
        /// whether the tweens play forward or in reverse.
        /// </summary>
        private bool m_CurIsShowItemPanel = true;

        /// <summary>
        /// The player's cloth optimize setting as it was when the window opened. OnHideWnd writes
        /// it back.
        /// </summary>
        private bool m_IsOpenOptimize = true;

        /// <summary>
        /// m_SelfSex is the sex chosen at show time, and m_SelectedSex is the sex on screen now.
        /// They differ only after an odd number of sex switches.
        /// </summary>
        private ClientData.Sex_Type m_SelfSex;
        private ClientData.Sex_Type m_SelectedSex;

        /// <summary>
        /// Slot IDs treated as upper-body items. IsContainUpBody and IsContainAllBody compare them
        /// with the keys of the current slot dictionary to frame the camera.
        /// </summary>
        private List<UInt16> m_UpBody = new List<ushort>()
        {
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Body,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Head,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.WaistBag,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Cloak,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Shoulder,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.JunLiBody,
        };

        /// <summary>
        /// Slot IDs treated as lower-body items, used with m_UpBody for camera framing.
        /// </summary>
        private List<UInt16> m_DownBody = new List<ushort>()
        {
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Trousers,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Foot,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.Shield,
            (ushort) Polaris.Component.ConfigService.ItemPosition_Emun.JunLiTrousers,
        };

        /// <summary>
        /// Opens the window synchronously with the param as its ExData, which OnShowWnd reads.
        /// </summary>
        public static void Create(ClothsShowParam clothsShowParam)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_item_info_preview, UIFlag.none, false, clothsShowParam,
                UIFlag.ui_item_info);
        }

        #region UI_UIBase

        /// <summary>
        /// Cells broadcast the item, a try-on flag and a click flag under this message name, and
        /// RefreshItem applies them to the model.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<ClientData.ClientItemData, Boolean, Boolean>.AddListener("ItemPreviewOnClickItem", RefreshItem);
        }

        /// <summary>
        /// Removes the same RefreshItem delegate, so the window stops reacting to cell clicks while
        /// it is not registered.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ClientData.ClientItemData, Boolean, Boolean>.RemoveListener("ItemPreviewOnClickItem",
                RefreshItem);
        }

        /// <summary>
        /// Wires the buttons once per instance. The safe-area anchors are found by hierarchy path,
        /// so renaming those prefab nodes makes Find return null.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // 按钮事件
            UIEventListener.Get(m_BtnClose).onClick = ClickBtnClose;
            UIEventListener.Get(Btn_SwitchRideMode).onClick = ClickBtnSwitchRideMode;
            UIEventListener.Get(Btn_SwitchSex).onClick = ClickBtnSwitchSex;
            UIEventListener.Get(Btn_EnterAct).onClick = ClickBtnEnterAct;
            UIEventListener.Get(Btn_Switch).onClick = ClickBtnSwitchItemBg;
            SafeArea.AddComponent(transform.Find("Panel_56/Panel_58/Anchor_L"),
                ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_56/Panel_58/Anchor_TL"),
                ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_56/Panel_58/Anchor_R"),
                ESafeArea.Right);
        }

        /// <summary>
        /// Order matters here. The setting is saved, the sex is decided, the item lists and slot
        /// dictionaries are built, the buttons and background are set up, and the model load
        /// starts. The cells are built last.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            SetActiveByRoot(true);

            // If cloth optimize is on, it is switched off for the preview; negating a true value
            // gives false. OnHideWnd restores the saved value.
            m_IsOpenOptimize = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton
                .IsOpenClothOptimize;
            if (m_IsOpenOptimize)
            {
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.IsOpenClothOptimize =
                    !UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton
                        .IsOpenClothOptimize;
            }

            if (wndData != null)
            {
                // A direct cast, so ExData must be a ClothsShowParam or this throws.
                m_CurClothsShowParam = (ClothsShowParam) wndData.ExData;
                m_IsItemInfo = m_CurClothsShowParam.isItemInfo;
                m_ModelId = m_CurClothsShowParam.modelID;
                m_CurPersonalClothsData = m_CurClothsShowParam.curShowClothsData;

                if (m_CurPersonalClothsData.Count > 0)
                {
                    oneItem = m_CurPersonalClothsData[0];
                }

                if (oneItem == null)
                {
                    Btn_SwitchRideMode.SetActive(false);
                    Btn_SwitchSex.SetActive(false);
                    Btn_EnterAct.SetActive(false);
                    return;
                }

                // The player's role sex. The cloth rules below compare items against it.
                ClientData.Sex_Type sex = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>
                    .Singleton
                    .RoleInfo.RoleSex;

                // Cloth items choose the sex by one rule set; baby and other items use the item's
                // sex need instead.
                if (oneItem.ConfigData.f_Type1 == (int) ClientData.ItemType_Fir.Cloth)
                {
                    if (m_IsItemInfo)
                    {
                        // In item-info mode, a cloth item that fits the player keeps the player's
                        // sex and the param's model.
                        if (oneItem.ComparedToSex(sex))
                        {
                            m_SelfSex = sex;
                        }
                        else
                        {
                            // The item doesn't fit the player, so the preview uses the opposite
                            // sex and sets m_ModelId to a fixed value chosen by the player's sex.
                            // The player's own role model becomes the couple model.
                            m_SelfSex = sex == ClientData.Sex_Type.Boy
                                ? ClientData.Sex_Type.Girl
                                : ClientData.Sex_Type.Boy;
                            m_ModelId = sex == ClientData.Sex_Type.Boy ? (uint) 3 : (uint) 1;
                            m_CoupleID = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton
                                .RoleInfo.ModelID;
                            m_CoupleIDInit = true;
                        }
                    }
                    else
                    {
                        // Outside item-info mode the sex comes from the default fashion config of
                        // the param's model, where f_Gender 0 means Boy.
                        Item_t_default_fashion templeteItem =
                            Config_t_default_fashion.Singleton.GetConfig(m_ModelId);
                        m_SelfSex = templeteItem.f_Gender == 0
                            ? ClientData.Sex_Type.Boy
                            : ClientData.Sex_Type.Girl;
                    }
                }
                else
                {
                    // Items for both sexes follow the carried baby's sex, with m_nSex 1 meaning
                    // Girl. Without a baby they fall back to Boy; other items use their own sex
                    // need as the sex.
                    if (oneItem.ConfigData.f_SexNeed == (int) ClientData.Sex_Type.Both)
                    {
                        UnityGMClient.BabyInfo babyInfo = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientBaby>
                            .Singleton
                            .GetCarriedBaby();
                        if (babyInfo != null)
                        {
                            if (babyInfo.m_nSex == 1)
                            {
                                m_SelfSex = ClientData.Sex_Type.Girl;
                            }
                            else
                            {
                                m_SelfSex = ClientData.Sex_Type.Boy;
                            }
                        }
                        else
                        {
                            m_SelfSex = ClientData.Sex_Type.Boy;
                        }
                    }
                    else
                    {
                        m_SelfSex = (ClientData.Sex_Type) oneItem.ConfigData.f_SexNeed;
                    }
                }

                // The preview starts on the chosen sex, so every Cur property reads the self state
                // until a sex switch.
                m_SelectedSex = m_SelfSex;
                //菜单中综合性别与预览性别一致时才显示对应性别
                int tmpSelfSex = m_SelfSex == ClientData.Sex_Type.Boy
                    ? (int) ClientData.Sex_Type.Girl
                    : (int) ClientData.Sex_Type.Boy;
                // tmpSelfSex is the sex opposite to m_SelfSex, and tmpOtherSex is m_SelfSex again.
                // An item joins a list unless it requires that list's opposite sex. For self Boy:
                // tmpSelfSex is Girl and tmpOtherSex is Boy, so a Girl item goes only to the other
                // list, a Boy item only to the self list, and a Both item to both.
                int tmpOtherSex = tmpSelfSex == (int) ClientData.Sex_Type.Girl
                    ? (int) ClientData.Sex_Type.Boy
                    : (int) ClientData.Sex_Type.Girl;

                if (m_IsItemInfo)
                {
                    // Expands oneItem into every member of its group or suit, or keeps it alone.
                    // Track items are added after that, and each config entry becomes a new item
                    // data object.
                    Item_t_equip item_t_equip = Config_t_equip.Singleton.GetConfig(oneItem.ItemID);
                    if (item_t_equip != null)
                    {
                        List<Item_t_equip> allGroupItem = new List<Item_t_equip>();

                        if (item_t_equip.IsGroup)
                        {
                            allGroupItem.AddRange(
                                Config_t_equip.Singleton.GetGroup(item_t_equip.f_GroupID));
                        }
                        else if (item_t_equip.IsSuit)
                        {
                            allGroupItem.AddRange(Config_t_equip.Singleton.GetSuit(item_t_equip.f_SuitID));
                        }
                        else
                        {
                            allGroupItem.Add(item_t_equip);
                        }

                        // Appends footprint items that belong with oneItem's group or suit, so
                        // they get cells and can be tried on too.
                        GetAllTrackEquip(ref allGroupItem);

                        foreach (Item_t_equip item in allGroupItem)
                        {
                            Item_t_item allItemConfig =
                                Config_t_item.Singleton.GetConfig(item.f_ItemID);

                            ClientData.ClientItemData tmpItemData =
                                ClientData.ClientItemData.CreateItem(item.f_ItemID);

                            // Entries with no item config, or that CreateItem returns null for,
                            // are skipped without a cell.
                            if (tmpItemData != null && allItemConfig != null)
                            {
                                if (allItemConfig.f_SexNeed != tmpSelfSex)
                                {
                                    m_AllClientItem.Add(tmpItemData);
                                    m_AllCanShowItem.Add(tmpItemData);

                                    // Only the first mount is kept as the ride vehicle, so the
                                    // ride button cycles that one vehicle.
                                    if (allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Mount &&
                                        m_VehicleData == null)
                                    {
                                        m_VehicleData = tmpItemData;
                                        m_VehicleCfg = item;
                                        m_IsHaveRideMode = true;
                                    }

                                    // Later matches overwrite earlier ones, so the last such item
                                    // decides both m_EquipData and whether the enter-action button
                                    // is shown.
                                    if (allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Wing ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Suit ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Halo ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Fenshen)
                                    {
                                        m_EquipData = tmpItemData;
                                        m_IsHaveEnterAni = item.f_EnterAction == 1;
                                    }
                                }

                                // The other-sex pass sets no vehicle or enter-action flag, so
                                // those come only from the self-sex items.
                                if (allItemConfig.f_SexNeed != tmpOtherSex)
                                {
                                    m_OtherAllClientItem.Add(tmpItemData);
                                    m_OtherAllCanShowItem.Add(tmpItemData);

                                    if (allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Wing ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Suit ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Halo ||
                                        allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Fenshen)
                                    {
                                        m_OtherEquipData = tmpItemData;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside item-info mode the given items are used as they are. Only the self
                    // lists are filled here, and the sex button stays hidden in this mode.
                    foreach (ClientData.ClientItemData itemData in m_CurPersonalClothsData)
                    {
                        Item_t_item allItemConfig =
                            Config_t_item.Singleton.GetConfig(itemData.ItemID);
                        Item_t_equip itemEquip = Config_t_equip.Singleton.GetConfig(itemData.ItemID);
                        
                        if (itemData != null && allItemConfig != null)
                        {
                            if (allItemConfig.f_SexNeed != tmpSelfSex)
                            {
                                m_AllClientItem.Add(itemData);
                                m_AllCanShowItem.Add(itemData);

                                if (allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Mount &&
                                    m_VehicleData == null)
                                {
                                    m_VehicleData = itemData;
                                    m_VehicleCfg = itemEquip;
                                    m_IsHaveRideMode = true;
                                }

                                if (allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Wing ||
                                    allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Suit ||
                                    allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Halo ||
                                    allItemConfig.f_Type2 == (int) ClientData.ItemType_Type.Fenshen)
                                {
                                    m_EquipData = itemData;
                                    m_IsHaveEnterAni = itemEquip.f_EnterAction == 1;
                                }
                            }
                        }
                    }
                }

                // Deduplicates by sub-type. The first item of each f_Type2 takes the slot. Later
                // items of that type are dropped from the can-show list but stay in the all list,
                // so their cells are built in the not-worn state. For example, with two hats only
                // the first is put on the model.
                foreach (ClientData.ClientItemData data in m_AllClientItem)
                {
                    if (m_ShowClientItem.ContainsKey(data.ConfigData.f_Type2))
                    {
                        m_AllCanShowItem.Remove(data);
                    }
                    else
                    {
                        m_ShowClientItem.Add(data.ConfigData.f_Type2, data);
                    }
                }

                // Same deduplication for the other-sex lists and slot dictionary.
                foreach (ClientData.ClientItemData data in m_OtherAllClientItem)
                {
                    if (m_OtherShowClientItem.ContainsKey(data.ConfigData.f_Type2))
                    {
                        m_OtherAllCanShowItem.Remove(data);
                    }
                    else
                    {
                        m_OtherShowClientItem.Add(data.ConfigData.f_Type2, data);
                    }
                }

                // Reused across shows; InitData below sets it up for the sex on screen.
                if (m_FittingLogic == null)
                {
                    m_FittingLogic = new MallFittingClothesLogic();
                }

                m_FittingLogic.InitData(m_SelectedSex);

                m_Sex = m_SelectedSex == ClientData.Sex_Type.Boy ? "man" : "woman";
                // Without a couple model taken from the role, the default depends only on the
                // selected sex.
                if (!m_CoupleIDInit)
                {
                    m_CoupleID = m_SelectedSex == ClientData.Sex_Type.Boy ? (uint) 3 : (uint) 1;
                }

                m_SpSwitchSex.spriteName =
                    "sex_" + m_Sex;

                // Baby previews offer none of the ride, sex or enter-action modes.
                if (oneItem.Isbaby)
                {
                    Btn_SwitchRideMode.SetActive(false);
                    Btn_SwitchSex.SetActive(false);
                    Btn_EnterAct.SetActive(false);
                }
                else
                {
                    // Outside item-info mode the other-sex lists stay empty, so the sex button is
                    // hidden; in item-info mode it appears only when the other sex has at least
                    // one item.
                    if (!m_IsItemInfo)
                    {
                        Btn_SwitchRideMode.SetActive(m_IsHaveRideMode);
                        Btn_SwitchSex.SetActive(false);
                        Btn_EnterAct.SetActive(m_IsHaveEnterAni);
                    }
                    else
                    {
                        Btn_SwitchRideMode.SetActive(m_IsHaveRideMode);
                        Btn_SwitchSex.SetActive(m_OtherAllClientItem.Count > 0);
                        Btn_EnterAct.SetActive(m_IsHaveEnterAni);
                    }
                }

                // Packs the visible buttons together. The three original positions are read before
                // any button moves, and each visible button takes the next one in order. For
                // example, with the ride button hidden, the sex button moves to the ride slot and
                // the enter button moves to the sex slot.
                List<GameObject> activeBtns = new List<GameObject>()
                {
                    Btn_SwitchRideMode,
                    Btn_SwitchSex,
                    Btn_EnterAct
                };

                List<Vector3> activeBtnPos = new List<Vector3>()
                {
                    Btn_SwitchRideMode.transform.localPosition,
                    Btn_SwitchSex.transform.localPosition,
                    Btn_EnterAct.transform.localPosition
                };

                int activeIndex = 0;
                foreach (GameObject go in activeBtns)
                {
                    if (go.activeSelf)
                    {
                        go.transform.localPosition = activeBtnPos[activeIndex];
                        activeIndex++;
                    }
                }

                // The background follows the player's current dressed-up choice, not the previewed
                // items.
                m_CurrSelectData =
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton
                        .GetCurrDressedUp;

                InitDressedUpBg(m_CurrSelectData);

                // The model loads asynchronously, after OnShowWnd returns. The cells below are
                // built at once from the self lists.
                StartCoroutine(ShowWndAsync());
            }

            LoadClothsCell(m_AllClientItem, m_AllCanShowItem);
        }

        /// <summary>
        /// Shows the wait message while loading. A baby model is created at once; a character is
        /// requested and polled each frame until the callback fires. Camera framing and the ride
        /// counter are set only after the model exists.
        /// </summary>
        private IEnumerator ShowWndAsync()
        {
            UIMessageMgr.ShowMsgWait(true, "");

            if (oneItem.Isbaby)
            {
                List<UInt32> babyCloths = new List<UInt32>();
                for (int i = 0; i < m_AllCanShowItem.Count; i++)
                {
                    babyCloths.Add(m_AllCanShowItem[i].ItemID);
                }

                // The character view and the baby view share the preview area, so one is hidden
                // while the other is shown.
                m_CharacterCtrl.gameObject.SetActive(false);
                m_babyTexture.Show = true;
                m_CurBaby = m_babyTexture.BabyRenderer.CreateModel(UnityGMClient.BabyInfo.Stage.Child,
                    m_SelfSex, babyCloths);
            }
            else
            {
                m_CharacterCtrl.gameObject.SetActive(true);
                m_babyTexture.Show = false;

                bool isLoad = false;
                // The callback may fire on a later frame. isLoad is captured by the lambda and
                // polled below.
                AppInterface.GUIModule.ShowUIPlayer(
                    m_ModelId,
                    m_AllCanShowItem,
                    (UIPlayer result) =>
                    {
                        isLoad = true;
                        _selfCharacter = result;
                        _selfCharacter.CreateRoleCamera();
                        m_CharacterCtrl.TargetPlayer = _selfCharacter;
                        CheckFootPrint();
                        CheckAction();
                        // Set in the callback so that CheckCameraType, which runs after the wait,
                        // adds its offset to this base.
                        m_OroginCameraPos = new Vector3(0, 1, 8);
                    });

                while (!isLoad)
                {
                    yield return null;
                }
            }

            CheckCameraType();

            // With a mount already worn, the ride state starts at single ride, so the first ride
            // click goes to double ride.
            if (isShowRide)
            {
                m_ClickRideTimes++;
            }

            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// Works only when the track feature is on and oneItem isn't a baby item. It handles three
        /// cases. A lone track item pulls in the group or suit of the second entry in each
        /// footprint suit list. A suit pulls in the footprint matched to its suit ID by oneItem's
        /// sex need. A group does the same for its first suit member.
        /// </summary>
        private void GetAllTrackEquip(ref List<Item_t_equip> allGroupItem)
        {
            if (GameDefine.IsTrackOpen && !oneItem.Isbaby)
            {
                Item_t_equip item_t_equip = Config_t_equip.Singleton.GetConfig(oneItem.ItemID);
                Item_t_item item_t_item = Config_t_item.Singleton.GetConfig(oneItem.ItemID);

                Item_t_footprint footPrintConfig = null;

                // A track item that is not part of a group or suit. Its footprint config names
                // male and female suit groups.
                if (oneItem.ConfigData.IsTrack && !item_t_equip.IsGroup && !item_t_equip.IsSuit)
                {
                    footPrintConfig = Config_t_footprint.Singleton.GetConfig(oneItem.ItemID);

                    if (footPrintConfig.f_Group_Male != 0 || footPrintConfig.f_Group_Female != 0)
                    {
                        List<Item_t_equip> templeteMaleData =
                            Config_t_equip.Singleton.GetSuit(footPrintConfig.f_Group_Male);
                        List<Item_t_equip> templeteFmaleData =
                            Config_t_equip.Singleton.GetSuit(footPrintConfig.f_Group_Female);

                        if (templeteMaleData != null)
                        {
                            if (templeteMaleData[1].IsGroup)
                            {
                                allGroupItem.AddRange(
                                    Config_t_equip.Singleton.GetGroup(
                                        templeteMaleData[1].f_GroupID));
                            }
                            else if (templeteMaleData[1].IsSuit)
                            {
                                allGroupItem.AddRange(Config_t_equip.Singleton
                                    .GetSuit(
                                        templeteMaleData[1].f_SuitID));
                                if (templeteFmaleData != null &&
                                    templeteFmaleData[1].IsSuit)
                                {
                                    allGroupItem.AddRange(
                                        Config_t_equip.Singleton.GetSuit(
                                            templeteFmaleData[1].f_SuitID));
                                }
                            }
                        }
                    }
                }
                else if (item_t_equip.IsSuit)
                {
                    // Boy or Girl selects which footprint SuitByGroup returns for this suit. Other
                    // sex needs add nothing.
                    if (item_t_item.f_SexNeed == (int) ClientData.Sex_Type
                        .Boy)
                    {
                        footPrintConfig = Config_t_footprint.Singleton
                            .SuitByGroup(item_t_equip.f_SuitID, true);
                        if (footPrintConfig != null)
                        {
                            allGroupItem.Add(Config_t_equip.Singleton.GetConfig(
                                footPrintConfig.f_ItemID));
                        }
                    }
                    else if (item_t_item.f_SexNeed == (int) ClientData.Sex_Type
                                 .Girl)
                    {
                        footPrintConfig = Config_t_footprint.Singleton
                            .SuitByGroup(item_t_equip.f_SuitID, false);
                        if (footPrintConfig != null)
                        {
                            allGroupItem.Add(Config_t_equip.Singleton.GetConfig(
                                footPrintConfig.f_ItemID));
                        }
                    }
                }
                else if (item_t_equip.IsGroup)
                {
                    List<Item_t_equip> groupData =
                        Config_t_equip.Singleton.GetGroup(item_t_equip.f_GroupID);
                    // Only the group's first suit member is used; the break below stops the scan.
                    // The sex need is read from oneItem's config, not from the member's.
                    foreach (Item_t_equip item in groupData)
                    {
                        if (item.IsSuit)
                        {
                            Item_t_item itemConfig =
                                Config_t_item.Singleton.GetConfig(oneItem.ItemID);
                            if (itemConfig.f_SexNeed == (int) ClientData.Sex_Type.Boy)
                            {
                                footPrintConfig = Config_t_footprint.Singleton
                                    .SuitByGroup(item.f_SuitID, true);
                                if (footPrintConfig != null)
                                {
                                    allGroupItem.Add(Config_t_equip.Singleton.GetConfig(
                                        footPrintConfig.f_ItemID));
                                }
                            }
                            else if (itemConfig.f_SexNeed == (int) ClientData.Sex_Type
                                         .Girl)
                            {
                                footPrintConfig = Config_t_footprint.Singleton
                                    .SuitByGroup(item.f_SuitID, false);
                                if (footPrintConfig != null)
                                {
                                    allGroupItem.Add(Config_t_equip.Singleton.GetConfig(
                                        footPrintConfig.f_ItemID));
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when a worn item has an equip config with a nonzero f_StandbyAction and a worn
        /// item is a track. Baby previews always return false.
        /// </summary>
        private bool CheckCanFlyTrack()
        {
            if (!oneItem.Isbaby)
            {
                bool isHaveFly = false;
                bool isHaveTrack = false;

                foreach (var data in m_CurShowClientItem)
                {
                    ClientData.ClientItemData itemData = data.Value;
                    if (Config_t_equip.Singleton.GetConfig(itemData.ItemID).f_StandbyAction != 0)
                    {
                        isHaveFly = true;
                    }

                    if (itemData.ConfigData.IsTrack)
                    {
                        isHaveTrack = true;
                    }
                }

                return isHaveFly && isHaveTrack;
            }

            return false;
        }

        /// <summary>
        /// When the foot slot is filled at load time, a foot item that is the only item starts the
        /// track walk. With other items present, the foot item is taken off and its slot is
        /// cleared.
        /// </summary>
        private void CheckFootPrint()
        {
            if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot))
            {
                if (m_CurCanShowItem.Count == 1)
                {
                    RefreshTrackPreview(m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Foot], true);
                }
                else if (m_CurCanShowItem.Count > 1)
                {
                    RefreshTrackPreview(m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Foot], false);
                }
            }
        }

        /// <summary>
        /// When a motion is worn at load time and the can-show list has any item outside the motion
        /// range, every motion slot is taken off and cleared. Otherwise the list holds only motions
        /// and the first one plays. For example, a list of a hat and a Motion1 item drops Motion1.
        /// </summary>
        private void CheckAction()
        {
            if (m_curShowAction != 0)
            {
                bool isExits = false;

                foreach (ClientData.ClientItemData itemData in m_CurCanShowItem)
                {
                    if (itemData.ConfigData.f_Type2 < (int) ClientData.ItemType_Type.Motion1 ||
                        itemData.ConfigData.f_Type2 > (int) ClientData.ItemType_Type.Motion3)
                    {
                        isExits = true;
                        break;
                    }
                }

                if (isExits)
                {
                    while (m_curShowAction != 0)
                    {
                        // m_curShowAction is re-read after each removal, so the loop ends once no
                        // motion slot is left.
                        UInt16 key = m_curShowAction;
                        RefreshOneCellSprite(m_CurShowClientItem[key], false);
                        CurCharacter.PutOffOneCostumes(
                            m_CurShowClientItem[key],
                            false);
                        m_CurShowClientItem.Remove(key);
                    }
                }
                else
                {
                    CurCharacter.ShowMotionInMallPreview(m_CurCanShowItem[0]);
                }
            }
        }

        /// <summary>
        /// Try-on marks the track as shown, which pauses Update's camera work, and starts a walk
        /// preview that flies when CheckCanFlyTrack allows it. Take-off stops the walk, puts a worn
        /// mount back on, unchecks the foot cell and removes the Foot slot. It requires that slot
        /// to exist, since the indexer throws otherwise.
        /// </summary>
        private void RefreshTrackPreview(ClientData.ClientItemData itemData, bool isTryOn)
        {
            if (isTryOn)
            {
                m_IsShowTrack = true;
                m_IsCanFlyTrack = CheckCanFlyTrack();
                CurCharacter.ShowTrackWalkPreview(itemData,
                    m_IsCanFlyTrack);
            }
            else
            {
                CurCharacter.StopTrackWalkPreview();
                m_IsShowTrack = false;

                if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Mount))
                {
                    CurCharacter.PutOnOneCostumesWithDiscolor(
                        m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Mount],
                        null,
                        true, false);
                }

                RefreshOneCellSprite(m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Foot], false);
                m_CurShowClientItem.Remove((UInt16) ClientData.ItemType_Type.Foot);
                CurCharacter.CheckCanFly();
            }

            // The character control's BoxCollider is off during a track walk and on again when it
            // ends.
            m_CharacterCtrl.GetComponent<BoxCollider>().enabled = !isTryOn;
        }

        /// <summary>
        /// Handles a cell toggle for equip items only. A null item or a non-equip item is ignored.
        /// Try-on dresses the model, settles conflicts between mount, track and motion, and updates
        /// the slot. Take-off undresses the model and removes the slot. Afterwards the track camera
        /// is reapplied if a foot item is still worn, and CheckCameraType reframes the view.
        /// </summary>
        private void RefreshItem(ClientData.ClientItemData itemData,
            Boolean isTryOn, Boolean isClick = false)
        {
            if (itemData != null && itemData.IsEquip())
            {
                if (isTryOn)
                {
                    if (oneItem.Isbaby)
                    {
                        m_babyTexture.BabyRenderer.PutOnOneCostumes(itemData);
                    }
                    else
                    {
                        // Motion items can't play together with a mount or a track walk, so
                        // whichever is active is removed first. The motion then starts, inside
                        // HideRide's reload callback when a mount had to go.
                        if (itemData.ConfigData.f_Type1 ==
                            (int) ClientData.ItemType_Fir.Cloth
                            && itemData.ConfigData.f_Type2 >= (int) ClientData.ItemType_Type.Motion1
                            && itemData.ConfigData.f_Type2 <= (int) ClientData.ItemType_Type.Motion3)
                        {
                            if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Mount))
                            {
                                PutOffVehicle(() =>
                                {
                                    CurCharacter.ShowMotionInMallPreview(itemData);
                                });
                            }
                            else
                            {
                                if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot))
                                {
                                    RefreshTrackPreview(
                                        m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Foot], false);
                                    CurCharacter.ShowMotionInMallPreview(itemData);
                                }
                                else
                                {
                                    CurCharacter.ShowMotionInMallPreview(
                                        itemData);
                                }
                            }
                        }
                        else if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot))
                        {
                            CurCharacter.PutOnOneCostumesWithDiscolor(
                                itemData,
                                null, false, true);
                        }
                        else
                        {
                            CurCharacter.PutOnOneCostumesWithDiscolor(
                                itemData,
                                null, false, false);
                        }
                    }

                    // An item of an occupied sub-type replaces the old one. The old cell is
                    // unchecked only for a click; other callers refresh cells themselves.
                    if (m_CurShowClientItem.ContainsKey(itemData.ConfigData.f_Type2))
                    {
                        if (isClick)
                        {
                            RefreshOneCellSprite(m_CurShowClientItem[itemData.ConfigData.f_Type2], false);
                        }

                        m_CurShowClientItem[itemData.ConfigData.f_Type2] = itemData;
                    }
                    else
                    {
                        m_CurShowClientItem.Add(itemData.ConfigData.f_Type2, itemData);
                    }

                    // A mount can't share the model with a track walk or a motion, so those are
                    // removed first. On a click the model is reloaded through HideRide and the
                    // mount is put on afterwards, with the ride state set to single ride;
                    // otherwise only the cell is checked.
                    if (itemData.ConfigData.f_Type2 == (int) ClientData.ItemType_Type.Mount)
                    {
                        m_VehicleData = itemData;
                        if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot))
                        {
                            RefreshTrackPreview(
                                m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Foot], false);
                        }
                        else
                        {
                            if (m_curShowAction != 0)
                            {
                                PutOffMotion();
                                CurCharacter.CheckCanFly();
                            }
                        }

                        if (isClick)
                        {
                            StartCoroutine(HideRide(() =>
                            {
                                CurCharacter.PutOnOneCostumesWithDiscolor(
                                    itemData,
                                    null, false, false);
                                m_SpSwitchRideMode.spriteName = "single_ride";
                                m_ClickRideTimes = 1;
                            }));
                        }
                        else
                        {
                            RefreshOneCellSprite(itemData, true);
                        }
                    }
                    else if (itemData.ConfigData.f_Type2 == (int) ClientData.ItemType_Type.Foot)
                    {
                        if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Mount))
                        {
                            PutOffVehicle(() => { RefreshTrackPreview(itemData, isTryOn); });
                        }
                        else
                        {
                            if (m_curShowAction != 0)
                            {
                                PutOffMotion();
                                RefreshTrackPreview(itemData, isTryOn);
                            }
                            else
                            {
                                RefreshTrackPreview(itemData,
                                    isTryOn);
                            }
                        }
                    }
                    else if (itemData.ConfigData.f_Type2 == (int) ClientData.ItemType_Type.Weapon)
                    {
                        // Turns the model to show the weapon. The CheckCameraType call at the end
                        // resets this unless the weapon is the only worn item.
                        m_TargetRotation = Quaternion.Euler(0f, -150f, 0f);
                    }
                }
                else
                {
                    if (itemData.ConfigData.f_Type1 ==
                        (int) ClientData.ItemType_Fir.Cloth
                        && itemData.ConfigData.f_Type2 >= (int) ClientData.ItemType_Type.Motion1
                        && itemData.ConfigData.f_Type2 <= (int) ClientData.ItemType_Type.Motion3)
                    {
                        CurCharacter.StopMotionPreview();
                    }
                    else if (itemData.ConfigData.f_Type2 == (int) ClientData.ItemType_Type.Foot)
                    {
                        RefreshTrackPreview(itemData, isTryOn);
                    }

                    // Removing a mount reloads the model without it through HideRide. The cell is
                    // unchecked here unless this was a click, where the cell handles itself.
                    if (itemData.ConfigData.f_Type2 == (int) ClientData.ItemType_Type.Mount)
                    {
                        StartCoroutine(HideRide());
                        if (!isClick)
                        {
                            RefreshOneCellSprite(itemData, false);
                        }
                    }
                    else
                    {
                        if (oneItem.Isbaby)
                        {
                            m_babyTexture.BabyRenderer.PutOffOneCostumes(itemData);
                        }
                        else
                        {
                            // While a foot item is still worn, the last argument passed to
                            // PutOffOneCostumes is true.
                            if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot) &&
                                itemData.ConfigData.f_Type2 !=
                                (int) ClientData.ItemType_Type.Foot)
                            {
                                CurCharacter.PutOffOneCostumes(itemData, true);
                            }
                            else
                            {
                                CurCharacter.PutOffOneCostumes(itemData, false);
                            }
                        }
                    }

                    // The slot is dropped after the model work above, so HideRide's snapshot can
                    // still include the mount, and it removes that mount itself.
                    m_CurShowClientItem.Remove(itemData.ConfigData.f_Type2);
                }

                // CurCharacter can be null here while a reload started above is still pending.
                if (CurCharacter != null && m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Foot))
                {
                    // With a foot item still worn, every change except the foot try-on itself
                    // restores the fixed track camera: position (0, 4.6, 8), pitch 24, yaw 180,
                    // field of view 20.
                    if (!isTryOn || itemData.ConfigData.f_Type2 != (int) ClientData.ItemType_Type.Foot)
                    {
                        CurCharacter.playerCamer.transform.localPosition =
                            new Vector3(0, 4.6f, 8);
                        CurCharacter.playerCamer.transform.localRotation =
                            Quaternion.Euler(24f,
                                180f, 0f);
                        CurCharacter.uiPlayerCa.fieldOfView = 20;
                        // When the fly capability changed since the walk started, the walk is
                        // restarted with the new flag.
                        if (m_IsCanFlyTrack != CheckCanFlyTrack())
                        {
                            RefreshTrackPreview(itemData, true);
                        }
                    }
                }

                CheckCameraType();
            }
        }

        /// <summary>
        /// Unchecks the mount cell and removes the Mount slot. HideRide then reloads the model
        /// without the mount and runs the action after the reload. The caller must make sure a
        /// mount is worn.
        /// </summary>
        private void PutOffVehicle(Action action)
        {
            RefreshOneCellSprite(m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Mount],
                false);
            m_CurShowClientItem.Remove((UInt16) ClientData.ItemType_Type.Mount);
            StartCoroutine(HideRide(action));
        }

        /// <summary>
        /// Stops the motion preview and clears every motion slot in the order Motion1, Motion2,
        /// Motion3, unchecking each cell. Unlike CheckAction, it doesn't call PutOffOneCostumes for
        /// them.
        /// </summary>
        private void PutOffMotion()
        {
            UInt16 key = m_curShowAction;

            CurCharacter.StopMotionPreview();

            while (key != 0)
            {
                RefreshOneCellSprite(m_CurShowClientItem[key], false);
                m_CurShowClientItem.Remove(key);
                key = m_curShowAction;
            }
        }

        /// <summary>
        /// Sets the model rotation and the camera target from the worn slots, checked in order.
        /// Only a weapon worn: yaw -150. Mount worn: +2 in z, which gives (0, 1, 10). Only a hand
        /// item: -4 in z, and yaw 55 for Boy or -66 for Girl. Only shoes: -4 in z. When every slot
        /// is a body slot: up only gives (0, 1.3, 4) and down only gives (0, 0.5, 4). Anything else
        /// keeps the base (0, 1, 8).
        /// </summary>
        private void CheckCameraType()
        {
            if (m_CurShowClientItem.Count == 1 &&
                m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Weapon))
            {
                //武器 镜头转向
                m_TargetRotation = Quaternion.Euler(0f, -150f, 0f);
            }
            else
            {
                m_TargetRotation = Quaternion.Euler(0f, 0f, 0f);
            }

            Vector3 move = Vector3.zero;
            if (m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Mount))
            {
                move = new Vector3(0, 0, 2f);
            }
            else
            {
                if (m_CurShowClientItem.Count == 1 &&
                    m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Hand))
                {
                    //手饰
                    move = new Vector3(0, 0, -4f);
                    if (m_SelectedSex == ClientData.Sex_Type.Boy)
                    {
                        m_TargetRotation = Quaternion.Euler(0f, 55f, 0f);
                    }
                    else
                    {
                        m_TargetRotation = Quaternion.Euler(0f, -66f, 0f);
                    }
                }
                else if (m_CurShowClientItem.Count == 1 &&
                         m_CurShowClientItem.ContainsKey((UInt16) ClientData.ItemType_Type.Shoes))
                {
                    //鞋子
                    move = new Vector3(0, 0, -4f);
                }
                else if (!IsContainAllBody())
                {
                    if (IsContainUpBody() && !IsContainDownBody())
                    {
                        //衣服
                        move = new Vector3(0, 0.3f, -4f);
                    }
                    else if (!IsContainUpBody() && IsContainDownBody())
                    {
                        //裤子
                        move = new Vector3(0, -0.5f, -4f);
                    }
                }
            }

            // Setting all three flags restarts Update's easing, which also locks user control
            // until the target is reached.
            m_IsCanAutoUpdatePos = true;
            m_IsCanAutoUpdateRotate = true;
            m_IsCanAutoUpdateCha = true;

            m_CameraMoveTargetPos = m_OroginCameraPos + move;
        }

        /// <summary>
        /// Matches the first cell with the same ItemID and sets its preview flag and check sprite.
        /// A null item, or an item with no cell, changes nothing.
        /// </summary>
        private void RefreshOneCellSprite(ClientData.ClientItemData itemData, bool isPutOn)
        {
            if (itemData != null)
            {
                foreach (UI_ItemPreviewCell cell in m_ListItemPreviewCell)
                {
                    if (cell.ItemData.ItemID == itemData.ItemID)
                    {
                        if (isPutOn)
                        {
                            cell.IsClothPreview = true;
                            cell.ItemIsEquip.spriteName = "clothInfo_check";
                        }
                        else
                        {
                            cell.IsClothPreview = false;
                            cell.ItemIsEquip.spriteName = "clothInfo_Unchecked";
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as any slot listed in m_UpBody is worn.
        /// </summary>
        private bool IsContainUpBody()
        {
            foreach (var type in m_UpBody)
            {
                if (m_CurShowClientItem.ContainsKey(type))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as any slot listed in m_DownBody is worn.
        /// </summary>
        private bool IsContainDownBody()
        {
            foreach (var type in m_DownBody)
            {
                if (m_CurShowClientItem.ContainsKey(type))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when some worn slot is in neither m_UpBody nor m_DownBody. It returns false
        /// when every slot is a body slot or nothing is worn. For example, Body plus Wing returns
        /// true, so CheckCameraType skips the upper and lower framing.
        /// </summary>
        private bool IsContainAllBody()
        {
            foreach (var data in m_CurShowClientItem)
            {
                bool isContainUp = false;
                bool isContainDown = false;

                foreach (UInt16 up in m_UpBody)
                {
                    if (up == data.Key)
                    {
                        isContainUp = true;
                        break;
                    }
                }

                foreach (UInt16 down in m_DownBody)
                {
                    if (down == data.Key)
                    {
                        isContainDown = true;
                        break;
                    }
                }

                if (!isContainUp && !isContainDown)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Update

        /// <summary>
        /// While the auto update runs, user scale, move and rotate stay off. During a track walk
        /// nothing else happens, so the lock lasts until the walk ends and framing completes.
        /// </summary>
        private void Update()
        {
            if (m_IsCanAutoUpdateCha)
            {
                m_CharacterCtrl.m_CanScale = false;
                m_CharacterCtrl.m_CanMove = false;
                m_CharacterCtrl.m_CanRotate = false;

                if (!m_IsShowTrack)
                {
                    // Eases the camera toward the target and snaps it there once it is within 0.1
                    // units, so the lerp doesn't creep forever.
                    if (CurCharacter != null
                        && CurCharacter.playerCamer.transform.localPosition != m_CameraMoveTargetPos)
                    {
                        Vector3 newPos = Vector3.Lerp(
                            CurCharacter.playerCamer.transform.localPosition,
                            m_CameraMoveTargetPos,
                            m_CaMoveSpeed * Time.deltaTime);

                        CurCharacter.playerCamer.transform.localPosition = newPos;

                        if (Vector3.Distance(
                                CurCharacter.playerCamer.transform.localPosition,
                                m_CameraMoveTargetPos) < 0.1f)
                        {
                            CurCharacter.playerCamer.transform.localPosition = m_CameraMoveTargetPos;
                            m_IsCanAutoUpdatePos = false;
                        }
                    }
                    else
                    {
                        m_IsCanAutoUpdatePos = false;
                    }

                    // Rotation counts as done when the quaternions' y components differ by less
                    // than 0.01. The target then resets to identity so later frames skip the
                    // slerp.
                    if (CurCharacter != null
                        && m_TargetRotation != Quaternion.Euler(0f, 0f, 0f))
                    {
                        CurCharacter.PlayerModelTrans.localRotation = Quaternion.Slerp(
                            CurCharacter.PlayerModelTrans.localRotation,
                            m_TargetRotation,
                            m_ModelRotaSpeed * Time.deltaTime);

                        if (Math.Abs(m_TargetRotation.y - CurCharacter.PlayerModelTrans.localRotation.y) < 0.01f)
                        {
                            m_TargetRotation = Quaternion.Euler(0f, 0f, 0f);
                            m_IsCanAutoUpdateRotate = false;
                        }
                    }
                    else
                    {
                        m_IsCanAutoUpdateRotate = false;
                    }

                    // Both goals reached: control goes back to the user and the control's data is
                    // reset.
                    if (!m_IsCanAutoUpdatePos && !m_IsCanAutoUpdateRotate)
                    {
                        m_IsCanAutoUpdateCha = false;
                        m_CharacterCtrl.m_CanScale = true;
                        m_CharacterCtrl.m_CanMove = true;
                        m_CharacterCtrl.m_CanRotate = true;
                        m_CharacterCtrl.ResetData();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Background ID 0 selects the default background. Otherwise the ID is read again from the
        /// player's current dressed-up data, not from the data argument.
        /// </summary>
        public void InitDressedUpBg(ClientData.CurrDressedUp data)
        {
            bool isDefaultBg = data.m_nBackground == 0;
            ClientData.ClientDressupData currBg = null;

            if (isDefaultBg)
            {
                currBg = ClientData.ClientDressupData.CreateDressup(0u, ClientData.DataType.DefaultBg);
            }
            else
            {
                currBg = ClientData.ClientDressupData.CreateDressup(
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.GetCurrDressedUp
                        .m_nBackground,
                    ClientData.DataType.Bg);
            }

            SetDressedUpBg(currBg);
        }

        /// <summary>
        /// Clears any previous background first. Default data or ItemID 6900 loads
        /// "personal_default_bg". Otherwise the config's effect is used when it names one, falling
        /// back to the image in f_Resources. Loading is asynchronous, so the texture or effect
        /// appears in a later callback.
        /// </summary>
        public void SetDressedUpBg(ClientData.ClientDressupData data)
        {
            m_TxDressedUpBg.cachedGameObject.SetActive(true);
            ClearBg();

            if (data.DataType == ClientData.DataType.DefaultBg ||
                data.ItemID == 6900)
            {
                if (m_DressedUpBgImage == null)
                {
                    m_DressedUpBgImage =
                        new ImageAssetItem("Personal/Bg", "personal_default_bg");

                    m_DressedUpBgImage.Load(() =>
                        {
                            m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                        }
                    );
                }
            }
            else
            {
                var effect = data.DressupConfig.f_Effect;

                if (!string.IsNullOrEmpty(effect))
                {
                    if (m_DressedUpBgEffect == null)
                    {
                        m_DressedUpBgEffect =
                            new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Info, effect);

                        // The effect prefab is placed under m_BgRoot at unit scale and the origin.
                        // Every child, inactive ones included, is moved to the NGUI layer so the
                        // UI camera renders it, and the plain texture is hidden.
                        m_DressedUpBgEffect.Load(() =>
                            {
                                GameObject tmpEffectGo =
                                    (GameObject) UnityEngine.Object.Instantiate(m_DressedUpBgEffect
                                        .Prefab);
                                tmpEffectGo.SetActive(true);
                                tmpEffectGo.transform.parent = m_BgRoot.transform;
                                tmpEffectGo.AddComponent<UISelfParticalEffectAutoSort>();
                                tmpEffectGo.transform.localScale = Vector3.one;
                                tmpEffectGo.transform.localPosition = Vector3.zero;

                                Transform[] tranforms =
                                    tmpEffectGo.GetComponentsInChildren<Transform>(
                                        true);
                                foreach (var tranform in tranforms)
                                {
                                    tranform.gameObject.layer = LayerMask.NameToLayer("NGUI");
                                }

                                m_TxDressedUpBg.cachedGameObject.SetActive(false);
                            }
                        );
                    }
                }
                else
                {
                    if (m_DressedUpBgImage == null)
                    {
                        m_DressedUpBgImage =
                            new ImageAssetItem("Personal/Bg",
                                data.DressupConfig.f_Resources);

                        m_DressedUpBgImage.Load(() =>
                            {
                                m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                            }
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Destroys whichever background asset exists and nulls it, so SetDressedUpBg's null checks
        /// let a new one load.
        /// </summary>
        private void ClearBg()
        {
            if (m_DressedUpBgEffect != null)
            {
                m_DressedUpBgEffect.Destroy();
                m_DressedUpBgEffect = null;
            }

            if (m_DressedUpBgImage != null)
            {
                m_DressedUpBgImage.Destroy();
                m_DressedUpBgImage = null;
                m_TxDressedUpBg.mainTexture = null;
            }
        }

        /// <summary>
        /// Rebuilds every cell: one per item in the all list at scale 0.6. Items whose ItemID is
        /// not in the can-show list get InitUI with false as the third argument. The grid
        /// repositions on its next update.
        /// </summary>
        private void LoadClothsCell(List<ClientData.ClientItemData> allCellData,
            List<ClientData.ClientItemData> canShowCellData)
        {
            if (m_ListItemPreviewCell.Count > 0)
            {
                for (int i = 0; i < m_ListItemPreviewCell.Count; i++)
                {
                    m_ListItemPreviewCell[i].Destroy();
                }

                m_ListItemPreviewCell.Clear();
            }

            for (int i = 0; i < allCellData.Count; i++)
            {
                UI_ItemPreviewCell cell =
                    m_CellPrefab.Instantiate(m_Grid.transform);
                cell.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                cell.Show = true;

                bool isCanShow = false;
                for (int j = 0; j < canShowCellData.Count; j++)
                {
                    if (allCellData[i].ItemID == canShowCellData[j].ItemID)
                    {
                        isCanShow = true;
                        break;
                    }
                }

                if (isCanShow)
                {
                    cell.InitUI(allCellData[i], this);
                }
                else
                {
                    cell.InitUI(allCellData[i], this, false);
                }

                m_ListItemPreviewCell.Add(cell);
            }

            m_Grid.repositionNow = true;
        }

        /// <summary>
        /// Does nothing without a vehicle, so no ride state changes when no mount was found.
        /// </summary>
        private void ClickBtnSwitchRideMode(GameObject go)
        {
            if (m_VehicleData != null)
            {
                StartCoroutine(SwitchRideMode());
            }
        }

        /// <summary>
        /// A baby switch completes at once; a character switch reloads a model in a coroutine.
        /// </summary>
        private void ClickBtnSwitchSex(GameObject go)
        {
            if (oneItem.Isbaby)
            {
                SwitchBabySex();
            }
            else
            {
                StartCoroutine(SwitchSex());
            }
        }

        private void ClickBtnEnterAct(GameObject go)
        {
            StartCoroutine(ShowEnterAct());
        }

        /// <summary>
        /// Each press toggles between playing the three tweens forward and in reverse.
        /// </summary>
        private void ClickBtnSwitchItemBg(GameObject go)
        {
            if (m_CurIsShowItemPanel)
            {
                m_ItemBgTweenPos.PlayForward();
                m_objArrow.PlayForward();
                m_SwitchTweenPos.PlayForward();
            }
            else
            {
                m_ItemBgTweenPos.PlayReverse();
                m_objArrow.PlayReverse();
                m_SwitchTweenPos.PlayReverse();
            }

            m_CurIsShowItemPanel = !m_CurIsShowItemPanel;
        }

        /// <summary>
        /// The cloth snapshot is taken before the counter rises and before characters are
        /// destroyed, so the reload uses the items worn at the click. The wait loops depend on
        /// DestroyAllCharacter having nulled CurCharacter.
        /// </summary>
        private IEnumerator SwitchRideMode()
        {
            List<ClientData.ClientItemData> tmpCloths = m_CurShowClientItemList;
            m_ClickRideTimes++;

            DestroyAllCharacter();

            switch (m_ClickRideTimes)
            {
                case 1:
                    #region SwitchSingle

                    // Puts the stored vehicle back into the Mount slot, since a hide removed it,
                    // and re-snapshots. RefreshItem then puts the mount on and checks its cell.
                    m_CurShowClientItem[(UInt16) ClientData.ItemType_Type.Mount] = m_VehicleData;
                    tmpCloths = m_CurShowClientItemList;

                    if (m_SelfSex == m_SelectedSex)
                    {
                        StartCoroutine(LoadModel(tmpCloths));
                    }
                    else
                    {
                        StartCoroutine(LoadOtherCharacterModel(tmpCloths));
                    }

                    while (CurCharacter == null)
                    {
                        yield return null;
                    }

                    RefreshItem(m_VehicleData, true);
                    m_SpSwitchRideMode.spriteName = "single_ride";

                    #endregion

                    break;
                case 2:
                    #region SwitchCouple

                    // A two-seat vehicle loads a passenger and seats it on the driver's vehicle.
                    // Any other vehicle skips double ride: the mount is hidden and the state
                    // resets to 0.
                    if (m_VehicleCfg.f_RidePosition == (int) ClientData.RidePosition_Type.Two)
                    {
                        StartCoroutine(LoadCoupleModel(tmpCloths));

                        while (CurCharacter == null || _coupleCharacter == null)
                        {
                            yield return null;
                        }

                        RefreshItem(m_VehicleData, true);

                        _coupleCharacter.model.PassengerOnVehicle(
                            CurCharacter.model.CurrentVehicle);
                        m_SpSwitchRideMode.spriteName = "double_ride";
                    }
                    else
                    {
                        if (m_SelfSex == m_SelectedSex)
                        {
                            StartCoroutine(LoadModel(tmpCloths));
                        }
                        else
                        {
                            StartCoroutine(LoadOtherCharacterModel(tmpCloths));
                        }

                        while (CurCharacter == null)
                        {
                            yield return null;
                        }

                        RefreshItem(m_VehicleData, false);
                        m_SpSwitchRideMode.spriteName = "hide_ride";
                        m_ClickRideTimes = 0;
                    }

                    break;

                #endregion

                case 3:
                    #region SwitchHide

                    // Third click: reloads without the mount shown and resets the state to 0.
                    if (m_SelfSex == m_SelectedSex)
                    {
                        StartCoroutine(LoadModel(tmpCloths));
                    }
                    else
                    {
                        StartCoroutine(LoadOtherCharacterModel(tmpCloths));
                    }

                    while (CurCharacter == null)
                    {
                        yield return null;
                    }

                    RefreshItem(m_VehicleData, false);
                    m_SpSwitchRideMode.spriteName = "hide_ride";
                    m_ClickRideTimes = 0;

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Swaps the baby to the other sex right away. The slot dictionary for that sex is refilled
        /// from its can-show list, the cells are rebuilt and a new baby is created in those items.
        /// The scroll view is reset to the top.
        /// </summary>
        private void SwitchBabySex()
        {
            if (m_CurBaby != null)
            {
                m_CurBaby.PutOffAllCostumes();
                m_CurBaby.Destroy();
            }

            m_SelectedSex = m_SelectedSex == ClientData.Sex_Type.Boy
                ? ClientData.Sex_Type.Girl
                : ClientData.Sex_Type.Boy;

            List<UInt32> babyCloths = new List<UInt32>();
            if (m_SelectedSex == m_SelfSex)
            {
                for (int i = 0; i < m_AllCanShowItem.Count; i++)
                {
                    babyCloths.Add(m_AllCanShowItem[i].ItemID);
                }

                m_ShowClientItem.Clear();

                foreach (ClientData.ClientItemData data in m_AllCanShowItem)
                {
                    m_ShowClientItem.Add(data.ConfigData.f_Type2, data);
                }

                LoadClothsCell(m_AllClientItem, m_AllCanShowItem);
            }
            else
            {
                for (int i = 0; i < m_OtherAllCanShowItem.Count; i++)
                {
                    babyCloths.Add(m_OtherAllCanShowItem[i].ItemID);
                }

                m_OtherShowClientItem.Clear();

                foreach (ClientData.ClientItemData data in m_OtherAllCanShowItem)
                {
                    m_OtherShowClientItem.Add(data.ConfigData.f_Type2, data);
                }

                LoadClothsCell(m_OtherAllClientItem, m_OtherAllCanShowItem);
            }

            m_CharacterCtrl.gameObject.SetActive(false);
            m_babyTexture.Show = true;
            m_CurBaby = m_babyTexture.BabyRenderer.CreateModel(UnityGMClient.BabyInfo.Stage.Child,
                m_SelectedSex, babyCloths);
            m_babyTexture.BabyRenderer.ShowBaby(m_CurBaby);
            
            m_Sex = m_SelectedSex == ClientData.Sex_Type.Boy
                ? "man"
                : "woman";

            m_SpSwitchSex.spriteName =
                "sex_" + m_Sex;

            m_Grid.Reposition();
            m_CellScrollView.ResetPosition();
            m_CellScrollView.transform.localPosition = Vector3.zero;
            m_CellScrollView.panel.clipOffset = Vector2.zero;
        }

        /// <summary>
        /// Destroys the models, flips the sex and loads the model for the new sex. Its slot
        /// dictionary is refilled from the deduplicated list, so try-ons made before the switch are
        /// dropped. The cells are rebuilt, the camera is reframed, and the ride state restarts at 1
        /// with a mount worn or 0 without.
        /// </summary>
        private IEnumerator SwitchSex()
        {
            DestroyAllCharacter();
            m_SelectedSex = m_SelectedSex == ClientData.Sex_Type.Boy
                ? ClientData.Sex_Type.Girl
                : ClientData.Sex_Type.Boy;


            // The fitting logic must match the new sex before LoadOtherCharacterModel reads its
            // modelID.
            m_FittingLogic.InitData(m_SelectedSex);

            if (m_SelectedSex == m_SelfSex)
            {
                StartCoroutine(LoadModel(m_AllCanShowItem, true));
                while (CurCharacter == null)
                {
                    yield return null;
                }

                m_ShowClientItem.Clear();

                foreach (ClientData.ClientItemData data in m_AllCanShowItem)
                {
                    m_ShowClientItem.Add(data.ConfigData.f_Type2, data);
                }

                m_SpEnterAct.cachedGameObject.SetActive(m_IsHaveEnterAni);
                LoadClothsCell(m_AllClientItem, m_AllCanShowItem);
            }
            else
            {
                if (_otherCharacter == null)
                {
                    StartCoroutine(LoadOtherCharacterModel(m_OtherAllCanShowItem, true));
                    while (CurCharacter == null)
                    {
                        yield return null;
                    }

                    m_SpEnterAct.cachedGameObject.SetActive(m_IsHaveEnterAni);
                }
                else
                {
                    if (m_CharacterCtrl.TargetPlayer != _otherCharacter)
                    {
                        if (_otherCharacter.playerCamer == null)
                        {
                            _otherCharacter.CreateRoleCamera();
                        }

                        m_CharacterCtrl.TargetPlayer = _otherCharacter;
                        m_SpEnterAct.cachedGameObject.SetActive(m_IsHaveEnterAni);
                    }
                }

                m_OtherShowClientItem.Clear();

                foreach (ClientData.ClientItemData data in m_OtherAllCanShowItem)
                {
                    m_OtherShowClientItem.Add(data.ConfigData.f_Type2, data);
                }

                LoadClothsCell(m_OtherAllClientItem, m_OtherAllCanShowItem);
            }

            // Resets the base so CheckCameraType frames the new model from (0, 1, 8).
            m_OroginCameraPos = new Vector3(0, 1, 8);
            CheckCameraType();

            m_Sex = m_SelectedSex == ClientData.Sex_Type.Boy
                ? "man"
                : "woman";

            m_SpSwitchSex.spriteName =
                "sex_" + m_Sex;

            m_ClickRideTimes = 0;

            if (isShowRide)
            {
                m_ClickRideTimes++;
            }

            m_SpSwitchRideMode.spriteName =
                isShowRide ? "single_ride" : "hide_ride";

            m_Grid.Reposition();
            m_CellScrollView.ResetPosition();
            m_CellScrollView.transform.localPosition = Vector3.zero;
            m_CellScrollView.panel.clipOffset = Vector2.zero;
        }

        /// <summary>
        /// The enter action plays on a single model, so a passenger is cleared by reloading first.
        /// An equip item with a cloth scene config opens that scene. Otherwise the mount is taken
        /// off and the enter animation plays on the reloaded model.
        /// </summary>
        private IEnumerator ShowEnterAct()
        {
            List<ClientData.ClientItemData> tmpCloths = m_CurShowClientItemList;

            if (_coupleCharacter != null)
            {
                DestroyAllCharacter();

                if (m_SelfSex == m_SelectedSex)
                {
                    StartCoroutine(LoadModel(tmpCloths));
                }
                else
                {
                    StartCoroutine(LoadOtherCharacterModel(tmpCloths));
                }

                while (CurCharacter == null)
                {
                    yield return null;
                }
            }

            ClientData.ClientItemData tmpData =
                m_SelectedSex == m_SelfSex ? m_EquipData : m_OtherEquipData;

            if (tmpData != null && Config_t_cloth_scene.Singleton.configDic.ContainsKey(tmpData.ItemID))
            {
                ShowClothScene(tmpData);
            }
            else
            {
                // With a vehicle, this starts HideRide, which destroys the characters at once, so
                // the wait below lasts until the reload finishes. Without one, RefreshItem returns
                // and the model is already present.
                RefreshItem(m_VehicleData, false);

                while (CurCharacter == null)
                {
                    yield return null;
                }

                CurCharacter.model.PlayEnterCostumesAnim();
            }
        }

        /// <summary>
        /// Destroys the models and reloads the current items, then takes the vehicle off and sets
        /// the ride state to hidden before running onLoaded. On the baby path only the vehicle is
        /// removed from the baby, and onLoaded is not run.
        /// </summary>
        private IEnumerator HideRide(System.Action onLoaded = null)
        {
            DestroyAllCharacter();
            List<ClientData.ClientItemData> tmpCloths = m_CurShowClientItemList;

            if (oneItem.Isbaby)
            {
                m_babyTexture.BabyRenderer.PutOffOneCostumes(m_VehicleData);
            }
            else
            {
                if (m_SelfSex == m_SelectedSex)
                {
                    StartCoroutine(LoadModel(tmpCloths));
                }
                else
                {
                    StartCoroutine(LoadOtherCharacterModel(tmpCloths));
                }

                while (CurCharacter == null)
                {
                    yield return null;
                }
                
                // The snapshot may still contain the mount, since RefreshItem removes the slot
                // only after this coroutine first yields. The mount is therefore taken off the
                // reloaded model explicitly.
                CurCharacter.PutOffOneCostumes(m_VehicleData, false);
                m_SpSwitchRideMode.spriteName = "hide_ride";
                m_ClickRideTimes = 0;

                onLoaded?.Invoke();
            }
        }

        /// <summary>
        /// Loads the self model with the given items and hides the texture until the callback
        /// assigns it. needCheck also runs the foot and motion checks. Callers wait for
        /// CurCharacter, which the callback sets.
        /// </summary>
        private IEnumerator LoadModel(List<ClientData.ClientItemData> curItemDatas, bool needCheck = false)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            m_CharacterCtrl.ui_Tx.enabled = false;
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(
                m_ModelId,
                curItemDatas,
                (UIPlayer result) =>
                {
                    isLoad = true;
                    _selfCharacter = result;
                    _selfCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = _selfCharacter;

                    m_CharacterCtrl.ui_Tx.enabled = true;

                    if (needCheck)
                    {
                        CheckFootPrint();
                        CheckAction();
                    }
                });

            while (!isLoad)
            {
                yield return null;
            }

            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// Loads only when no other-sex model exists and the opposite sex is selected; otherwise it
        /// returns without loading. It uses the fitting logic's model. In the callback CurCharacter
        /// is the new _otherCharacter.
        /// </summary>
        private IEnumerator LoadOtherCharacterModel(List<ClientData.ClientItemData> curItemDatas,
            bool needCheck = false)
        {
            if (_otherCharacter == null && m_SelectedSex != m_SelfSex)
            {
                UIMessageMgr.ShowMsgWait(true, "");
                m_CharacterCtrl.ui_Tx.enabled = false;
                bool isLoad = false;
                AppInterface.GUIModule.ShowUIPlayer(
                    m_FittingLogic.modelID,
                    curItemDatas,
                    (UIPlayer result) =>
                    {
                        isLoad = true;
                        _otherCharacter = result;
                        CurCharacter.CreateRoleCamera();
                        m_CharacterCtrl.TargetPlayer = CurCharacter;
                        m_CharacterCtrl.ui_Tx.enabled = true;

                        if (needCheck)
                        {
                            CheckFootPrint();
                            CheckAction();
                        }
                    });

                while (!isLoad)
                {
                    yield return null;
                }

                UIMessageMgr.ShowMsgWait(false, "");
            }
        }

        /// <summary>
        /// The partner wears the couple model's default fashion, or the other-sex can-show items
        /// when there are any. With the self sex selected, the driver is m_ModelId and the partner
        /// is m_CoupleID; otherwise the roles swap and the partner wears the self-sex items. Boy
        /// models are reset to unit scale.
        /// </summary>
        private IEnumerator LoadCoupleModel(List<ClientData.ClientItemData> curItemDatas)
        {
            Item_t_default_fashion fashion =
                Config_t_default_fashion.Singleton.GetConfig(m_CoupleID);
            List<ClientData.ClientItemData> fashionData =
                new List<ClientData.ClientItemData>(fashion.ClothesID.Length);
            foreach (uint i in fashion.ClothesID)
            {
                fashionData.Add(ClientData.ClientItemData.CreateItem(i));
            }

            if (m_OtherAllCanShowItem != null && m_OtherAllCanShowItem.Count > 0)
            {
                fashionData = m_OtherAllCanShowItem;
            }

            if (m_SelfSex == m_SelectedSex)
            {
                UIMessageMgr.ShowMsgWait(true, "");
                m_CharacterCtrl.ui_Tx.enabled = false;
                // Runs ShowCoupleModels on GameDefine.Mono and waits until it completes, so
                // SwitchRideMode can seat the passenger once this finishes.
                yield return GameDefine.Mono.StartCoroutine(
                    AppInterface.GUIModule.ShowCoupleModels(
                        m_ModelId, curItemDatas, m_CoupleID, fashionData,
                        (UIPlayer p1, UIPlayer p2) =>
                        {
                            p1.CreateRoleCamera();
                            _selfCharacter = p1;
                            _coupleCharacter = p2;
                            m_CharacterCtrl.TargetPlayer = _selfCharacter;
                            m_CharacterCtrl.ui_Tx.enabled = true;

                            if (_selfCharacter.model.PlayerSex == ClientData.Sex_Type.Boy)
                            {
                                _selfCharacter.model.transform.localScale = Vector3.one;
                            }

                            if (_coupleCharacter.model.PlayerSex == ClientData.Sex_Type.Boy)
                            {
                                _coupleCharacter.model.transform.localScale = Vector3.one;
                            }
                        }
                    ));

                UIMessageMgr.ShowMsgWait(false, "");
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                m_CharacterCtrl.ui_Tx.enabled = false;
                yield return GameDefine.Mono.StartCoroutine(
                    AppInterface.GUIModule.ShowCoupleModels(
                        m_CoupleID, curItemDatas, m_ModelId, m_AllCanShowItem,
                        (UIPlayer p1, UIPlayer p2) =>
                        {
                            p1.CreateRoleCamera();
                            _otherCharacter = p1;
                            _coupleCharacter = p2;
                            m_CharacterCtrl.TargetPlayer = _otherCharacter;
                            m_CharacterCtrl.ui_Tx.enabled = true;

                            if (_otherCharacter.model.PlayerSex == ClientData.Sex_Type.Boy)
                            {
                                _otherCharacter.model.transform.localScale = Vector3.one;
                            }

                            if (_coupleCharacter.model.PlayerSex == ClientData.Sex_Type.Boy)
                            {
                                _coupleCharacter.model.transform.localScale = Vector3.one;
                            }
                        }
                    ));

                UIMessageMgr.ShowMsgWait(false, "");
            }
        }

        /// <summary>
        /// Opens the cloth scene window over this one. It passes _selfCharacter, the item's scene
        /// config, the model for the selected sex and a snapshot of the worn items; nothing opens
        /// without a config.
        /// </summary>
        private void ShowClothScene(ClientData.ClientItemData itemData)
        {
            Item_t_cloth_scene item = Config_t_cloth_scene.Singleton.GetConfig(itemData.ItemID);
            if (item != null)
            {
                UI_ClothSceneWnd.Payload pay = new UI_ClothSceneWnd.Payload()
                {
                    uiPlayer = _selfCharacter,
                    clothSceneItem = item,
                    clientItemData = itemData,
                    modelId = m_SelectedSex == m_SelfSex ? m_ModelId : m_CoupleID,
                    currentEquipedCloth = m_CurShowClientItemList
                };

                UIManager.ShowUISync(UIFlag.ui_clothscene, UIFlag.ui_item_info_preview, pay, UIFlag.none);
            }
        }

        /// <summary>
        /// Destroys each existing character by its number and nulls the field, so CurCharacter
        /// reads null until a reload sets it again. Any baby model is also undressed and destroyed,
        /// and the baby view is cleaned.
        /// </summary>
        private void DestroyAllCharacter()
        {
            if (_selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(_selfCharacter.number);
                _selfCharacter = null;
            }

            if (_otherCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(_otherCharacter.number);
                _otherCharacter = null;
            }

            if (_coupleCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(_coupleCharacter.number);
                _coupleCharacter = null;
            }

            GameHelper.HideSelfCharacter(m_CharacterCtrl);
            if (m_CurBaby != null)
            {
                m_CurBaby.PutOffAllCostumes();
                m_CurBaby.Destroy();
                m_babyTexture.Clean();
            }
        }

        /// <summary>
        /// Destroys the preview models and restores the cloth optimize setting saved in OnShowWnd.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            DestroyAllCharacter();
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton
                    .IsOpenClothOptimize =
                m_IsOpenOptimize;
        }

        /// <summary>
        /// Hides this window by its UIID; OnHideWnd then cleans up.
        /// </summary>
        private void ClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}
