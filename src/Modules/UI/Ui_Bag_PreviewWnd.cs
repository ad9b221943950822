/*
 * Drives a bag preview window that renders the player's 3D character onto a UI texture and lets
 * the player try display modes: an opposite-sex model, riding a vehicle alone or with a partner,
 * wings, a spirit, single, double or entrance animations, auto-rotation, a screenshot and a choice
 * of background. InitWndOnAwake builds the background list once, and OnShowWnd reads the equipped
 * clothes, sets the mode flags and loads the player's model. Button clicks go through OnBtnClick
 * to handlers that usually destroy the current models, reload the ones they need and poll until
 * CurCharacter() returns a model before changing it. The flags isShowRide, isShowWing,
 * isShowSpirit and isDouble and the two click counters are shared state that every mode switch
 * reads and rewrites. OnHideWnd tears down all models and background effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using Dance;
using NewPlayer;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// Derives from UIWndBase and overrides its InitWndOnAwake, OnShowWnd and OnHideWnd hooks; the
    /// Update method below runs each frame only to drive the auto-rotation.
    /// </summary>
    public class UI_Bag_PreviewWnd : UIWndBase
    {
        /// <summary>
        /// Recycling list of background cells; InitWndOnAwake sets its index range to cover every
        /// entry of m_DressupData.
        /// </summary>
        [SerializeField] UIWrapContent m_WrapContent;
        /// <summary>
        /// Cell pool indexed by the wrapIndex that m_WrapContent passes to OnInitializeItem; a
        /// wrapIndex outside this list would throw there.
        /// </summary>
        [SerializeField] List<UI_Cell_Bag_Preview_Bg> m_ListCell = new List<UI_Cell_Bag_Preview_Bg>();

        /// <summary>
        /// Member names must match the GameObject names of the buttons in m_BtnList, because
        /// OnBtnClick parses the clicked object's name into this enum, ignoring case.
        /// </summary>
        public enum ClickType
        {
            Btn_SwitchSex,
            Btn_SwitchRideMode,
            Btn_SwitchFlyMode,
            Btn_SwitchSpiritMode,
            Btn_SingleAct,
            Btn_DoubleAct,
            Btn_BackGround,
            Btn_EnterAct,
            Btn_IsScreen,
            Btn_IsRotate,
            Btn_Back,
        }

        [SerializeField] GameObject BgList;
        /// <summary>
        /// Both side toggles share ClickIsShowBtn, so either one advances the same three-step
        /// visibility cycle.
        /// </summary>
        [SerializeField] GameObject m_IsShowBtnL,m_IsShowBtnR;
        /// <summary>
        /// Every button here is wired to OnBtnClick. ClickIsShowBtn and ScreenShot also pick some
        /// of them out by name, such as Btn_IsScreen and Btn_EnterAct.
        /// </summary>
        [SerializeField] List<GameObject> m_BtnList;

        [SerializeField] UISprite m_Btn_SwitchSex;
        [SerializeField] UISprite m_Btn_SwitchRideMode;
        [SerializeField] UISprite m_Btn_SwitchFlyMode;
        [SerializeField] UISprite m_Btn_SwitchSpiritMode;
        [SerializeField] UISprite m_Btn_Btn_IsRotate;
        [SerializeField] UISprite m_Btn_EnterAct;

        /// <summary>
        /// Shows the target UIPlayer on a UI texture; its ui_Tx is disabled while a model loads and
        /// re-enabled in each load callback.
        /// </summary>
        [SerializeField] UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] UITextureEx m_TxBg;

        /// <summary>
        /// Parent transform under which background effect prefabs are instantiated.
        /// </summary>
        [SerializeField] GameObject m_bgRoot;

        /// <summary>
        /// Loaded background effect assets; m_BgObjList holds the GameObjects instantiated from
        /// them, and ClearBg and OnHideWnd empty both lists.
        /// </summary>
        private List<EffectAssetItem> m_BgEffectList = new List<EffectAssetItem>();

        /// <summary>
        /// Backgrounds shown in the list: owned or default entries first, then unowned ones, each
        /// part sorted by f_FirstOrder from high to low.
        /// </summary>
        private List<ClientDressupData> m_DressupData = new List<ClientDressupData>();
        private List<ClientDressupData> m_DressupDataUnown = new List<ClientDressupData>();
        /// <summary>
        /// Full dress-up goods list from ClientDressup, fetched on awake and only read for
        /// filtering.
        /// </summary>
        private List<ClientDressupData> m_DressupDataAll;

        /// <summary>
        /// The player's current dress-up set; only its m_nBackground is read, to preselect a
        /// background.
        /// </summary>
        private CurrDressedUp m_CurrSelectData = new CurrDressedUp();

        private MallFittingClothesLogic m_FittingLogic;

        /// <summary>
        /// Set in OnShowWnd from the equipped clothes of the matching slot types; most uses
        /// null-check wingData and vehicleData first.
        /// </summary>
        private ClientItemData wingData;
        private ClientItemData vehicleData;
        private ClientItemData equipData;

        /// <summary>
        /// Equip config of vehicleData; its f_RidePosition decides whether the second ride click
        /// loads a passenger.
        /// </summary>
        private Item_t_equip vehicleCfg;
        private Item_t_animation_card currActionCfg;

        /// <summary>
        /// Animation card configs, fetched again before each single or double act.
        /// </summary>
        private Dictionary<uint, Item_t_animation_card> actionCfgDic;

        List<GameObject> m_BgObjList = new List<GameObject>();

        /// <summary>
        /// Counts side-toggle clicks through 1, 2 and 3, and is reset to 0 on the third.
        /// </summary>
        private uint clickTimes;
        /// <summary>
        /// Item id of the selected background, passed to each cell so it can mark the selection.
        /// </summary>
        private uint m_SelectID;
        /// <summary>
        /// Key into the default-fashion config for the partner model: 3 when the selected sex is
        /// Boy and 1 otherwise, set in OnShowWnd.
        /// </summary>
        private uint m_CoupleID;

        /// <summary>
        /// Sprite-name suffix, "man" or "woman", for the sex button.
        /// </summary>
        private string m_Sex;
        /// <summary>
        /// Position in the ride cycle: 0 dismounted, 1 riding alone, 2 riding with a passenger.
        /// SwitchRideMode increments it before switching on it.
        /// </summary>
        private uint clickRideTimes;

        /// <summary>
        /// isShowRide, isShowWing and isShowSpirit record what the player toggled, and the loaders
        /// reapply them after every model rebuild. isHaveEnterAni is true when the body piece's
        /// config has f_EnterAction equal to 1.
        /// </summary>
        private bool isShowRide, isShowSpirit, isShowWing, isHaveEnterAni;
        /// <summary>
        /// isRotate drives the spin in Update. isDouble is set by ShowDoubleAct and cleared by the
        /// single and entrance acts, and SwitchFlyMode skips CheckCanFly while it is set.
        /// </summary>
        private bool isRotate, isDouble;

        /// <summary>
        /// Degrees turned since the spin started; Update stops the spin once this passes 360.
        /// </summary>
        private float angle;

        List<Item_t_equip> otherEquipList = new List<Item_t_equip>();  //和当前出场时装相同组id的其他装备
        List<ClientItemData> otherCharacterEquipList = new List<ClientItemData>();  //另一性别对应的相同组其他装备

        /// <summary>
        /// m_SelfSex is the player's sex from RoleInfo, and m_SelectedSex is the sex being
        /// previewed; the difference between them decides which model CurCharacter returns.
        /// </summary>
        private Sex_Type m_SelfSex, m_SelectedSex;

        /// <summary>
        /// Up to three live models: the player's own, an opposite-sex model and a partner for
        /// couple modes. Each is destroyed through PlayerManager by its number and then set to
        /// null.
        /// </summary>
        private UIPlayer _selfCharacter = null;
        private UIPlayer _otherCharacter = null;
        private UIPlayer _coupleCharacter = null;

        /// <summary>
        /// Registers this window under UIFlag.ui_bag_preview, the flag ShowClothScene also passes
        /// when it opens the cloth scene window.
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_bag_preview;
        }

        /// <summary>
        /// Returns the model for the previewed sex. It is null while that model is loading and
        /// after DestroyAllCharacter, so the coroutines poll it before use.
        /// </summary>
        private UIPlayer CurCharacter()
        {
            if (m_SelectedSex != m_SelfSex)
            {
                return _otherCharacter;
            }
            return _selfCharacter;

        }

        /// <summary>
        /// Runs once on awake: splits the f_Type 2 dress-up goods into owned-or-default and unowned
        /// entries, orders them, wires the wrap list and the button handlers, and anchors the side
        /// panels to the safe area.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_SelfSex = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex;
            m_CurrSelectData = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.GetCurrDressedUp;
            m_DressupDataAll = CSingleton<ClientDressup>.Singleton.GetDressUpGoods();
            for (int i = 0; i < m_DressupDataAll.Count; i++)
            {
                if (m_DressupDataAll[i].DressupConfig != null)
                {
                    // && binds tighter than ||, so this reads as type 2 and (owned or f_Default is
                    // 1); a default item counts as owned even when Have is false.
                    if (m_DressupDataAll[i].DressupConfig.f_Type == 2 && m_DressupDataAll[i].Have ||
                        m_DressupDataAll[i].DressupConfig.f_Type == 2 && m_DressupDataAll[i].DressupConfig.f_Default == 1)
                    {
                        m_DressupData.Add(m_DressupDataAll[i]);
                    }
                    else if (m_DressupDataAll[i].DressupConfig.f_Type == 2 && !m_DressupDataAll[i].Have)
                    {
                        // Reached only for type 2 entries that are neither owned nor default.
                        m_DressupDataUnown.Add(m_DressupDataAll[i]);
                    }
                }
            }
            // The negated CompareTo sorts in descending order, so f_FirstOrder values 5, 1, 3 end
            // up as 5, 3, 1.
            m_DressupData.Sort((x, y) => -x.DressupConfig.f_FirstOrder.CompareTo(y.DressupConfig.f_FirstOrder));
            m_DressupDataUnown.Sort((x, y) => -x.DressupConfig.f_FirstOrder.CompareTo(y.DressupConfig.f_FirstOrder));
            // Unowned backgrounds are appended after every owned one, so ownership ranks above
            // f_FirstOrder.
            foreach (ClientDressupData item in m_DressupDataUnown)
            {
                m_DressupData.Add(item);
            }

            m_WrapContent.minIndex = 0;
            // One wrap index per background; with 4 entries the range is 0 to 3.
            m_WrapContent.maxIndex = m_DressupData.Count - 1;
            m_WrapContent.onInitializeItem = OnInitializeItem;

            UIEventListener.Get(m_IsShowBtnL).onClick = ClickIsShowBtn;
            UIEventListener.Get(m_IsShowBtnR).onClick = ClickIsShowBtn;

            // Every button gets the same handler, which tells the buttons apart by GameObject
            // name.
            for (int i = 0, count = m_BtnList.Count; i < count; i++)
            {
                UIEventListener.Get(m_BtnList[i]).onClick = OnBtnClick;
            }

            SafeArea.AddComponent(transform.Find("Panel20/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel20/Anchor_CR"), ESafeArea.Right);
        }

        /// <summary>
        /// Called by the wrap list for each visible cell: wrapIndex picks the reused cell and
        /// realIndex picks the data entry. Past the end of m_DressupData, the cell is hidden
        /// instead of filled.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            if (m_DressupData.Count > realIndex)
            {
                m_ListCell[wrapIndex].Show(m_DressupData[realIndex], this, m_SelectID);
            }
            else
            {
                m_ListCell[wrapIndex].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Prepares the preview each time the window opens. It reads the equipped clothes into the
        /// wing, vehicle and body fields and collects the opposite-sex pieces of the body piece's
        /// group. It then resets the sex and ride state, preselects a background and loads the
        /// player's own model.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (m_FittingLogic == null)
            {
                m_FittingLogic = new MallFittingClothesLogic();
            }

            List<ClientItemData> items = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
            // Each equipped item is tested against all three slot groups. If several body-type
            // pieces are equipped, the last one in the list sets equipData and isHaveEnterAni.
            foreach (ClientItemData item in items)
            {
                if (item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.Vehicle)     //出场时装载具
                {
                    // Only set to true here, so an equipped vehicle or wing starts out shown.
                    isShowRide = true;
                    vehicleData = item;
                    vehicleCfg = Config_t_equip.Singleton.GetConfig(vehicleData.ItemID);
                }
                if (item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.Wing)     //翅膀
                {
                    isShowWing = true;
                    wingData = item;
                }
                if (item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.All || item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.Coat || item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.UpBody || item.ConfigData.f_Type2 == (byte)ItemCloth_3rdType.AllBody)
                {
                    Item_t_equip config = Config_t_equip.Singleton.GetConfig(item.ItemID);
                    equipData = item;
                    isHaveEnterAni = config.f_EnterAction == 1;
                }
            }

            // Both lists are rebuilt on every show so that they match the current body piece.
            otherEquipList.Clear();
            otherCharacterEquipList.Clear();
            if (equipData != null)
            {
                Item_t_equip equipConfig = Config_t_equip.Singleton.GetConfig(equipData.ItemID);
                // A group id of 0 or less means the piece has no grouped variants, which leaves
                // otherCharacterEquipList empty.
                if (equipConfig.f_GroupID > 0)
                {
                    // Scans every equip config, so otherEquipList holds the equipped piece itself
                    // along with its group mates.
                    foreach (var dic in Config_t_equip.Singleton.configDic)
                    {
                        if (dic.Value.f_GroupID == equipConfig.f_GroupID)
                        {
                            otherEquipList.Add(dic.Value);
                        }
                    }
                    // count is compared with each item's f_SexNeed: it is 0 for a Boy player and 1
                    // otherwise, and only pieces whose f_SexNeed differs are kept. Example: a Boy
                    // player keeps group items whose f_SexNeed is anything but 0.
                    int count = (m_SelfSex == Sex_Type.Boy) ? 0 : 1;
                    foreach (var item in otherEquipList)
                    {
                        if (Config_t_item.Singleton.GetConfig(item.f_ItemID).f_SexNeed != count)
                        {
                            // When this list is non-empty, it replaces the default clothes of any
                            // opposite-sex or partner model that is loaded.
                            otherCharacterEquipList.Add(ClientItemData.CreateItem(item.f_ItemID));
                        }
                    }
                }
            }


            // Aligns the ride cycle with the start state: 1 when the vehicle is shown and 0
            // otherwise, so the next ride click runs the following case of SwitchRideMode.
            clickRideTimes = 0;
            if (isShowRide)
            {
                clickRideTimes++;
            }

            // Each show starts with the spirit hidden and the player's own sex selected.
            isShowSpirit = false;
            m_SelectedSex = m_SelfSex;
            m_FittingLogic.InitData(m_SelectedSex);
            m_Sex = (m_SelectedSex == Sex_Type.Boy) ? "man" : "woman";
            m_CoupleID = (m_SelectedSex == Sex_Type.Boy) ? (uint)3 : (uint)1;
            m_Btn_SwitchSex.spriteName = "sex_" + m_Sex;
            m_Btn_SwitchRideMode.spriteName = isShowRide ? "single_ride" : "hide_ride";
            m_Btn_SwitchFlyMode.spriteName = isShowWing ? "fly" : "hide_fly";
            m_Btn_SwitchSpiritMode.spriteName = isShowSpirit ? "sprite" : "hide_sprite";
            m_Btn_EnterAct.cachedGameObject.SetActive(isHaveEnterAni);

            // Preselects the worn background, or item 6900 when none is worn. With no match in
            // m_DressupData, index stays 0 and the first entry is used.
            uint defaultItemId = 6900;
            int index = 0;
            if (m_CurrSelectData.m_nBackground != 0)
            {
                defaultItemId = m_CurrSelectData.m_nBackground;
            }

            for (int i = 0; i < m_DressupData.Count; i++)
            {
                if (m_DressupData[i].ItemID == defaultItemId)
                {
                    index = i;
                    break;
                }
            }

            // m_SelectID is set before the background is applied, so cells filled afterwards
            // compare against this entry.
            m_SelectID = m_DressupData[index].ItemID;
            SetDressedUpBg(m_DressupData[index]);
            // LoadModel hands its model over through a callback, so code that needs the model
            // polls _selfCharacter.
            LoadModel();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Destroys every spawned character and background effect, so the next show starts
            // without leftover models or particle objects.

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


            // Also clears the character texture control, as DestroyAllCharacter does.
            GameHelper.HideSelfCharacter(m_CharacterCtrl);

            if (m_BgEffectList != null)
            {
                for (int i = 0; i < m_BgEffectList.Count; i++)
                {
                    m_BgEffectList[i].Destroy();
                }
                m_BgEffectList.Clear();
            }

            if (m_BgObjList != null)
            {
                for (int i = 0; i < m_BgObjList.Count; i++)
                {
                    Destroy(m_BgObjList[i]);
                }
                m_BgObjList.Clear();
            }
        }

        /// <summary>
        /// Loads the player's own model in the equipped clothes. Its callback makes the model the
        /// texture target, reapplies the spirit setting and takes off the wing or vehicle when
        /// their toggles are off. The texture stays disabled until then, so nothing is drawn before
        /// the new model is in place.
        /// </summary>
        private void LoadModel()
        {
            m_CharacterCtrl.ui_Tx.enabled = false;
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (result) =>
            {
                // Unity's overloaded == reports a destroyed object as null, so a callback that
                // arrives after the window is gone does nothing.
                if (this == null)
                {
                    return;
                }
                _selfCharacter = result;
                _selfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = _selfCharacter;
                m_CharacterCtrl.ui_Tx.enabled = true;
                RefreshSpirit();
                if (!isShowWing && wingData != null)
                {
                    _selfCharacter.PutOffOneCostumes(wingData, false);
                }
                if (!isShowRide && vehicleData != null)
                {
                    _selfCharacter.PutOffOneCostumes(vehicleData, false);
                }
            }, null, false, true, true);
        }

        /// <summary>
        /// Loads a two-model scene for the couple modes. The partner wears the default fashion for
        /// m_CoupleID without skin items, or the grouped opposite-sex pieces when there are any.
        /// When the own sex is previewed, the player model comes first and becomes _selfCharacter.
        /// Otherwise the partner-fashion model comes first and becomes _otherCharacter, and the
        /// player's model becomes _coupleCharacter.
        /// </summary>
        private IEnumerator LoadCoupleModel()
        {
            Item_t_default_fashion cfg = Config_t_default_fashion.Singleton.GetConfig(m_CoupleID);
            List<ClientItemData> items = new List<ClientItemData>();
            for (int i = 0; i < cfg.ClothesID.Length; i++)
            {
                // Skin items are left out of the partner's clothes list.
                if (Config_t_item.Singleton.GetConfig(cfg.ClothesID[i]).f_Type2 != (byte)ItemCloth_3rdType.Skin)
                {
                    items.Add(ClientItemData.CreateItem(cfg.ClothesID[i]));
                }
            }
            // A non-empty group list replaces the default-fashion list as a whole.
            if (otherCharacterEquipList != null && otherCharacterEquipList.Count > 0)
            {
                items = otherCharacterEquipList;
            }
            if (m_SelfSex == m_SelectedSex)
            {
                m_CharacterCtrl.ui_Tx.enabled = false;
                yield return Mono.StartCoroutine(AppInterface.GUIModule.ShowCoupleModels(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                    CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), m_CoupleID, items, (p1, p2) =>
                    {
                        if (this == null)
                        {
                            return;
                        }
                        p1.CreateRoleCamera();
                        _selfCharacter = p1;
                        _coupleCharacter = p2;
                        m_CharacterCtrl.TargetPlayer = _selfCharacter;
                        m_CharacterCtrl.ui_Tx.enabled = true;
                        // Boy models are set back to unit scale after ShowCoupleModels places
                        // them.
                        if (_selfCharacter.model.PlayerSex == Sex_Type.Boy)
                        {
                            _selfCharacter.model.transform.localScale = Vector3.one;
                        }
                        if (_coupleCharacter.model.PlayerSex == Sex_Type.Boy)
                        {
                            _coupleCharacter.model.transform.localScale = Vector3.one;
                        }
                        // The player model was loaded in its equipped clothes, so the wing and
                        // vehicle are taken off when their toggles are off.
                        if (!isShowRide && vehicleData != null)
                        {
                            CurCharacter().PutOffOneCostumes(vehicleData, false);
                        }
                        if (!isShowWing && wingData != null)
                        {
                            CurCharacter().PutOffOneCostumes(wingData, false);
                        }
                    }));
            }
            else
            {
                m_CharacterCtrl.ui_Tx.enabled = false;
                yield return Mono.StartCoroutine(AppInterface.GUIModule.ShowCoupleModels(m_CoupleID, items,
                    CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (p1, p2) =>
                    {
                        if (this == null)
                        {
                            return;
                        }
                        p1.CreateRoleCamera();
                        _otherCharacter = p1;
                        _coupleCharacter = p2;
                        // The partner, which in this branch is the player's own model, has its
                        // wing taken off.
                        _coupleCharacter.PutOffOneCostumes(wingData, false);
                        m_CharacterCtrl.TargetPlayer = _otherCharacter;
                        m_CharacterCtrl.ui_Tx.enabled = true;
                        if (_otherCharacter.model.PlayerSex == Sex_Type.Boy)
                        {
                            _otherCharacter.model.transform.localScale = Vector3.one;
                        }
                        if (_coupleCharacter.model.PlayerSex == Sex_Type.Boy)
                        {
                            _coupleCharacter.model.transform.localScale = Vector3.one;
                        }
                        // The first model wears only the partner clothes list, so the shown
                        // vehicle and wing are put on it, the reverse of the own-sex branch.
                        if (isShowRide)
                        {
                            CurCharacter().PutOnOneCostumes(vehicleData);
                        }
                        if (isShowWing)
                        {
                            CurCharacter().PutOnOneCostumes(wingData);
                        }
                    }));
            }
        }

        /// <summary>
        /// Loads the opposite-sex model only when it is missing and that sex is selected; otherwise
        /// the coroutine ends at once. It waits on a local flag set by the load callback, then puts
        /// the shown vehicle and wing on the model, creates its camera and makes it the texture
        /// target.
        /// </summary>
        private IEnumerator LoadOtherCharacterModel()
        {
            if (_otherCharacter == null && m_SelectedSex != m_SelfSex)
            {
                m_CharacterCtrl.ui_Tx.enabled = false;
                List<ClientItemData> items = new List<ClientItemData>();
                // Starts from the fitting logic's base clothes for m_SelectedSex, set up by
                // InitData, and uses the grouped opposite-sex pieces instead when there are any.
                m_FittingLogic.GetOriginClothItemList(ref items);
                if (otherCharacterEquipList != null && otherCharacterEquipList.Count > 0)
                {
                    items = otherCharacterEquipList;
                }
                bool isLoad = false;
                AppInterface.GUIModule.ShowUIPlayer(m_FittingLogic.modelID, items, (UIPlayer result) =>
                {
                    if (this == null)
                    {
                        return;
                    }
                    isLoad = true;
                    _otherCharacter = result;
                }, null, false, false, true);
                // Polls once per frame until the callback above has stored _otherCharacter.
                while (!isLoad)
                {
                    yield return null;
                }
                if (isShowRide)
                {
                    CurCharacter().PutOnOneCostumes(vehicleData);
                }
                if (isShowWing)
                {
                    CurCharacter().PutOnOneCostumes(wingData);
                }
                CurCharacter().CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = CurCharacter();
                m_CharacterCtrl.ui_Tx.enabled = true;
            }
        }

        /// <summary>
        /// Destroys all three models and clears the texture control; callers then reload what they
        /// need and wait on CurCharacter().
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
        }

        /// <summary>
        /// Per-frame spin at -60 degrees per second, with angle adding up the absolute amount. At
        /// 60 fps each frame turns about 1 degree, so after roughly 360 frames (six seconds) angle
        /// passes 360 and StopRotate ends the spin.
        /// </summary>
        private void Update()
        {
            if (isRotate)
            {
                float rotateAngle = -60 * Time.deltaTime;
                angle += Mathf.Abs(rotateAngle);
                CurCharacter().PlayerModelTrans.Rotate(new Vector3(0, rotateAngle, 0));
                if (angle > 360)
                {
                    StopRotate();
                }
            }

        }



        /// <summary>
        /// Enum.Parse with ignoreCase true maps the button's name to a ClickType; a name that
        /// matches no member makes Parse throw ArgumentException.
        /// </summary>
        private void OnBtnClick(GameObject go)
        {
            ClickType clickType = (ClickType)Enum.Parse(typeof(ClickType), go.name, true);

            switch (clickType)
            {
                case ClickType.Btn_SwitchSex:
                    StartCoroutine(SwitchSex());
                    break;
                case ClickType.Btn_SwitchRideMode:
                    // The ride cycle needs a vehicle, so with none equipped this click does
                    // nothing.
                    if (vehicleData != null)
                    {
                        StartCoroutine(SwitchRideMode());
                    }
                    break;
                case ClickType.Btn_SwitchFlyMode:
                    SwitchFlyMode();
                    break;
                case ClickType.Btn_SwitchSpiritMode:
                    SwitchSpiritMode();
                    break;
                case ClickType.Btn_SingleAct:
                    StartCoroutine(ShowSingleAct());
                    break;
                case ClickType.Btn_DoubleAct:
                    StartCoroutine(ShowDoubleAct());
                    break;
                case ClickType.Btn_BackGround:
                    ShowBackGround();
                    break;
                case ClickType.Btn_EnterAct:
                    StartCoroutine(ShowEnterAct());
                    break;
                case ClickType.Btn_IsScreen:
                    ScreenShot();
                    break;
                case ClickType.Btn_IsRotate:
                    StartRotate();
                    break;
                case ClickType.Btn_Back:
                    ClickGoBack();
                    break;

            }
        }

        /// <summary>
        /// Hides this window and opens the bag window again.
        /// </summary>
        private void ClickGoBack()
        {
            UIManager.HideUIWnd(this.UIID);
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_preview, false, null, UIFlag.none);
        }

        /// <summary>
        /// Three-step cycle, one step per click. Step 1 hides the background list and every button
        /// except Btn_IsScreen, step 2 hides every button, and step 3 shows them again and resets
        /// the counter. Example: clickTimes 2 becomes 3, so the buttons reappear and clickTimes
        /// goes back to 0.
        /// </summary>
        private void ClickIsShowBtn(GameObject go)    //两侧按钮的显示状态切换
        {
            clickTimes++;
            uint times = clickTimes;
            switch (times)
            {
                case 1:
                    if (BgList.activeSelf)    //先将背景列表隐藏起来
                    {
                        BgList.SetActive(false);
                    }
                    for (int i = 0, count = m_BtnList.Count; i < count; i++)
                    {
                        if (m_BtnList[i].name != "Btn_IsScreen")
                        {
                            m_BtnList[i].SetActive(false);
                        }
                    }
                    break;
                case 2:
                    for (int i = 0, count = m_BtnList.Count; i < count; i++)
                    {
                        m_BtnList[i].SetActive(false);
                    }
                    break;
                case 3:
                    for (int i = 0, count = m_BtnList.Count; i < count; i++)
                    {
                        // The entrance button comes back only for the player's own sex, and only
                        // when the body piece has an entrance animation.
                        if (m_BtnList[i].name == "Btn_EnterAct")
                        {
                            if (m_SelectedSex == m_SelfSex)
                            {
                                m_BtnList[i].SetActive(isHaveEnterAni);
                            }
                            else
                            {
                                m_BtnList[i].SetActive(false);
                            }
                        }
                        else
                        {
                            m_BtnList[i].SetActive(true);
                        }

                    }
                    clickTimes = 0;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the player's model, then flips m_SelectedSex. Before the flip, only
        /// _selfCharacter has been reloaded, so CurCharacter() is non-null only when leaving the
        /// player's own sex. The costume reset and camera removal below therefore run only in that
        /// case.
        /// </summary>
        private IEnumerator SwitchSex()
        {
            DestroyAllCharacter();

            LoadModel();
            // LoadModel fills _selfCharacter in its callback, so this waits one frame at a time
            // until it is set.
            while (_selfCharacter == null)
            {
                yield return null;
            }
            if (CurCharacter() != null)
            {
                if (m_SelectedSex == m_SelfSex)
                {
                    // When leaving the own sex, the reloaded model is dressed in the equipped
                    // clothes again and loses its camera; the opposite-sex branch below creates a
                    // camera on the new model.
                    CurCharacter().ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
                }
                else
                {
                    CurCharacter().PutOffAllCostumes();
                }
                CurCharacter().DestroyRoleCamera();
            }
            // From here on, CurCharacter() follows the new sex.
            m_SelectedSex = (m_SelectedSex == Sex_Type.Boy) ? Sex_Type.Girl : Sex_Type.Boy;
            m_Sex = (m_SelectedSex == Sex_Type.Boy) ? "man" : "woman";

            // Sets the fitting logic up again so that LoadOtherCharacterModel gets the model id
            // and base clothes of the new sex.
            m_FittingLogic.InitData(m_SelectedSex);

            m_Btn_SwitchSex.spriteName = "sex_" + m_Sex;

            // The ride cycle restarts from the current isShowRide, as in OnShowWnd.
            clickRideTimes = 0;
            if (isShowRide)
            {
                clickRideTimes++;
            }
            m_Btn_SwitchRideMode.spriteName = isShowRide ? "single_ride" : "hide_ride";
            if (m_SelectedSex == m_SelfSex)
            {
                if (!isShowRide && vehicleData != null)
                {
                    CurCharacter().PutOffOneCostumes(vehicleData, false);
                }
                if (!isShowWing && wingData != null)
                {
                    CurCharacter().PutOffOneCostumes(wingData, false);
                }
                if (_selfCharacter.playerCamer == null)
                {
                    _selfCharacter.CreateRoleCamera();
                }
                m_CharacterCtrl.TargetPlayer = _selfCharacter;
                RefreshSpirit();
                m_Btn_EnterAct.cachedGameObject.SetActive(isHaveEnterAni);
            }
            else
            {
                // DestroyAllCharacter set _otherCharacter to null, so this branch loads a new
                // opposite-sex model and waits for it.
                if (_otherCharacter == null)
                {
                    StartCoroutine(LoadOtherCharacterModel());
                    while (CurCharacter() == null)
                    {
                        yield return null;
                    }
                    RefreshSpirit();
                    m_Btn_EnterAct.cachedGameObject.SetActive(isHaveEnterAni);
                }
                else
                {
                    if (m_CharacterCtrl.TargetPlayer != _otherCharacter)
                    {
                        if (isShowRide)
                        {
                            CurCharacter().PutOnOneCostumes(vehicleData);
                        }
                        if (isShowWing)
                        {
                            CurCharacter().PutOnOneCostumes(wingData);
                        }
                        if (_otherCharacter.playerCamer == null)
                        {
                            _otherCharacter.CreateRoleCamera();
                        }
                        m_CharacterCtrl.TargetPlayer = _otherCharacter;
                        RefreshSpirit();
                        m_Btn_EnterAct.cachedGameObject.SetActive(isHaveEnterAni);
                    }
                }

            }

        }

        /// <summary>
        /// Advances the ride cycle and rebuilds the models on each click. Case 1 mounts a single
        /// rider. Case 2 loads a partner as passenger when the vehicle's f_RidePosition is 1;
        /// otherwise it dismounts and restarts at 0. Case 3 dismounts from the two-rider state and
        /// restarts at 0. Example: from 0, clicks give 1 riding alone, then 2 with a partner when
        /// f_RidePosition is 1, then 3, which dismounts and resets the counter to 0.
        /// </summary>
        private IEnumerator SwitchRideMode()
        {
            clickRideTimes++;

            DestroyAllCharacter();

            // Update would otherwise keep turning CurCharacter(), which stays null until the
            // reload finishes.
            StopRotate();
            switch (clickRideTimes)
            {
                case 1:
                    isShowRide = true;
                    if (m_SelfSex == m_SelectedSex)
                    {
                        LoadModel();
                    }
                    else
                    {
                        StartCoroutine(LoadOtherCharacterModel());
                    }
                    while (CurCharacter() == null)
                    {
                        yield return null;
                    }
                    if (!isShowWing && wingData != null)
                    {
                        CurCharacter().PutOffOneCostumes(wingData, false);
                    }
                    CurCharacter().RideOnVehicle();
                    m_Btn_SwitchRideMode.spriteName = "single_ride";
                    break;
                case 2:
                    if (vehicleCfg.f_RidePosition == 1)
                    {
                        isShowRide = true;
                        StartCoroutine(LoadCoupleModel());
                        while (CurCharacter() == null || _coupleCharacter == null)
                        {
                            yield return null;
                        }
                        CurCharacter().RideOnVehicle();
                        // The partner boards the vehicle that the current model is riding.
                        _coupleCharacter.model.PassengerOnVehicle(CurCharacter().model.CurrentVehicle);
                        m_Btn_SwitchRideMode.spriteName = "double_ride";
                    }
                    else
                    {
                        if (m_SelfSex == m_SelectedSex)
                        {
                            LoadModel();
                        }
                        else
                        {
                            StartCoroutine(LoadOtherCharacterModel());
                        }
                        while (CurCharacter() == null)
                        {
                            yield return null;
                        }
                        // When f_RidePosition is not 1 there is no passenger mode, so the second
                        // click dismounts instead.
                        isShowRide = false;
                        if (!isShowWing && wingData != null)
                        {
                            CurCharacter().PutOffOneCostumes(wingData, false);
                        }
                        CurCharacter().RideDownVehicle();
                        m_Btn_SwitchRideMode.spriteName = "hide_ride";
                        clickRideTimes = 0;
                    }
                    break;
                case 3:
                    if (m_SelfSex == m_SelectedSex)
                    {
                        LoadModel();
                    }
                    else
                    {
                        StartCoroutine(LoadOtherCharacterModel());
                    }
                    while (CurCharacter() == null)
                    {
                        yield return null;
                    }
                    isShowRide = false;
                    CurCharacter().RideDownVehicle();
                    if (!isShowWing)
                    {
                        CurCharacter().PutOffOneCostumes(wingData, false);
                    }
                    m_Btn_SwitchRideMode.spriteName = "hide_ride";
                    clickRideTimes = 0;
                    break;
                default:
                    break;
            }

            // The spirit is hidden after every ride change.
            HideSpirit();
        }


        /// <summary>
        /// Toggles the flag only when the current model has a spirit; RefreshSpirit then applies
        /// it.
        /// </summary>
        private void SwitchSpiritMode()
        {
            if (CurCharacter().model.CurrSpirit != null)
            {
                isShowSpirit = !isShowSpirit;
            }

            RefreshSpirit();
        }

        /// <summary>
        /// Applies isShowSpirit to the current model's spirit by setting its top element and every
        /// child renderer. With no model or no spirit it changes nothing, not even the button
        /// sprite.
        /// </summary>
        private void RefreshSpirit()
        {
            if (CurCharacter() != null && CurCharacter().model.CurrSpirit != null)
            {
                CurCharacter().model.CurrSpirit.SetTopActive(isShowSpirit);
                Renderer[] renderers = CurCharacter().model.CurrSpirit.SpiritObject.GetComponentsInChildren<Renderer>();
                foreach (var item in renderers)
                {
                    item.enabled = isShowSpirit;
                }

                m_Btn_SwitchSpiritMode.spriteName = isShowSpirit ? "sprite" : "hide_sprite";
            }
        }

        /// <summary>
        /// Goes back to a single model if a partner is loaded, drops the ride and the spirit, then
        /// plays a random animation card whose f_preview_id is 1.
        /// </summary>
        private IEnumerator ShowSingleAct()
        {
            if (_coupleCharacter != null)
            {
                StopRotate();
                DestroyAllCharacter();
                if (m_SelectedSex == m_SelfSex)
                {
                    LoadModel();
                }
                else
                {
                    StartCoroutine(LoadOtherCharacterModel());
                }

                while (CurCharacter() == null)
                {
                    yield return null;
                }
            }

            isDouble = false;

            HideRide();
            HideSpirit();

            if (!isShowRide && vehicleData != null)
            {
                CurCharacter().PutOffOneCostumes(vehicleData, false);
            }

            // Matching configs get new keys 0 to n-1, so a random index maps straight to an entry.
            // Example: three matches get keys 0, 1 and 2, and Random.Range(0, 3) returns 0, 1 or 2
            // because its int maximum is exclusive.
            Dictionary<uint, Item_t_animation_card> dic = new Dictionary<uint, Item_t_animation_card>();
            uint index = 0;
            uint count = 0;
            actionCfgDic = Config_t_animation_card.Singleton.configDic;
            foreach (var item in actionCfgDic)
            {
                if (item.Value.f_preview_id == 1)
                {
                    dic.Add(count, item.Value);
                    count++;
                }
            }

            if (dic != null)
            {
                index = (uint)UnityEngine.Random.Range(0, dic.Count);
                currActionCfg = dic[index];
            }

            AnimationCard card = new AnimationCard(currActionCfg.f_id);
            // Any card animation already running is stopped before the new one starts.
            if (CurCharacter().model.IsPlayingAnimCard)
            {
                CurCharacter().model.StopCardAnimation();
            }
            CurCharacter().model.PlayCardAnimation(card, null);

        }

        /// <summary>
        /// Always rebuilds as a couple, drops the ride and the spirit, then plays a random card
        /// whose f_preview_id is 2 on both models. After the card's completion callback it plays
        /// card 4033 on the pair.
        /// </summary>
        private IEnumerator ShowDoubleAct()
        {
            StopRotate();
            DestroyAllCharacter();
            StartCoroutine(LoadCoupleModel());
            while (CurCharacter() == null || _coupleCharacter == null)
            {
                yield return null;
            }

            HideRide();
            HideSpirit();

            if (!isShowWing && wingData != null)
            {
                CurCharacter().PutOffOneCostumes(wingData, false);
            }

            Dictionary<uint, Item_t_animation_card> dic = new Dictionary<uint, Item_t_animation_card>();
            uint index = 0;
            uint count = 0;
            actionCfgDic = Config_t_animation_card.Singleton.configDic;
            foreach (var item in actionCfgDic)
            {
                if (item.Value.f_preview_id == 2)
                {
                    dic.Add(count, item.Value);
                    count++;
                }
            }

            if (dic != null)
            {
                index = (uint)UnityEngine.Random.Range(0, dic.Count);
                currActionCfg = dic[index];
            }

            AnimationCard card = new AnimationCard(currActionCfg.f_id);
            Debug.Log("currActionCfg.f_id = " + currActionCfg.f_id);
            if (CurCharacter().model.IsPlayingAnimCard)
            {
                CurCharacter().model.StopCardAnimation();
            }

            // Local flag set by the completion callback; the loop below polls it once per frame.
            bool m_PlayOver = false;
            isDouble = true;

            CurCharacter().model.PlayDoubleCardAnim(card, _coupleCharacter.model, () =>
            {
                if (!m_PlayOver)
                {
                    m_PlayOver = true;
                }

            });

            while (!m_PlayOver)
            {
                yield return null;
            }

            CurCharacter().model.PlayDoubleCardAnim(new AnimationCard(4033), _coupleCharacter.model, null);
        }

        /// <summary>
        /// Toggles the wing on the current model and updates the button sprite; without a wing it
        /// does nothing.
        /// </summary>
        private void SwitchFlyMode()
        {
            if (wingData != null)
            {
                if (isShowWing)
                {
                    CurCharacter().PutOffOneCostumes(wingData, false);
                }
                else
                {
                    CurCharacter().model.LoadAndPutOnCostume(new List<uint> { wingData.ItemID });
                    // CheckCanFly runs only when neither a card animation nor a double act is
                    // active.
                    if (!CurCharacter().model.IsPlayingAnimCard && !isDouble)
                    {
                        CurCharacter().CheckCanFly();
                    }
                }
                isShowWing = !isShowWing;
                m_Btn_SwitchFlyMode.spriteName = isShowWing ? "fly" : "hide_fly";
            }

        }

        /// <summary>
        /// Toggles the visibility of the background list.
        /// </summary>
        private void ShowBackGround()
        {
            if (BgList.activeSelf)    //先将背景列表隐藏起来
            {
                BgList.SetActive(false);
            }
            else
            {
                BgList.SetActive(true);
            }
        }

        /// <summary>
        /// Goes back to a single model if a partner is loaded and drops the ride and the spirit. If
        /// the body piece has a cloth-scene config, it opens the cloth scene window; otherwise it
        /// plays the model's entrance costume animation.
        /// </summary>
        private IEnumerator ShowEnterAct()
        {
            if (_coupleCharacter != null)
            {
                StopRotate();
                DestroyAllCharacter();
                if (m_SelfSex == m_SelectedSex)
                {
                    LoadModel();
                }
                else
                {
                    StartCoroutine(LoadOtherCharacterModel());
                }

                while (CurCharacter() == null)
                {
                    yield return null;
                }
            }

            isDouble = false;

            HideRide();
            HideSpirit();

            if (Config_t_cloth_scene.Singleton.configDic.ContainsKey(equipData.ItemID))
            {
                ShowClothScene(equipData);
            }
            else
            {
                CurCharacter().model.PlayEnterCostumesAnim();
            }
        }

        /// <summary>
        /// Each click first resets the model's rotation to identity, then toggles the spin. While
        /// spinning, the sex button's BoxCollider is disabled so that button takes no clicks;
        /// StopRotate enables it again.
        /// </summary>
        private void StartRotate()   //模型是否进行匀速自转
        {
            CurCharacter().PlayerModelTrans.localRotation = Quaternion.identity;
            if (isRotate)
            {
                StopRotate();
            }
            else
            {
                isRotate = !isRotate;
                m_Btn_SwitchSex.cachedGameObject.GetComponent<BoxCollider>().enabled = false;
            }
            m_Btn_Btn_IsRotate.spriteName = isRotate ? "stoprotate" : "rotate";
        }

        /// <summary>
        /// Also called by the mode switches that rebuild the model; it resets angle so that the
        /// next spin runs a full turn.
        /// </summary>
        private void StopRotate()
        {
            isRotate = false;
            angle = 0;
            m_Btn_SwitchSex.cachedGameObject.GetComponent<BoxCollider>().enabled = true;
            m_Btn_Btn_IsRotate.spriteName = isRotate ? "stoprotate" : "rotate";
        }

        /// <summary>
        /// Passes every button that is currently active to the share window in the notHide list.
        /// </summary>
        private void ScreenShot()    //截图并打开分享界面
        {
            List<GameObject> notHide = new List<GameObject>();
            for (int i = 0; i < m_BtnList.Count; i++)
            {
                if (m_BtnList[i].gameObject.active)
                {
                    notHide.Add(m_BtnList[i]);
                }
            }
            UI_CommonShareWnd.CreateUI(this.UIID, null, null, true, notHide);
        }


        /// <summary>
        /// Dismounts the current model and resets the ride counter, so the next ride click runs
        /// case 1; isShowRide itself is left as it is.
        /// </summary>
        private void HideRide()
        {
            if (isShowRide)
            {
                CurCharacter().model.RideDownVehicle();
                m_Btn_SwitchRideMode.spriteName = "hide_ride";
                clickRideTimes = 0;
            }
        }

        /// <summary>
        /// With a partner loaded, only the button sprite is reset. Otherwise a shown spirit is
        /// hidden and isShowSpirit is cleared. RefreshSpirit then applies the flag to whichever
        /// model is current.
        /// </summary>
        private void HideSpirit()
        {
            if (_coupleCharacter != null)
            {
                m_Btn_SwitchSpiritMode.spriteName = "hide_sprite";
            }
            else
            {
                if (isShowSpirit)
                {
                    CurCharacter().model.CurrSpirit.SetTopActive(false);
                    Renderer[] renderers = CurCharacter().model.CurrSpirit.SpiritObject.GetComponentsInChildren<Renderer>();
                    foreach (var item in renderers)
                    {
                        item.enabled = false;
                    }

                    m_Btn_SwitchSpiritMode.spriteName = "hide_sprite";
                    isShowSpirit = false;
                }
            }
            RefreshSpirit();
        }

        // 刷新被选中的按钮外框显示
        public void RefreshSelect(uint id)
        {
            // OnInitializeItem passes m_SelectID to each cell's Show, so redrawing the cells lets
            // them compare against the new id.
            m_SelectID = id;
            m_WrapContent.UpdateAllItem();
        }

        /// <summary>
        /// Shows a background. DefaultBg data or item 6900 gets the default texture, a config with
        /// an f_Effect path gets an effect prefab, and anything else gets a static texture from
        /// f_Resources. The two texture cases clear any effects first.
        /// </summary>
        public void SetDressedUpBg(ClientDressupData data)
        {
            m_TxBg.mainTexture = null;
            if (data.DataType == DataType.DefaultBg || data.ItemID == 6900)
            {
                ClearBg();
                m_TxBg.cachedGameObject.SetActive(true);
                m_TxBg.SetMainTexture("Personal/Bg", "personal_default_bg");
                return;
            }

            string effectPath = data.DressupConfig.f_Effect;

            if (!string.IsNullOrEmpty(effectPath))
            {
                EffectAssetItem m_DressedUpBgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Info, effectPath);
                // The static texture is hidden while an effect background is used; the effect item
                // is listed before its load callback runs.
                m_TxBg.cachedGameObject.SetActive(false);
                m_BgEffectList.Add(m_DressedUpBgEffect);
                m_DressedUpBgEffect.Load(() =>
                {

                    GameObject effectGo = (GameObject)GameObject.Instantiate(m_DressedUpBgEffect.Prefab);
                    effectGo.SetActive(true);
                    effectGo.transform.parent = m_bgRoot.transform;
                    effectGo.AddComponent<UISelfParticalEffectAutoSort>();
                    effectGo.transform.localScale = Vector3.one;
                    effectGo.transform.localPosition = Vector3.zero;

                    // Once a newer effect has loaded, the oldest effect item is destroyed and
                    // removed. The earlier instance is also destroyed and the object list emptied,
                    // so only the new instance is kept.
                    if (m_BgEffectList.Count > 1)
                    {
                        m_BgEffectList[0].Destroy();
                        m_BgEffectList.RemoveAt(0);
                        Destroy(m_BgObjList[0]);
                        m_BgObjList.Clear();
                    }

                    m_BgObjList.Add(effectGo);


                });
            }
            else
            {
                ClearBg();
                m_TxBg.cachedGameObject.SetActive(true);
                m_TxBg.SetMainTexture("Personal/Bg", data.DressupConfig.f_Resources);
            }
        }

        /// <summary>
        /// Destroys every background effect item and every instance, leaving both lists empty.
        /// </summary>
        private void ClearBg()
        {
            for (int i = 0; i < m_BgEffectList.Count; i++)
            {
                m_BgEffectList[i].Destroy();
            }
            m_BgEffectList.Clear();
            for (int i = 0; i < m_BgObjList.Count; i++)
            {
                Destroy(m_BgObjList[i]);
            }
            m_BgObjList.Clear();
        }

        // 展示展示时装部件的剧情
        private void ShowClothScene(ClientItemData itemData)
        {
            // Opens the cloth scene window with the player's own model and this item; with no
            // config for the item, nothing happens.
            Item_t_cloth_scene clothScene = Config_t_cloth_scene.Singleton.GetConfig(itemData.ItemID);
            if (clothScene != null)
            {
                UI_ClothSceneWnd.Payload payload = new UI_ClothSceneWnd.Payload()
                {
                    uiPlayer = _selfCharacter,
                    clothSceneItem = clothScene,
                    clientItemData = itemData,
                };
                UIManager.ShowUISync(UIFlag.ui_clothscene, UIFlag.ui_bag_preview, payload, UIFlag.none);

            }
        }


    }
}
