/*
 * Drives one entry in the action-card list. InitUI reads an animation-card config and, by card
 * type, fills in the name, the icon, the count or remaining time, and the border sprite. It then
 * shows the use/equip/unload, buy or source button as the case needs. Start wires the clicks and
 * subscribes to the TrackChooseHandle broadcast, which each clicked entry sends so that every
 * other listening entry resets its border. Use clicks go to UI_ActionCardWnd.JudgeUseCard, buy
 * clicks open the quick-buy window after a delay, Clear releases the icon and OnDestroy removes
 * the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using Framework;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class ActionCardItemCtrl : MonoBehaviour
    {
        [SerializeField] private UISprite itemBgSpr;
        [SerializeField] private UILabel nameLbl;
        [SerializeField] private GameObject canMoveFlagGo;
        [SerializeField] private UITexture icomTex;
        [SerializeField] private UILabel itemCountLbl;
        [SerializeField] private GameObject useEquipUnequipBtnGo;
        [SerializeField] private GameObject buyBtnGo;
        [SerializeField] private UILabel buyLbl;
        [SerializeField] private UISprite moneyTypeSpr;
        [SerializeField] private GameObject fromBtnGo;
        [SerializeField] private GameObject lblNotForSale;
        [SerializeField] private UILabel useLbl;

        [SerializeField] private GameObject spriteUnLeadingTips;
        [SerializeField] private GameObject tagFlight;

        /// <summary>
        /// Filled through the ref argument of GetStringOfLeftTime and reset only in the bag-item
        /// branch of InitUI; when true, the border is forced back to the default sprite.
        /// </summary>
        private bool m_IsOverdue = false;
        // UI资源名
        private string[] btnNameArray = { "new/btn_orange", "new/btn_jump" };
        /// <summary>
        /// Index 0 marks the selected entry and is set only by onClickSelfAnything; every InitUI
        /// branch and every other entry's onChooseChanged set index 1.
        /// </summary>
        private string[] borderNameArray = { "bg_item", "bg_item_blue" };
        /// <summary>
        /// Kept so the use and buy handlers can act on the card long after InitUI returns.
        /// </summary>
        private Item_t_animation_card currActionCfg = null;     //当前动作道具
        /// <summary>
        /// In the bag-item branch this ends up as the chosen copy from the bag, which ClickFromBtn
        /// passes to the item info window.
        /// </summary>
        private ClientItemData currItemData = null;      //类中对象
        /// <summary>
        /// Replaced on every InitUI; Clear destroys it and empties the texture.
        /// </summary>
        private ImageAssetItem m_IconElem;

        /// <summary>
        /// loadColor goes with the Unload state and unloadColor with Equip and Use, as paired in
        /// SetUseLblState.
        /// </summary>
        private Color32 loadColor = new Color32(226, 156, 68, 255);
        private Color32 unloadColor = new Color32(64, 169, 225, 255);

        /// <summary>
        /// Assigned only when the item is not owned, from the mall lookup by item ID.
        /// </summary>
        private ClientGoodsData currGoodsData = null;
        // 装备卸下按钮状态枚举
        private enum eBtnState
        {
            /// <summary>
            /// Each value selects a label text, outline colour and button sprite in SetUseLblState.
            /// </summary>
            EquipOn = 0,    // 装备按钮
            Unload = 1,     // 卸下按钮
            Use = 2,
        }

        private void Start()
        {
            UIEventListener.Get(useEquipUnequipBtnGo).onClick = ClickUseBtn;
            UIEventListener.Get(buyBtnGo).onClick = ClickBuyBtn;
            UIEventListener.Get(fromBtnGo).onClick = ClickFromBtn;
            UIEventListener.Get(itemBgSpr.gameObject).onClick = onClickSelfAnything;
            // islistened records the subscription so OnDestroy removes it only if Start actually
            // ran.
            Common.Messenger.Messenger.AddListener(ClientRoom.TrackChooseHandle, onChooseChanged);
            islistened = true;
        }

        /// <summary>
        /// Any value outside the three enum members leaves the label and sprite unchanged.
        /// </summary>
        private void SetUseLblState(eBtnState state)
        {
            if (state == eBtnState.EquipOn)
            {
                useLbl.text = Localization.Get("装备");
                useLbl.effectColor = unloadColor;
                useEquipUnequipBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[1];
            }
            else if (state == eBtnState.Unload)
            {
                useLbl.text = Localization.Get("卸下");
                useLbl.effectColor = loadColor;
                useEquipUnequipBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[0];
            }
            else if (state == eBtnState.Use)
            {
                useLbl.text = Localization.Get("使用");
                useLbl.effectColor = unloadColor;
                useEquipUnequipBtnGo.GetComponent<UISprite>().spriteName = btnNameArray[1];
            }
        }
        // 初始化UI
        public void InitUI(Item_t_animation_card cfg, uint roleId, bool isClickSelf, UI_ActionCardWnd wnd)
        {
            // These three values are read later by the click handlers. Every optional widget is
            // hidden first so that a reused entry keeps nothing from the card it showed before.
            currRoleId = roleId;
            this.isClickSelf = isClickSelf;
            this.actionWnd = wnd;
            currActionCfg = cfg;
            useEquipUnequipBtnGo.SetActive(false);
            buyBtnGo.SetActive(false);
            fromBtnGo.SetActive(false);
            lblNotForSale.SetActive(false);
            itemCountLbl.gameObject.SetActive(false);
            spriteUnLeadingTips.SetActive(false);
            tagFlight.SetActive(false);
            canMoveFlagGo.SetActive(false);
            // Compose cards always show the Use button, whether or not the item is owned.
            if (cfg.f_type == (int)eAnimationType.COMPOSE)
            {
                currItemData = ClientItemData.CreateItem(cfg.f_item);
                nameLbl.text = currItemData.ConfigData.f_Name;
                if (null != currItemData)
                {
                    m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(currItemData.ConfigData), true);
                    if (null != m_IconElem)
                    {
                        if (null != icomTex)
                        {
                            // The callback reads the m_IconElem field when it runs, not the
                            // element created here, so it assigns whatever element the field holds
                            // at that moment.
                            m_IconElem.Load(() =>
                             {
                                 icomTex.mainTexture = m_IconElem.TexObject;
                             });
                        }
                    }
                }
                itemBgSpr.spriteName = borderNameArray[1];
                useEquipUnequipBtnGo.SetActive(true);
                SetUseLblState(eBtnState.Use);
            }
            else if (cfg.f_type == (int)eAnimationType.ROOM_ANIM && cfg.f_room_type != (int)eAnimationRoomType.ROOM_NORMAL)
            {//有动作、表情的房间道具
                currItemData = ClientItemData.CreateItem(cfg.f_item);
                var player = AppInterface.RoomModule.GetRoom().LocalPlayer;
                itemBgSpr.spriteName = borderNameArray[1];
                useEquipUnequipBtnGo.SetActive(true);
                SetUseLblState(eBtnState.Use);
                nameLbl.text = currItemData.ConfigData.f_Name;
                // The move flag is shown only for cards played with PLAY_TO_BTM2.
                canMoveFlagGo.SetActive(cfg.f_anim_type == (int)eAnimationPlayType.PLAY_TO_BTM2);
                m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(currItemData.ConfigData), true);

                m_IconElem.Load(() =>
                {
                    icomTex.mainTexture = m_IconElem.TexObject;
                });
            }
            else if (cfg.f_type != (int)eAnimationType.ROOM_SPIRIT)
            {
                // This branch covers every type not handled above except ROOM_SPIRIT, and works
                // from what the local bag holds.
                currItemData = ClientItemData.CreateItem(cfg.f_item);
                // 有该道具数量
                int itemCount = 0;
                m_IsOverdue = false;
                isEquiped = false;

                // For equipment the count is the number of separate copies with this item ID in
                // the bag.
                if (currItemData.IsEquip())
                {
                    List<ClientItemData> list = new List<ClientItemData>();
                    CSingleton<ClientItem>.Singleton.GetSameItemIDInBag(currItemData.ItemID, ref list);
                    itemCount = list.Count;
                    if (itemCount > 0)
                    {
                        ClientItemData tmpItemData = null;
                        // Picks the copy to display: a permanent copy (MatureTimestamp below zero)
                        // wins at once, otherwise the latest timestamp wins. For timestamps 100,
                        // 300, -1, the loop picks 100, then 300, then stops at -1. isEquiped only
                        // reflects the copies visited before that break.
                        for (int i = 0, count = list.Count; i < count; i++)
                        {
                            if (list[i].IsEquiped) { isEquiped = true; }
                            if (list[i].MatureTimestamp < 0)
                            {
                                tmpItemData = list[i];
                                break;
                            }
                            if (tmpItemData == null ||
                                list[i].MatureTimestamp > tmpItemData.MatureTimestamp)
                            {
                                tmpItemData = list[i];
                            }
                        }


                        currItemData = tmpItemData;
                       
                        if (tmpItemData.MatureTimestamp < 0)
                        {
                            itemCountLbl.text = Localization.Get("ItemBag_Forever");
                        }
                        else
                        {
                            // Formats the time left until the timestamp and sets m_IsOverdue
                            // through the ref argument.
                            itemCountLbl.text = BagWndData_Def.GetStringOfLeftTime(tmpItemData.MatureTimestamp, ref m_IsOverdue);
                        }
                    }

                }
                else
                {
                    // Non-equipment uses the total stacked count of the item ID.
                    itemCount = (int)CSingleton<ClientItem>.Singleton.GetItemAllCount(cfg.f_item);
                }

                // The action button appears only when at least one unit is owned; later branches
                // may hide it again or relabel it.
                useEquipUnequipBtnGo.SetActive(itemCount > 0);

                // For equipment the count label shows remaining time or "forever"; for other items
                // it reads like X3 for three units.
                if (itemCount > 0)
                {
                    // 有道具
                    if (currItemData.IsEquip())
                    {
                        // 装备类型
                        if (isClickSelf)
                        {
                            // 如果是自己
                            if (isEquiped)
                            {
                                // 如果该项已装备
                                SetUseLblState(eBtnState.Unload);
                            }
                            else
                            {
                                // 如果该项未装备
                                SetUseLblState(eBtnState.EquipOn);
                            }
                        }
                        else if (cfg.f_type == (int)eAnimationType.FLY)
                        {//别人的飞行道具


                            // Another player's flight card shows the flight tag, and the button
                            // stays only if the local player has activated this fly item.
                            tagFlight.SetActive(true);
                            if (!CSingleton<ClientPlayer>.Singleton.isActivatedFlyItem(cfg.f_item))
                            {
                                useEquipUnequipBtnGo.SetActive(false);
                            }
                            else
                            {
                                // With the item equipped the button is Use, otherwise it is Equip.
                                SetUseLblState(isEquiped ? eBtnState.Use : eBtnState.EquipOn);
                            }

                        }
                        else
                        {
                            // Same rule for equipment cards clicked on another player: Use when
                            // equipped, Equip otherwise.
                            SetUseLblState(isEquiped ? eBtnState.Use : eBtnState.EquipOn);
                        }
                        if (cfg.f_type == (int)eAnimationType.FLY)
                        {
                            itemBgSpr.spriteName = borderNameArray[1];
                        }
                        else
                        {
                            itemBgSpr.spriteName = borderNameArray[1];
                        }
                    }
                    else
                    {
                        // 如果该项不是装备
                        itemCountLbl.text = string.Format("X{0}", itemCount.ToString());
                        SetUseLblState(eBtnState.Use);
                        if (cfg.f_type == (int)eAnimationType.FLY)
                        {
                            itemBgSpr.spriteName = borderNameArray[1];
                        }
                        else
                        {
                            itemBgSpr.spriteName = borderNameArray[1];
                        }
                    }
                    // 道具数量
                    itemCountLbl.gameObject.SetActive(true);

                    // An expired copy overrides the border chosen above.
                    if (m_IsOverdue)
                    {
                        itemBgSpr.spriteName = borderNameArray[1];
                    }
                }
                else
                {
                    // 没有道具
                    itemBgSpr.spriteName = borderNameArray[1];
                    // Not owned: if the item's goods are for sale, the buy button shows the first
                    // price and currency icon; if they are missing or not for sale, the source
                    // button and the not-for-sale label appear instead.
                    if (currItemData.ConfigData != null)
                    {
                        currGoodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(currItemData.ItemID);
                        if (currGoodsData != null && !currGoodsData.IsNotForSale)
                        {
                            buyLbl.text = currGoodsData.FirstPrice.CurrentPrice.ToString();
                            moneyTypeSpr.spriteName = BagWndData_Def.GetUICurrencySpriteName(currGoodsData.CurrencyType);
                            buyBtnGo.SetActive(true);

                        }
                        else
                        {
                            fromBtnGo.SetActive(true);
                            lblNotForSale.SetActive(true);
                        }
                        // The flight tag also shows for unowned flight cards clicked on another
                        // player.
                        if (cfg.f_type == (int)eAnimationType.FLY && !isClickSelf)
                        {
                            tagFlight.SetActive(true);
                        }
                    }
                }
                // Name and icon come from the copy chosen by the loop, not from the item first
                // created from cfg.f_item.
                nameLbl.text = currItemData.ConfigData.f_Name;
                canMoveFlagGo.SetActive(cfg.f_anim_type == (int)eAnimationPlayType.PLAY_TO_BTM2);
                if (null != currItemData)
                {
                    m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(currItemData.ConfigData), true);
                    if (null != m_IconElem)
                    {
                        if (null != icomTex)
                        {
                            m_IconElem.Load(() =>
                            {
                                icomTex.mainTexture = m_IconElem.TexObject;
                            });
                        }
                    }
                }
            }
            else
            {
                // 自带动作
                Item_t_spirit spiritConfig = Config_t_spirit.Singleton.GetConfigById(uint.Parse(cfg.f_load_item));
                // f_load_item is parsed as a spirit config ID, and uint.Parse throws if the text
                // is not numeric. Use is offered only when the current leading spirit has this
                // spirit ID; otherwise a tip is shown and no button appears.
                if (CSingleton<ClientSpirit>.Singleton.LeadingSpirit != null &&
                    CSingleton<ClientSpirit>.Singleton.LeadingSpirit.ConfigID == spiritConfig.f_SpiritID)
                {
                    {
                        itemBgSpr.spriteName = borderNameArray[1];
                    }
                    useEquipUnequipBtnGo.SetActive(true);
                    SetUseLblState(eBtnState.Use);
                }
                else
                {
                    {
                        itemBgSpr.spriteName = borderNameArray[1];
                    }
                    spriteUnLeadingTips.SetActive(true);
                }
                nameLbl.text = spiritConfig.f_SpiritName;
                canMoveFlagGo.SetActive(cfg.f_anim_type == (int)eAnimationPlayType.PLAY_TO_BTM2);
                // The spirit's own resource name is used as the icon path under ItemIcon/.
                m_IconElem = new ImageAssetItem("ItemIcon/", spiritConfig.f_SpiritResources, true);

                m_IconElem.Load(() =>
                {
                    icomTex.mainTexture = m_IconElem.TexObject;
                });
            }
            // The entry is made visible only after all of its widgets are set.
            gameObject.SetActive(true);
        }
        /// <summary>
        /// 点击使用按钮
        /// </summary>
        /// <param name="go"></param> 
        private void ClickUseBtn(GameObject go)
        {
            // Without a parent window the click does nothing; the panel is hidden before the card
            // is judged.
            if (null != actionWnd)
            {

                actionWnd.HidePanel();
                // 当前动作是只能自己使用的动作
                if (!isClickSelf && currActionCfg.f_type == (int)eAnimationType.FLY)
                {
                    // For another player's flight card, when the flight item is in the current
                    // cloth group, the double-flight card config replaces the clicked one.
                    if (CSingleton<ClientClothGroups>.Singleton.IsInCurrentClothGroup(currActionCfg.f_item))
                    {
                        Item_t_animation_card cfg = Config_t_animation_card.Singleton.GetConfig(Dance.AnimationCard.DoubleFlightCardID);
                        UI_ActionCardWnd.JudgeUseCard(currRoleId, cfg);
                    }
                    else
                    {
                        UI_ActionCardWnd.JudgeUseCard(currRoleId, currActionCfg);
                    }
                }
                else
                {
                    UI_ActionCardWnd.JudgeUseCard(currRoleId, currActionCfg);
                }

            }
        }

        /// <summary>
        /// 点击购买按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickBuyBtn(GameObject go)
        {
            if (null != actionWnd)
            {
                actionWnd.HidePanel();
            }

            // Marks this entry as selected. ShowMallUI is then called by name through Invoke after
            // 0.4 seconds, so renaming that method silently breaks the buy flow.
            onClickSelfAnything();

            //打开道具购买窗口
            Invoke("ShowMallUI", 0.4f);
        }

        /// <summary>
        /// Requests one unit of the card's item. The extend data carries the role ID and card
        /// config to the quick-buy window opened from the action-card source.
        /// </summary>
        private void ShowMallUI()
        {
            if (currActionCfg != null)
            {
                var quick_buy_ex_data = new UI_QuickBuyWnd.QuickBuyExData();
                quick_buy_ex_data.buyID = currActionCfg.f_item;
                quick_buy_ex_data.buyCount = 1;
                quick_buy_ex_data.fromType = UI_QuickBuyWnd.QuickBuyExData.eFromType.ActionCard;

                var extendData = new UI_ActionCardWnd.QuickUseACardExtend();
                extendData.roleID = currRoleId;
                extendData.cardConfig = currActionCfg;

                quick_buy_ex_data.extendData = extendData;

                UIManager.ShowUISync(UIFlag.ui_quick_buy, quick_buy_ex_data);
            }
        }

        /// <summary>
        /// The optional parameter lets this serve both as a click delegate and as a direct call.
        /// </summary>
        private void onClickSelfAnything(GameObject go = null)
        {
            // Setting the flag before the broadcast lets this entry's own onChooseChanged skip the
            // reset. Every other listening entry drops back to the default border, and this one
            // then takes the selected border.
            chooseJudge = true;
            Common.Messenger.Messenger.Broadcast(ClientRoom.TrackChooseHandle);
            itemBgSpr.spriteName = borderNameArray[0];
        }



        /// <summary>
        /// These four fields are set by InitUI and read by the click handlers.
        /// </summary>
        private bool isClickSelf;
        private bool isEquiped;
        private UI_ActionCardWnd actionWnd;
        private uint currRoleId;

        private bool islistened = false;
        /// <summary>
        /// A one-shot flag: it is set by this entry's own click and cleared by the first broadcast
        /// it receives.
        /// </summary>
        private bool chooseJudge = false;
        /// <summary>
        /// On a broadcast sent by another entry, the border returns to the default sprite; on this
        /// entry's own broadcast, only the flag is cleared.
        /// </summary>
        private void onChooseChanged()
        {
            if (chooseJudge)
            {
                chooseJudge = false;
                return;
            }

            itemBgSpr.spriteName = borderNameArray[1];
        }
        /// <summary>
        /// 点击获取按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickFromBtn(GameObject go)
        {
            // Selects this entry, then opens the item info window for the chosen item data, with
            // the bag as its related window.
            onClickSelfAnything();
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_bag, true, currItemData, UIFlag.none);
        }

        // 清除
        public void Clear()
        {
            // Safe to call repeatedly, since the element is nulled after it is destroyed.
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                icomTex.mainTexture = null;
            }
        }

        void OnDestroy()
        {
            // Removes the listener only if Start added it.
            if (islistened)
            {
                Common.Messenger.Messenger.RemoveListener(ClientRoom.TrackChooseHandle, onChooseChanged);
            }
        }
    }
}
