/*
 * Shows the action card picker for one role and sends the chosen card to the room. OnShowWnd takes
 * the target role id from the window data, decides which category tags are visible from the room
 * type, hot spring state, flight switch and party ownership, picks single or double cards by
 * whether the target is the local player, and selects the Action tag; OnReadShow and each tag
 * change then call RefreshItemList. RefreshItemList builds a filtered, sorted config list that
 * UIWrapContent pages through with UpdateContentItems, which gives each card item this window and
 * the role id. The static JudgeUseCard checks player and target state, then requests an animation
 * card, changes the cloth group, or passes mount use to the room common window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Room;
using Common;

namespace Modules.UI
{
    public class UI_ActionCardWnd : UIWndBase
    {
        /// <summary>
        /// Pairs a role id with an action card config.
        /// </summary>
        public class QuickUseACardExtend
        {
            public uint roleID;
            public Item_t_animation_card cardConfig;
        }

        [SerializeField] private GameObject closeUIBtn;
        [SerializeField] private BackAndForthWindow tweenPos;
        [SerializeField] private ActionCardItemCtrl[] actionCardCtrlArray;
        [SerializeField] private UIWrapContent wrapContent;
        [SerializeField] private UI_TagManager tagManager;
        [SerializeField] private GameObject tagFlyGo;
        [SerializeField] private GameObject tagSpriteMountGo;
        [SerializeField] private GameObject tagMountGo;
        [SerializeField] private GameObject tagLoversAnimGo;
        [SerializeField] private GameObject tagExclusiveMountGo;
        [SerializeField] private UIGrid gridTag;

        /// <summary>
        /// Selected category, set by OnShowWnd and OnChangeTag and read by RefreshItemList and
        /// SortActionCard.
        /// </summary>
        private eActionCardType currCardType;
        private eSingleDouble currSingleDoubleType;
        /// <summary>
        /// True when the target role is the local player; it selects single cards and hides the
        /// partner-only tags.
        /// </summary>
        private bool isClickSelf;
        /// <summary>
        /// While true, RefreshItemList lists HotSpring cards for every tag except ExclusiveMount.
        /// </summary>
        private bool isInHotSpring = false;
        /// <summary>
        /// Role the window was opened for; it keeps the previous value when a show carries no
        /// ExData.
        /// </summary>
        private uint currRoleId;
        /// <summary>
        /// Cleared on each refresh, but the ExclusiveMount branch replaces it with the list
        /// ActionCardData returns.
        /// </summary>
        private List<Item_t_animation_card> currActCardCfgList;
        private UIPanel panel;
        /// <summary>
        /// Lovers cloth config index of the first equipped cloth that maps to one, 0 when none;
        /// only recomputed when LoversAnim cards are listed.
        /// </summary>
        private uint loversClothsConfigIndex;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_actioncard;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // Closing goes through HidePanel so the slide-out tween plays before the window is
            // hidden.
            UIEventListener.Get(closeUIBtn).onClick = ClickCloseUIBtn;
            // Every tag click ends in OnChangeTag, which rebuilds the list.
            tagManager.onChooseHandle += OnChangeTag;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // ExData must hold a boxed uint; any other boxed type makes this unboxing cast
                // throw.
                currRoleId = (uint)wndData.ExData;
            }
            isClickSelf = currRoleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            // A DanceBall room counts as in game, which hides the mount, sprite mount and lovers
            // tags and, unless the room allows flight, the fly tag.
            bool inGame = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.DanceBall;
            // Only a local player in a dance group room's hot spring gets this branch; it hides
            // four tags, and the exclusive tag is decided separately below.
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.DanceGroupRoom
                && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo != null
                && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.IsInHotSpring)
            {
                tagFlyGo.SetActive(false);
                tagSpriteMountGo.SetActive(false);
                tagMountGo.SetActive(false);
                tagLoversAnimGo.SetActive(false);
                isInHotSpring = true;
            }
            else
            {
                // Example: on yourself in a room without flight and outside DanceBall, sprite
                // mount and lovers are hidden while fly and mount are shown; on another player the
                // fly tag shows only if the room allows flight.
                isInHotSpring = false;
                //如果是别人 灵兽坐骑本人不能上
                tagSpriteMountGo.SetActive(!isClickSelf && !inGame);
                tagLoversAnimGo.SetActive(!isClickSelf && !inGame);
                //飞行标签
                if (CSingleton<ClientRoom>.Singleton.IsCanFlightInRoom)
                {
                    tagFlyGo.SetActive(true);
                }
                else
                {
                    tagFlyGo.SetActive(isClickSelf && !inGame);
                }
                tagMountGo.SetActive(!inGame);
            }
            // A closed flight switch hides the fly tag whichever branch ran above.
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight))
            {
                tagFlyGo.SetActive(false);
            }
            // 生日、婚礼：专属动作
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.Birthday || CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.WeddingDay)
            {
                // In birthday and wedding rooms only the party owner gets the exclusive tag; every
                // other room hides it.
                if (CSingleton<ClientParty>.Singleton.IsPartyOwner)
                {
                    tagExclusiveMountGo.SetActive(true);
                }
                else
                {
                    tagExclusiveMountGo.SetActive(false);
                }
            }
            else
            {
                tagExclusiveMountGo.SetActive(false);
            }
            // Repositioning after the toggles keeps hidden tags from leaving gaps in the grid.
            gridTag.Reposition();
            // Yourself gets single-person cards, anyone else gets two-person cards.
            currSingleDoubleType = isClickSelf ? eSingleDouble.eSingleDouble_Single : eSingleDouble.eSingleDouble_Double;
            if (null != tweenPos)
            {
                tweenPos.Show();
            }
            //默认切换第一个标签
            currCardType = eActionCardType.Action;
            // Each show starts on the Action tag, whatever was chosen last time.
            tagManager.SetSelectedIndex((int)currCardType);
            UIGrid uigrid = wrapContent.GetComponent<UIGrid>();
            if (uigrid != null)
            {
                uigrid.Reposition();
            }
        }
        public override void OnReadShow()
        {
            base.OnReadShow();
            // The list is filled only once the window is ready to show.
            RefreshItemList();
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Card items are cleared on hide so the next show starts without stale icons.
            ClearItemIcon();
        }

        private void ClickCloseUIBtn(GameObject go)
        {
            HidePanel();
        }

        /// <summary>
        /// 隐藏面板接口（外部调用关闭动作面板）
        /// </summary>
        public void HidePanel()
        {
            if (null != tweenPos)
            {
                tweenPos.Hide();
            }
            // The 0.4 s delay lets the tween finish; the method is invoked by name, so renaming
            // HideGameObj breaks closing.
            Invoke("HideGameObj", 0.4f);
        }

        private void HideGameObj()
        {
            UIManager.HideUIWnd(UIID);
        }

        void OnChangeTag(int index)
        {
            // The tag index is cast straight to eActionCardType, so the tag order must follow the
            // enum values; the Baby index is redirected to ExclusiveMount.
            currCardType = (eActionCardType)index;
            if (currCardType == eActionCardType.Baby)
            {
                currCardType = eActionCardType.ExclusiveMount;
            }
            RefreshItemList();
        }

        #region 私有方法
        /// <summary>
        /// 刷新动作列表
        /// </summary>
        private void RefreshItemList()
        {
            if (currActCardCfgList == null)
            {
                currActCardCfgList = new List<Item_t_animation_card>();
            }
            // The scroll panel is reset to its origin on every rebuild so a new list starts at the
            // top.
            panel = wrapContent.gameObject.GetComponentInParent<UIPanel>();
            ResetScView(panel);
            currActCardCfgList.Clear();

            if (currCardType == eActionCardType.ExclusiveMount)
            {
                // Exclusive cards are split only by birthday versus any other room, with the
                // current single or double type.
                currActCardCfgList = ActionCardData.GetActionCardListByExclusiveMount(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.Birthday, currSingleDoubleType);
            }
            else
            {
                eActionCardType cardType = currCardType;
                // Hot spring state overrides the tag, and the Couple tag lists LoversAnim cards.
                if (isInHotSpring)
                {
                    cardType = eActionCardType.HotSpring;
                }
                else if (currCardType == eActionCardType.Couple)
                {
                    cardType = eActionCardType.LoversAnim;
                }
                //基础动作
                List<Item_t_animation_card> actList = ActionCardData.GetActionCardListByType(cardType, currSingleDoubleType);
                if (cardType == eActionCardType.LoversAnim)
                {
                    //Loop servers cloth list
                    List<uint> serversClothIDs = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedClothByID();
                    // Example: equipped clothes A and B where A maps to 0 and B to 3 give index 3;
                    // if none map, the index stays 0.
                    loversClothsConfigIndex = 0;
                    for (int i = 0; i < serversClothIDs.Count; i++)
                    {
                        loversClothsConfigIndex = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(serversClothIDs[i]);
                        if (loversClothsConfigIndex != 0)
                        {
                            break;
                        }
                    }
                    //Find the current config
                    Item_t_lovers_intimacy curConfig = Config_t_lovers_intimacy.Singleton.GetConfig(loversClothsConfigIndex);
                    // Without a config for the index nothing is added, so the lovers list stays
                    // empty.
                    if (null != curConfig)
                    {
                        //Show the action card based on current config
                        for (int i = 0, count = actList.Count; i < count; i++)
                        {
                            // Only shown cards whose id equals the config's card id are listed.
                            if (actList[i].f_Show != 0 && curConfig.f_CardID == actList[i].f_id)
                            {
                                currActCardCfgList.Add(actList[i]);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0, count = actList.Count; i < count; i++)
                    {
                        // A card is listed if it is marked shown or the player owns at least one
                        // of its item.
                        if (actList[i].f_Show != 0 || CSingleton<ClientItem>.Singleton.GetItemAllCount(actList[i].f_item) != 0)
                            currActCardCfgList.Add(actList[i]);
                    }
                }
            }
            // Children are deactivated and cleared before rebuilding so leftovers vanish when the
            // list gets shorter.
            NGUITools.SetActiveChildren(wrapContent.gameObject, false);
            ClearItemIcon();
            // The null check covers the list returned by the ExclusiveMount branch.
            if (currActCardCfgList != null)
            {
                currActCardCfgList.Sort(SortActionCard);
                wrapContent.minIndex = 0;
                // An empty list gives maxIndex -1.
                wrapContent.maxIndex = currActCardCfgList.Count - 1;
                // The item callback is hooked only once and reused on later refreshes.
                if (wrapContent.onInitializeItem == null)
                {
                    wrapContent.onInitializeItem = UpdateContentItems;
                }
                wrapContent.UpdateAllItem(false);
            }
            UIGrid uigrid = wrapContent.GetComponent<UIGrid>();
            if (uigrid != null)
            {
                uigrid.Reposition();
            }
        }
        /// <summary>
        /// 动作标签排序
        /// </summary>
        int SortActionCard(Item_t_animation_card a, Item_t_animation_card b)
        {
            // Outside SpriteMount and ExclusiveMount, higher owned counts come first: a count 2
            // against b count 5 gives 5.CompareTo(2) = 1, so b sorts ahead. On equal counts, items
            // without mall goods data go last, then IsNotForSale is compared in ascending order.
            // SpriteMount and ExclusiveMount return 0, and since List.Sort is not stable their
            // config order may not be kept.
            if (currCardType != eActionCardType.SpriteMount && currCardType != eActionCardType.ExclusiveMount)
            {
                int count = CSingleton<ClientItem>.Singleton.GetItemAllCount(b.f_item).CompareTo(CSingleton<ClientItem>.Singleton.GetItemAllCount(a.f_item));
                if (count == 0)
                {
                    ClientGoodsData aData = CSingleton<ClientMall>.Singleton.GetGoodsByID(a.f_item);
                    ClientGoodsData bData = CSingleton<ClientMall>.Singleton.GetGoodsByID(b.f_item);
                    if (aData == null)
                    {
                        return bData == null ? 0 : 1;
                    }
                    if (bData == null)
                    {
                        return -1;
                    }
                    count = aData.IsNotForSale.CompareTo(bData.IsNotForSale);
                }
                return count;
            }
            return 0;
        }
        /// <summary>
        /// 填充动作cardItem
        /// </summary>
        void UpdateContentItems(GameObject go, int index, int realIndex)
        {
            ActionCardItemCtrl card = go.GetComponent<ActionCardItemCtrl>();
            // realIndex is checked against the list bounds, so wrap slots past the end are left as
            // they are.
            if (null != card && null != currActCardCfgList && currActCardCfgList.Count - 1 >= realIndex && realIndex >= 0)
            {
                card.InitUI(currActCardCfgList[realIndex],currRoleId, isClickSelf,this);
            }
        }
        /// <summary>
        /// 清理动作icon
        /// </summary>
        private void ClearItemIcon()
        {
            // Calls Clear on each ActionCardItemCtrl returned from under the wrap content.
            ActionCardItemCtrl[] action = wrapContent.GetComponentsInChildren<ActionCardItemCtrl>();
            if (action != null)
            {
                for (int i = 0; i < action.Length; i++)
                {
                    action[i].Clear();
                }
            }
        }
        private void ResetScView(UIPanel panel)
        {
            // Zeroing both the panel position and its clip offset is what brings the scroll view
            // back to its start.
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }
        #endregion
        #region 使用动作
        /// <summary>
        /// 判断使用动作（外部调用）
        /// </summary>
		public static void JudgeUseCard(uint roleID, Item_t_animation_card actionCardConfig)
        {
            // isHost means the target is the local player.
            bool isHost = roleID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            // Checks run in order, and the first failing one shows its tip and stops.
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            RoomPlayerData otherInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(roleID);
            if (otherInfo != null && otherInfo.isSitDown)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您邀请动作的对象正处于动作状态中，无法执行动作。"));
                return;
            }
            // Partner checks run only when the target is someone else present in the room.
            if (!isHost && otherInfo != null)
            {
                //Check both players wear matching lovers cloths
                if (actionCardConfig.f_type == (int)eActionCardType.LoversAnim)
                {
                    //Loop other player cloth list
                    uint otherConfigIndex = 0u, meConfigIndex = 0u;
                    // Each side takes the lovers index of its first equipped piece that maps to a
                    // nonzero index.
                    for (int i = 0; i < otherInfo.equipIdList.Count; i++)
                    {
                        otherConfigIndex = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(otherInfo.equipIdList[i]);
                        if (otherConfigIndex != 0)
                        {
                            break;
                        }
                    }
                    //Me servers cloth list
                    List<uint> serversClothIDs = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedClothByID();
                    for (int i = 0; i < serversClothIDs.Count; i++)
                    {
                        meConfigIndex = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(serversClothIDs[i]);
                        if (meConfigIndex != 0)
                        {
                            break;
                        }
                    }
                    //check
                    if ((otherConfigIndex == 0 || meConfigIndex == 0 || meConfigIndex != otherConfigIndex))
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("对方未激活该情侣装动作。"));
                        return;
                    }    
                }

                // The card is refused if either the target or the local player is swimming.
                RoomPlayer player = Common.AppInterface.RoomModule.GetRoom().GetRoomPlayer(otherInfo.roleId);
                if (player != null && player.IsSwimming)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("游泳中无法使用交互动作!"));
                    return;
                }
                if (Common.AppInterface.RoomModule.RoomPlayer.IsSwimming)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("游泳中无法使用交互动作!"));
                    return;
                }
            }
            // Mount cards skip every check below and go to the else branch.
            if (actionCardConfig.f_type != (int)eActionCardType.Mount)
            {
                // If no item can be created for the card, nothing further happens.
                ClientItemData itemData = ClientItemData.CreateItem(actionCardConfig.f_item);
                if (itemData != null)
                {
                    RoomPlayer player = Common.AppInterface.RoomModule.RoomPlayer;
                    // The local player must not already be playing a card, carrying or riding as a
                    // passenger, or be in avatar form.
                    if (player.player.IsPlayingAnimCard)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"), null);
                        return;
                    }
                    else if (player.player.HasPassenger || player.player.IsPassenger)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnVehicle"), null);
                        return;
                    }
                    else if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.Avatar))
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于化身状态，请先解除化身状态！"), null);
                        return;
                    }
                    if (!isHost)
                    {
                        // For another target, the target's animation, passenger, avatar and spirit
                        // mount states and the local spirit mount state are checked.
                        var room = Common.AppInterface.RoomModule.GetRoom();
                        if (room != null)
                        {
                            var targetPlayer = room.GetRoomPlayer(roleID);
                            if (targetPlayer != null && (targetPlayer.player.IsPlayingAnimCard || targetPlayer.player.IsPassenger || targetPlayer.player.HasPassenger))
                            {
                                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ActionPlayerActioning"), null);
                                return;
                            }
                            if (targetPlayer != null && targetPlayer.roomPlayer.IsUseSpriteSkill(eSpiritSkillType.Avatar))
                            {
                                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("玩家当前处于化身状态，无法执行动作。"), null);
                                return;
                            }
                            if (targetPlayer != null && targetPlayer.roomPlayer.IsUseSpriteSkill(eSpiritSkillType.SpiritMount))
                            {
                                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("玩家当前处于灵骑状态，无法执行动作。"), null);
                                return;
                            }
                            if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.SpiritMount))
                            {
                                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于灵骑状态，使用坐骑请先解除灵骑状态!"), null);
                                return;
                            }
                        }
                    }
                    // Couple cards with a room type: the host requests the card alone. On another
                    // player, if a card with a room type is already played on me, the request
                    // answers it with the target's id. With no card on me a plain request is sent,
                    // and with a card lacking a room type nothing is sent.
                    if (actionCardConfig.f_type == (int)eActionCardType.Couple && actionCardConfig.f_room_type != 0)//情侣洞房等
                    {
                        if (isHost)
                        {
                            CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id);
                            return;
                        }
                        else
                        {
                            var otherAnimCard = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetAnimCardInfo(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                            if (otherAnimCard != null)
                            {
                                var cardCfg = Config_t_animation_card.Singleton.GetConfig(otherAnimCard.CardID);
                                if (cardCfg != null && cardCfg.f_room_type != 0)//当前对我进行呼啦圈动作
                                {
                                    CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id, roleID);
                                    return;
                                }
                            }
                            else
                            {
                                CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Equip cards change clothes instead of playing an animation.
                        if (itemData.IsEquip()) //装备
                        {
                            if (CSingleton<ClientClothGroups>.Singleton.IsInCurrentClothGroup(itemData.ItemID))//当前在穿为卸下
                            {
                                if (isHost)
                                {
                                    // Passing 0 for the card's cloth position takes off the worn
                                    // piece.
                                    CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(0, (ItemCloth_3rdType)(byte)itemData.GetClothPos()));
                                    return;
                                }
                                // For another player a worn piece is sent as a card request aimed
                                // at that player.
                                CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id, roleID);
                            }
                            else    //其他情况是为装备穿戴
                            {
                                // Picks the copy in the bag to wear: the first with a negative
                                // MatureTimestamp wins at once, otherwise the largest timestamp;
                                // [100, -1, 300] picks -1, [100, 300] picks 300.
                                List<ClientItemData> sameItems = new List<ClientItemData>();
                                CSingleton<ClientItem>.Singleton.GetSameItemIDInBag(itemData.ItemID, ref sameItems);
                                if (sameItems.Count > 0)
                                {
                                    ClientItemData currentUseItem = null;
                                    for (int i = 0, count = sameItems.Count; i < count; i++)
                                    {
                                        if (sameItems[i].MatureTimestamp < 0)
                                        {
                                            currentUseItem = sameItems[i];
                                            break;
                                        }
                                        else
                                        {
                                            if (currentUseItem == null || sameItems[i].MatureTimestamp > currentUseItem.MatureTimestamp)
                                                currentUseItem = sameItems[i];
                                        }
                                    }
                                    itemData = currentUseItem;
                                }
                                // The chosen copy's SingleID is worn at its cloth position.
                                CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(CSingleton<ClientClothGroups>.Singleton.GetChangedClothGroupData(itemData.SingleID, (ItemCloth_3rdType)(byte)itemData.GetClothPos()));
                            }
                        }
                        else
                        {
                            // Non-equip cards are requested alone for yourself and with the
                            // target's id for anyone else.
                            if (isHost)
                            {
                                CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id);
                                return;
                            }
                            CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id, roleID);
                        }
                    }
                }
            }
            else //坐骑直接调用后台动作
            {
                UI_RoomCommonWnd wnd = (UI_RoomCommonWnd)UIManager.GetUIWnd(UIFlag.ui_room_common);
                // If the leading spirit is already using a skill the mount card is requested
                // directly; otherwise the room common window starts the SpiritMount skill.
                if (CSingleton<ClientSpirit>.Singleton.LeadingSpirit.isUseSkill)
                {
                    CSingleton<ClientRoom>.Singleton.ReqPlayerUseAniCard(actionCardConfig.f_id, roleID);
                    return;
                }
                wnd.JudgeUseSkill(eSpiritSkillType.SpiritMount);
            }
        }
        #endregion
    }
}
