/*
 * Client-side cache and request layer for the player's babies, their shared item bag, travel
 * photos and handbook states; other UI code reads it through the singleton. Server pushes (baby
 * updates, deletes, intimacy, bag chunks and changes, clothes, travel, album, handbook, forget
 * requests) are handled by lambdas registered in RegisterMessage, which write into the lists and
 * dictionary held here and then broadcast Messenger events. Request methods show the wait
 * indicator, send a message, and in their reply callbacks patch the cached baby found through
 * GetBabyByID before invoking the caller's callback. OnLogin runs after role creation to preload
 * handbooks, the first album page and the friend-visit hour windows, and Update polls those
 * windows to broadcast show or hide events. The static IsTheRight* checks decide which bag
 * category an item falls into, and the OnlyGet* methods apply them together with a sex filter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using static Common.AppInterface;

namespace ClientData
{
    /// <summary>
    /// 周边小屋数据类
    /// </summary>
    public class ClientBaby : UnityGMClient.Network.Utility.CSingleton<ClientBaby>, IClentDataProcesser
    {
        /// <summary>
        /// Every baby the server reported; GetBabiesRes rebuilds it whole, while SetBaby, the
        /// delete handler and the request callbacks patch single entries matched on m_nID.
        /// </summary>
        private List<BabyInfo> m_babies = new List<BabyInfo>();
        public List<BabyInfo> Babies { get { return m_babies; } }

        /// <summary>
        /// Server timestamp of the last finished baby mini game; GameFinished is true while it
        /// falls on the current day, and both GetBabiesRes and OnGameFinished overwrite it.
        /// </summary>
        private uint m_lastGameTime = 0;
        public bool GameFinished
        {
            get { return GameHelper.IsToday(Common.CommonFunc.ConvertIntDateTime(m_lastGameTime)); }
        }

        /// <summary>
        /// Set only by a successful OnGameFinished reply, so it stays 0 until a game has been
        /// reported back in this session.
        /// </summary>
        private byte m_gameID = 0;
        public byte GameID
        {
            get { return m_gameID; }
        }

        /// <summary>
        /// Bag entries shared by the couple; each has its own m_nID and m_nOwnerID, and several
        /// entries may carry the same item type.
        /// </summary>
        private List<DBBabyItem> m_items = new List<DBBabyItem>();
        public List<DBBabyItem> BabyItems { get { return m_items; } }

        public bool BabyHouseOpened
        {
            get { return Modules.UI.UIManager.IsUIShowing(Modules.UI.UIFlag.ui_baby_house); }
        }

        /// <summary>
        /// Registers handlers that stay attached for the life of the singleton; RemoveMessage
        /// detaches only the login listener, not these server handlers.
        /// </summary>
        void IClentDataProcesser.RegisterMessage()
        {
            Messenger.AddListener("OnCreateRoleSuc", OnLogin);
            //获取宝宝信息
            ClientHandle.RegMsg_GetBabiesInfo((GameMsg_S2C_GetBabyRes r) => 
            {
                // Pushed baby lists take the same path as a requested one, but with no caller
                // callback to run.
                GetBabiesRes(r, null);
            });
            //宝宝亲密度更新通知
            ClientHandle.RegMsg_BabyIntimacyRes((GameMsg_S2C_BabyIntimacyRes r) =>
            {
                // Intimacy is stored per viewer: each reported value is written under the local
                // role's ID in that baby's map, and babies not found locally are skipped.
                if (m_babies != null)
                {
                    uint selfId = ClientData.ClientPlayer.Singleton.RoleInfo.RoleID;
                    foreach (KeyValuePair<uint, uint> kv in r.m_mapIntimacy)
                    {
                        BabyInfo baby = GetBabyByID(kv.Key);
                        if (baby != null)
                        {
                            baby.m_mapIntimacy[selfId] = kv.Value;
                        }
                    }
                }
            });
            //宝宝更新通知（宝宝信息更新，宝宝成长阶段变更等）
            ClientHandle.RegMsg_UpdateBabyRes((GameMsg_S2C_UpdateBabyRes r) =>
            {
                if (r.m_baby != null)
                {
                    // The entry being replaced is looked up first: its local travel flag carries
                    // over, and its stage is compared with the new one.
                    BabyInfo oldBaby = GetBabyByID(r.m_baby.m_nID);
                    // SetBaby replaces the cached entry with r.m_baby itself, so setting the
                    // travel flag on r.m_baby after the call still reaches the stored entry.
                    SetBaby(r.m_baby);
                    if (oldBaby != null)
                    {
                        r.m_baby.isTravel = oldBaby.isTravel;
                    }

                    // A stage change of the baby this player carries is sent to the room so the
                    // carried model can be swapped, keyed by the new modelId.
                    if (r.m_baby.CarriedBySelf && oldBaby.EnumStage != r.m_baby.EnumStage)
                    {
                        Messenger<uint>.Broadcast(ClientData.ClientRoom.str_UpdateRoomMyBabyInfo, r.m_baby.modelId);
                    }

                    Messenger.Broadcast(MessengerEventDef.Baby_OnBabyInfoChangedRes);
                }
            });
            //抚养放弃通知
            ClientHandle.RegMsg_BabyDeleteRes((GameMsg_S2C_BabyDeleteRes r) => 
            {
                // Deleting an ID that is not cached does nothing and broadcasts nothing.
                int index = m_babies.FindIndex(bi => { return bi.m_nID == r.m_nBabyID; });
                if (index > -1)
                {
                    m_babies.RemoveAt(index);
                    Messenger<uint>.Broadcast(MessengerEventDef.Baby_UpdateWhenDeleteBaby, r.m_nBabyID);
                }
            });
            //获取背包信息返回
            ClientHandle.RegMsg_GetBabyBagRes((GameMsg_S2C_GetBabyBagRes r) => 
            {
                // Bag contents arrive in several replies: each successful chunk is appended to
                // m_items, which GetBabyBagInfo clears before the request, and only the chunk
                // flagged m_bEnd triggers the broadcast.
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode != (uint)GameDefine_Globe.RET_VALUE.RET_SUCCEED)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                }
                else
                {
                    m_items.AddRange(r.m_listItem);
                    if (r.m_bEnd)
                    {
                        Messenger.Broadcast(MessengerEventDef.Baby_GetBabyBagRes);
                    }
                }
            });
            //背包变化
            ClientHandle.RegMsg_UpdateBabyBag((GameMsg_S2C_UpdateBabyBag r) => 
            {
                // Deletions are applied before updates, so an ID present in both sets ends up
                // re-added from the update set.
                for (int i = 0; i < r.m_setDelete.Count; i++)
                {
                    long itemId = r.m_setDelete[i];
                    int index = m_items.FindIndex(babyItem => { return babyItem.m_nID == itemId; });
                    if (index > -1)
                    {
                        m_items.RemoveAt(index);
                    }
                }
                // Updates work as an upsert: an entry with the same m_nID is replaced in place,
                // keeping list order, and unknown IDs are appended.
                for (int i = 0; i < r.m_setUpdate.Count; i++)
                {
                    DBBabyItem itemData = r.m_setUpdate[i];
                    int index = m_items.FindIndex(babyItem => { return babyItem.m_nID == itemData.m_nID; });
                    if (index > -1)
                    {
                        m_items[index] = itemData;
                    }
                    else
                    {
                        m_items.Add(itemData);
                    }
                }

                Messenger.Broadcast(MessengerEventDef.Baby_OnBagChangedRes);
            });
            //宝宝穿戴换装
            ClientHandle.RegMsg_UpdateBabyClothRes((GameMsg_S2C_UpdateBabyClothRes r) => 
            {
                // The cached clothes lists change only on success, but the event is broadcast
                // either way with the result code so the UI can report failures.
                if (r.m_nMsgCode == (uint)UnityGMClient.GameDefine_Globe.RET_VALUE.RET_SUCCEED)
                {
                    BabyInfo baby = GetBabyByID(r.m_nBabyID);
                    baby.m_listClothes = r.m_listClothes;
                    baby.m_listClothTypes = r.m_listClothTypes;
                }

                Messenger<uint>.Broadcast(MessengerEventDef.Baby_OnClothesChangedRes, r.m_nMsgCode);
            });
            //宝贝开始旅行
            ClientHandle.RegMsg_BabyTravelRes((GameMsg_S2C_BabyTravelRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                // Code 0 means success; the baby is marked travelling and its m_nValue takes the
                // remaining energy from the reply.
                if (r.code == 0)
                {
                    BabyInfo baby = GetBabyByID(r.babyId);
                    if (baby != null)
                    {
                        baby.isTravel = true;
                        baby.m_nValue = r.energy;
                    }
                    // m_travelBabyIdByMine is set by StartTravel, so a reply for another baby ID
                    // means the partner sent it, and a different tip is shown.
                    if (m_travelBabyIdByMine == r.babyId)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("您的宝宝开始旅行啦~"));
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("您的爱人，已经让该宝宝去旅行了"));
                    }
                    // Two events are broadcast in turn for one successful start; listeners may
                    // subscribe to either.
                    Messenger.Broadcast(MessengerEventDef.Baby_OnTravelSucRes);
                    Messenger.Broadcast(MessengerEventDef.Baby_OnTravelRes);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(r.code.ToString()));
                }
            });
            //相册
            ClientHandle.RegMsg_UpdateAlbum((UnityGMClient.GameMsg_S2C_UpdateBabyTravelPhoto r) => 
            {
                // Only raises the new-photo flag; the photos themselves are fetched separately
                // through GetAlbum.
                isHasNewPhoto = true;
            });
            //图鉴更新
            ClientHandle.RegMsg_UpdateBabyHandbook((UnityGMClient.GameMsg_S2C_UpdateBabyHandbook r)=>
            {
                // States are overwritten per handbook ID; any entry arriving as Finished raises
                // the new-handbook flag, which this handler never clears.
                foreach (KeyValuePair<uint,byte> kv in r.newHandBookDic)
                {
                    m_handbookDic[kv.Key] = (EHandlbookState)kv.Value;
                    if (m_handbookDic[kv.Key] == EHandlbookState.EHandbookState_Finished)
                    {
                        isHasNewHandbook = true;
                    }
                }
            });
            ClientHandle.RegMsg_NotifyBabyForget((UnityGMClient.GameMsg_S2C_NotifyBabyForget r) => 
            {
                // The partner's forget request is dropped without a dialog while dance logic
                // exists or the novice guide is running.
                if (Common.AppInterface.DanceModule.DanceLogic != null) return;
                if (NoviceGuide.IsRunning) return;
                // Confirm and cancel both answer the server through babyForgetConfirm, with true
                // for forgetting and false for refusing.
                UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("您的伴侣{0}发起宝宝遗忘申请，如果选择确定，宝宝会立即遗忘，并且不能恢复。确认遗忘嘛？"), r.m_strName), () => 
                {
                    ClientData.ClientBaby.Singleton.babyForgetConfirm(r.m_nBabyID, true);
                }, () => 
                {
                    ClientData.ClientBaby.Singleton.babyForgetConfirm(r.m_nBabyID, false);
                });
            });
        }

        /// <summary>
        /// Runs on the "OnCreateRoleSuc" event; returns early unless both the baby and the
        /// baby-travel switches are open, so the preload and the visit windows are then left as
        /// they were.
        /// </summary>
        private void OnLogin()
        {
            if (!ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Baby))
            {
                return;
            }
            
            if (!ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyTravel))
            {
                return;
            }

            // The flag is reset before the request; the reply sets it again if any handbook is in
            // the Finished state.
            isHasNewHandbook = false;
            GetHandbooks((GameMsg_S2C_GetBabyHandbookRes res) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                foreach (var item in res.handBookDic)
                {
                    m_handbookDic[item.Key] = (EHandlbookState)item.Value;
                    if (!isHasNewHandbook && m_handbookDic[item.Key] == EHandlbookState.EHandbookState_Finished)
                    {
                        isHasNewHandbook = true;
                    }
                }
            });
            isHasNewPhoto = false;
            // Fetches page 0 with 6 photos; a first photo whose ID differs from the one kept in
            // PlayerPrefs under "babyAblum_0" counts as new, and with no key stored the comparison
            // is against 0.
            GetAlbum(0, 6, (GameMsg_S2C_BabyTravelPhotoRes res) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                //检查图片是否保存过
                if (res.photoList.Count > 0 && PlayerPrefs.GetInt("babyAblum_0", 0) != res.photoList[0].photoId)
                {
                    isHasNewPhoto = true;
                }
            });
            // Visit hours come from the first constant config row as a '|'-separated list parsed
            // with uint.Parse; for example "10|20" with a duration of 2 gives the windows 10–11
            // and 20–21.
            m_haveFriendTime.Clear();
            string[] times = Config_t_baby_constant.Singleton.Array[0].f_Time_Visit.Split('|');
            for (int i = 0; i < times.Length; i++)
            {
                m_haveFriendTime.Add(uint.Parse(times[i]));
            }
            duration = Config_t_baby_constant.Singleton.Array[0].f_Duration_Visit;
        }

        /// <summary>
        /// Only the login listener is removed; the server handlers from RegisterMessage stay
        /// registered.
        /// </summary>
        void IClentDataProcesser.RemoveMessage()
        {
            Messenger.RemoveListener("OnCreateRoleSuc", OnLogin);
        }

        void IClentDataProcesser.ClearData()
        {
        }

        /// <summary>
        /// 输出时机
        /// </summary>
        private uint frame = 200;

        /// <summary>
        /// 房间有朋友的时间
        /// </summary>
        private List<uint> m_haveFriendTime = new List<uint>();

        /// <summary>
        /// Tracks whether the friend is currently shown, so Update broadcasts show or hide only
        /// when the state flips.
        /// </summary>
        public bool isHaveFriend = false;

        /// <summary>
        /// Length in hours of each visit window, read in OnLogin from the same config row as the
        /// start hours.
        /// </summary>
        private uint duration = 0;

        void IClentDataProcesser.Update()
        {
            // The frame counter starts at 200 so the first call with a child already passes the
            // throttle; after a check it resets to 0 and the next check runs when it reaches 6,
            // that is every sixth call.
            frame++;
            if (m_isHaveChild && frame > 5 && ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyTravel))
            {
                frame = 0;
                m_isInTime = false;
                // The server clock's hour is tested against every window [start, start +
                // duration); with start 20 and duration 2, hours 20 and 21 match and 22 does not.
                m_nowHour = ClientPlayer.Singleton.CurDtServerTime.Hour;
                for (int i = 0; i < m_haveFriendTime.Count; i++)
                {
                    if (m_nowHour >= m_haveFriendTime[i] && m_nowHour < (m_haveFriendTime[i] + duration))
                    {
                        m_isInTime = true;
                    }
                }
                if (m_isInTime)
                {
                    if (!isHaveFriend)
                    {
                        Messenger.Broadcast(MessengerEventDef.Baby_ShowFriend);
                    }
                    isHaveFriend = true;
                }
                else
                {
                    if (isHaveFriend)
                    {
                        Messenger.Broadcast(MessengerEventDef.Baby_HideFriend);
                    }
                    isHaveFriend = false;
                }
            }
        }

        /// <summary>
        /// Returns null half the time, since Unity's integer Random.Range(0, 2) yields 0 or 1.
        /// </summary>
        public string GetRandomWord(uint OwnerID, BabyInfo.Stage stage)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                return null;
            }
            uint wordId = 0;
            // For stages other than Child the word ID stays 0 and the config entry for 0 is
            // returned.
            if (stage == BabyInfo.Stage.Child)
            {
                // The own child speaks only words from the carried baby's languageList; another
                // owner's child gets a random config ID from 1 up to count - 1, as the integer
                // Random.Range excludes its maximum.
                if (OwnerID == ClientData.ClientPlayer.Singleton.RoleInfo.RoleID)
                {
                    BabyInfo baby = GetCarriedBaby();
                    int index = UnityEngine.Random.Range(0, baby.languageList.Count);
                    wordId = baby.languageList[index];
                }
                else
                {
                    wordId = (uint)UnityEngine.Random.Range(1, Config_t_baby_language.Singleton.count);
                }
            }
            return Config_t_baby_language.Singleton.GetConfig(wordId).f_Desc;
        }

        /// <summary>
        /// Accepts only valid, equippable items; All relies on the item's bag classification, while
        /// each other filter tests the third-level cloth type, where AllBody also takes UpBody and
        /// All, and Shoes also takes Socks.
        /// </summary>
        public static bool IsTheRightCloth(ClientItemData item, ItemBagFilter_Clothing type)
        {
            if (item == null) return false;
            if (!item.IsValid()) return false;
            if (!item.IsEquip()) return false;

            if (type == ItemBagFilter_Clothing.All && item.IsClothByBag())
            {
                return true;
            }
            if (type == ItemBagFilter_Clothing.Hair && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
            {
                return true;
            }
            if (type == ItemBagFilter_Clothing.Coat && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
            {
                return true;
            }
            if (type == ItemBagFilter_Clothing.Pants && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
            {
                return true;
            }
            if (type == ItemBagFilter_Clothing.AllBody)
            {
                if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.All))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Clothing.Shoes)
            {
                if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Socks))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern as IsTheRightCloth for accessories; Tail is listed under both Body and
        /// Back, so a tail item matches both filters.
        /// </summary>
        public static bool IsTheRightJewelry(ClientItemData item, ItemBagFilter_Jewelry type)
        {
            if (item == null) return false;
            if (!item.IsValid()) return false;
            if (!item.IsEquip()) return false;

            if (type == ItemBagFilter_Jewelry.All && item.IsJewelryByBag())
            {
                return true;
            }
            if (type == ItemBagFilter_Jewelry.Top)
            {
                if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Top)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftShoulder)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightShoulder)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Necklace)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Finish)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Face))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Jewelry.Body)
            {
                if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftBangle)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightBangle)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftHand)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightHand)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Leglet)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Skin)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_LeftHand)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_RightHand))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Jewelry.Back)
            {
                if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                    || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Wing))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Jewelry.Vehicle && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Vehicle))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requires an expendable item instead of an equippable one; the All filter accepts any
        /// valid expendable without checking its second-level type.
        /// </summary>
        public static bool IsTheRightSubItem(ClientItemData item, ItemBagFilter_Props type)
        {
            if (item == null) return false;
            if (!item.IsValid()) return false;
            if (!item.IsExpandable()) return false;

            if (type == ItemBagFilter_Props.All)
            {
                return true;
            }
            if (type == ItemBagFilter_Props.GiftBag && item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet))
            {
                return true;
            }
            if (type == ItemBagFilter_Props.Materials && item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Material))
            {
                return true;
            }
            if (type == ItemBagFilter_Props.Sprite)
            {
                if (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritExp)
                    || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritFood)
                    || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritChip))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Props.Social)
            {
                if (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Social)
                    || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Present))
                {
                    return true;
                }
            }
            if (type == ItemBagFilter_Props.Other)
            {
                if (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon)
                    || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyOther)
                    || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Other))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ring and Badge test the third-level type; All uses the item's special-bag
        /// classification.
        /// </summary>
        public static bool IsTheRightSpecial(ClientItemData item, ItemBagFilter_Special type)
        {
            if (item == null) return false;
            if (!item.IsValid()) return false;
            if (!item.IsEquip()) return false;

            if (type == ItemBagFilter_Special.All && item.IsSpecialByBag())
            {
                return true;
            }
            if (type == ItemBagFilter_Special.Ring && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Ring))
            {
                return true;
            }
            if (type == ItemBagFilter_Special.Badge && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Badge))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each check stops at the first failure with a tip: the system switch, then the
        /// function-open key, then having a partner, then being in a room.
        /// </summary>
        public void OpenBabyHouse(bool babyGame = false, Modules.UI.UIFlag hideID = Modules.UI.UIFlag.none)
        {
            
            if (!ClientData.ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Baby))
            {
                UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
                return;
            }

            if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Baby))
            {
                FuncOpenManager.Singleton.PopLockTips(eFuncOpenKey.Baby);
                return;
            }

            if (ClientCouple.Singleton.Single)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("拥有情侣才能使用宝宝功能!"));
                return;
            }
            
            // In a room, confirming queues the baby house to open later through the world window
            // and asks the room module to quit; nothing opens at once.
            if (ClientRoom.Singleton.CurrRoomInfo.isInRoom)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("is_QuitCurrStage"), () => 
                {
                    Modules.UI.UI_WorldWnd.SetNeedOpenUI(Modules.UI.UIFlag.ui_baby_house);
                    Messenger.Broadcast(ClientData.ClientRoom.QuitRoomFun);
                }); 
                
                return;
            }
            
            // The game window is opened through a coroutine so it follows the house window created
            // just before.
            Modules.UI.UI_BabyHouseWnd.Create(hideID);
            if (babyGame)
            {
                Modules.UI.UICoroutine.uiCoroutine.StartCoroutine(GotoBabygame());
            }
        }

        /// <summary>
        /// Waits a single frame if the house UI is not yet showing, then creates the game window
        /// without checking again.
        /// </summary>
        private IEnumerator GotoBabygame()
        {
            if (!BabyHouseOpened)
            {
                yield return null;
            }
            Modules.UI.UI_BabyGameWnd.Create();
        }
        
        #region network

        /// <summary>
        /// The wait indicator is hidden in the reply before GetBabiesRes rebuilds the cache and
        /// runs onRet.
        /// </summary>
        public void GetBabies(System.Action onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_GetBaby((GameMsg_S2C_GetBabyRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                GetBabiesRes(r, onRet);
            });
        }

        private uint m_shareTime = 0;
        /// <summary>
        /// True while the last recorded share time is not on the current day; SharePhoto and
        /// GetBabiesRes update that time.
        /// </summary>
        public bool isFirstShareToday
        {
            get
            {
                return !GameHelper.IsToday(Common.CommonFunc.ConvertIntDateTime(m_shareTime));
            }
        }

        /// <summary>
        /// Replaces the whole cache with the reply and recomputes m_isHaveChild from scratch;
        /// haveAnyBaby is true when at least one baby is in the Baby or Child stage, and that is
        /// broadcast for carrying in rooms.
        /// </summary>
        private void GetBabiesRes(GameMsg_S2C_GetBabyRes r, System.Action onRet)
        {
            m_babies.Clear();
            m_babies.AddRange(r.m_listBaby.Values);
            m_shareTime = r.m_nShareTime;
            m_lastGameTime = r.m_nGameTime;
            m_isHaveChild = false;
            bool haveAnyBaby = false;
            foreach (var baby in m_babies)
            {
                if (baby.EnumStage == BabyInfo.Stage.Child)
                {
                    m_isHaveChild = true;
                    haveAnyBaby = true;
                }
                if (baby.EnumStage == BabyInfo.Stage.Baby)
                {
                    haveAnyBaby = true;
                }
            }
            Messenger<bool>.Broadcast(MessengerEventDef.Baby_IsCanCarryInRoom, haveAnyBaby);
            if (onRet != null)
            {
                onRet();
            }
        }

        /// <summary>
        /// Null input is ignored; derived data (language, locked actions, unlocked clothes) is
        /// refreshed before storing, and m_isHaveChild is only ever raised here, never cleared.
        /// </summary>
        public void SetBaby(BabyInfo baby)
        {
            if (baby == null) return;
            baby.RefreshLanguage();
            baby.RefreshLockedAction();
            baby.RefreshUnlockCloth();
            if (baby.EnumStage == BabyInfo.Stage.Child)
            {
                m_isHaveChild = true;
            }
            int index = m_babies.FindIndex(bi => { return bi.m_nID == baby.m_nID; });
            if (index > -1)
            {
                // Comparing with the cached copy detects the partner's actions: not studying
                // before and studying now broadcasts a study start, a changed remaining time
                // during study broadcasts a speed-up.
                if (!m_babies[index].isStudy && baby.isStudy)
                {
                    Messenger<BabyInfo>.Broadcast(MessengerEventDef.Baby_CoupleStartStudy, baby);
                }
                if (m_babies[index].isStudy && m_babies[index].StudyRemainTime != baby.StudyRemainTime)
                {
                    Messenger<BabyInfo>.Broadcast(MessengerEventDef.Baby_CoupleSpeedStudy, baby);
                }

                m_babies[index] = baby;
            }
            else
            {
                m_babies.Add(baby);
            }
        }

        /// <summary>
        /// Linear search on m_nID; a missing ID logs an error and returns null.
        /// </summary>
        public BabyInfo GetBabyByID(uint babyID)
        {
            int index = m_babies.FindIndex(bi => { return bi.m_nID == babyID; });
            if (index > -1)
            {
                return m_babies[index];
            }

            Debug.LogError("Cann't find baby, id: " + babyID);
            return null;
        }

        public bool isHaveTwoSexBaby()
        {
           // True only for exactly two babies of different sex; any other count returns false.
           if(m_babies.Count ==2 && m_babies[0].EnumSex != m_babies[1].EnumSex)
                return true;
           else
                return false;
        }

        /// <summary>
        /// Sex_Type.Both returns true even when no babies are cached.
        /// </summary>
        public bool isHaveThisSexBaby(Sex_Type sex)
        {
            if (sex == Sex_Type.Both)
            {
                return true;
            }
            for (int i = 0; i < Babies.Count; i++)
            {
                if (Babies[i].EnumSex == sex)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 玩家创建宝宝
        /// </summary>
        public void BreadBaby(System.Action<uint, BabyInfo> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyBreed((GameMsg_S2C_BabyBreedRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    SetBaby(r.m_baby);
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode, r.m_baby);
                }
            });
        }

        /// <summary>
        /// 立即度过孕育阶段
        /// </summary>
        public void BreadSpeed(uint babyId, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyBreedSpeed(babyId, (GameMsg_S2C_BabyBreedSpeedRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    GetBabyByID(r.m_nBabyID).m_nTime = r.m_nTime;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// 影响宝宝性别
        /// </summary>
        public void BabySex(uint babyId, uint itemId, byte num, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyBreedSex(babyId, itemId, num, (GameMsg_S2C_BabyBreedSexRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    GetBabyByID(r.m_nBabyID).m_nSex = r.m_nMaleRate;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// 立即出世
        /// </summary>
        public void Born(uint babyId, System.Action<uint, BabyInfo> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyBorn(babyId, (GameMsg_S2C_BabyBornRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    SetBaby(r.m_baby);
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode, r.m_baby);
                }
            });
        }

        /// <summary>
        /// Sends a forget request or its withdrawal, and on success stores only the new
        /// m_nForgetTime.
        /// </summary>
        public void Forget(uint babyID, bool forget, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyForget(babyID, forget, (GameMsg_S2C_BabyForgetRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    GetBabyByID(r.m_nBabyID).m_nForgetTime = r.m_nForgetTime;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// The cached name is replaced with the name echoed by the server, not with newName.
        /// </summary>
        public void ChangeName(uint babyID, string newName, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyChangeName(babyID, newName, (GameMsg_S2C_BabyChangeNameRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    GetBabyByID(r.m_nBabyID).m_strName = r.m_strName;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// 抱着
        /// </summary>
        /// <param name="babyID"></param>
        /// <param name="carry"></param>
        public void Carry(uint babyID, bool carry)
        {
            // On success the target baby's carrier becomes the local role, or 0 when putting it
            // down; a pick-up also clears the local role from every other baby, so after it at
            // most one baby is carried by this player.
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyCarry(babyID, carry, (GameMsg_S2C_BabyCarryRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    uint selfId = ClientData.ClientPlayer.Singleton.RoleInfo.RoleID;
                    for (int i = 0; i < m_babies.Count; i++)
                    {
                        BabyInfo baby = m_babies[i];
                        if (baby.m_nID == r.m_nBabyID)
                        {
                            baby.m_nCarrierID = r.m_bCarry ? selfId : 0;
                        }
                        else
                        {
                            if (r.m_bCarry && baby.m_nCarrierID == selfId)
                            {
                                baby.m_nCarrierID = 0;
                            }
                        }
                    }
                    Messenger.Broadcast(MessengerEventDef.Baby_OnCarryRes);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(r.m_nMsgCode.ToString()));
                }
            });
        }

        /// <summary>
        /// 喂养宝宝
        /// </summary>
        /// <param name="babyID"></param>
        /// <param name="itemID"></param>
        /// <param name="count"></param>
        /// <param name="onRet">callback(retcode, grow)</param>
        public void Feed(uint babyID, uint itemID, int count, System.Action<uint, bool> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            BabyInfo baby = GetBabyByID(babyID);
            if (baby == null)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("该宝宝不存在"));
                return;
            }
            byte oldStage = baby.m_nStage;
            ClientHandle.SendMsg_BabyFeed(babyID, itemID, (byte)count, (GameMsg_S2C_BabyFeedRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                bool grow = false;
                if (r.m_nMsgCode == (uint)UnityGMClient.GameDefine_Globe.RET_VALUE.RET_SUCCEED)
                {
                    BabyInfo babyInfo = GetBabyByID(r.m_nBabyID);
                    // On success the cached baby takes the server's total value and stage.
                    babyInfo.m_nValue = r.m_nTotalValue;
                    babyInfo.m_nStage = r.m_nStage;
                    //宝贝成长到下个阶段
                    if (oldStage == (byte)BabyInfo.Stage.Baby && r.m_nStage == (byte)BabyInfo.Stage.Child)
                    {
                        grow = true;
                    }
                    if (grow)
                    {
                        Messenger<uint>.Broadcast(MessengerEventDef.Baby_OnGrowToChild, r.m_nBabyID);
                    }
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode, grow);
                }
            });
        }

        /// <summary>
        /// 宝宝玩小游戏
        /// </summary>
        public void OnGameFinished(int gameID, System.Action<uint, List<RewardItemElem>> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyGame((byte)gameID, (GameMsg_S2C_BabyGameRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    m_lastGameTime = r.m_nGameTime;
                    m_gameID = r.m_nGameID;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode, r.m_listReward);
                }
            });
        }

        /// <param name="babyID"></param>
        /// <param name="isForget">否的话，isForget传false</param>
        public void babyForgetConfirm(uint babyID, bool isForget)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyForgetConfirm(babyID, isForget, (GameMsg_S2C_BabyForgetConfirmRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    GetBabyByID(r.m_nBabyID).m_nForgetTime = 0;

                    //宝贝遗忘状态下抱着离婚，走此回调
                    Messenger<uint>.Broadcast(MessengerEventDef.Baby_UpdateWhenDeleteBaby, r.m_nBabyID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(r.m_nMsgCode.ToString()));
                }
            });
        }

        /// <summary>
        /// Returns the first baby whose carrier is the local role, or null when none is carried.
        /// </summary>
        public BabyInfo GetCarriedBaby()
        {
            uint selfId = ClientData.ClientPlayer.Singleton.RoleInfo.RoleID;
            for (int i = 0; i < m_babies.Count; i++)
            {
                BabyInfo baby = m_babies[i];
                if (baby.m_nCarrierID == selfId)
                {
                    return baby;
                }
            }
            return null;
        }

        #region baby bag

        /// <summary>
        /// Clears the bag before requesting, because the reply handler appends chunks instead of
        /// replacing the list.
        /// </summary>
        public void GetBabyBagInfo()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            m_items.Clear();
            ClientHandle.SendMsg_GetBabyBag();
        }

        /// <summary>
        /// 道具合成
        /// </summary>
        public void BabySynthesize(uint formulaId, uint count, System.Action<bool> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabySynthesize(formulaId, (ushort)count, (GameMsg_S2C_BabySynthesizeRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.code == 0)
                {
                    if (onRet != null)
                    {
                        onRet(true);
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.code.ToString());
                }
            });
        }

        /// <summary>
        /// 道具分解
        /// </summary>
        public void BabyDecompose(Dictionary<long, byte> dict, string curCode, System.Action<bool> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyDecompose(dict, curCode, (GameMsg_S2C_BabyDecomposeRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.code == 0)
                {
                    if (onRet != null)
                    {
                        onRet(true);
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(r.code.ToString()));
                }
            });
        }

        /// <summary>
        /// 获取可分解道具
        /// </summary>
        public List<ClientItemData> GetCanResolveItemList()
        {
            // 30个上限
            int total = 0;

            List<ClientItemData> ret = new List<ClientItemData>();

            List<uint> tagItemId = new List<uint>();

            foreach (DBBabyItem item in this.BabyItems)
            {
                // The count adds up m_nCount across every entry of this item type, whoever owns
                // it.
                uint count = GetItemAllCount(item.ItemData.ItemID);
                if (false == item.ItemData.CanResolve)                  // 不能分解
                    continue;
                if (item.ItemData.IsEquiped)                            // 已穿戴
                    continue;
                if (count <= 1)                                         // 不足分解条件
                    continue;
                if (item.m_nOwnerID != ClientData.ClientPlayer.Singleton.RoleInfo.RoleID) // 不是自己拥有的不显示
                    continue;

                // For example three own entries of one ItemID, none with a timestamp: the first
                // only records the ID, the second and third are added and selected.
                if (item.ItemData.MatureTimestamp == 0 && false == tagItemId.Contains(item.ItemData.ItemID))
                {
                    tagItemId.Add(item.ItemData.ItemID);
                }
                else
                {
                    // 过期道具，都默认被选择
                    if (item.ItemData.MatureTimestamp > 0)
                    {
                        // Selection is written onto the shared ItemData object, so it stays set
                        // after the list is returned.
                        item.ItemData.IsSelect = true;
                        ret.Add(item.ItemData);
                        total++;
                    }
                    // 有异常的情况，出现不分类且无MatureTimestamp的情况
                    else if (item.ItemData.MatureTimestamp == 0 && tagItemId.Contains(item.ItemData.ItemID))
                    {
                        item.ItemData.IsSelect = true;
                        ret.Add(item.ItemData);
                        total++;
                    }

                    // 30个上限
                    if (total >= 30) 
                        break;
                }
            }

            return ret;
        }

        #endregion

        #region baby study

        /// <summary>
        /// 宝宝学习
        /// </summary>
        public void BabyGoStudy(uint babyId, byte studyType, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyGoStudy(babyId, studyType, (GameMsg_S2C_BabyStudyRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    BabyInfo info = GetBabyByID(babyId);
                    info.m_nValue = (ushort)r.m_nValue;
                    info.m_mapAbility[studyType].m_nFinishTime = r.m_nFinishTime;
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// 加速学习
        /// </summary>
        public void BabyStudySpeed(uint babyID, uint itemId, byte speedType, System.Action<uint> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyStudySpeed(babyID, itemId, speedType, (GameMsg_S2C_BabyStudySpeedRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    BabyInfo baby = GetBabyByID(babyID);
                    BabyAbility ability = baby.m_mapAbility[speedType];
                    ability.m_nFinishTime = r.m_ability.m_nFinishTime;
                    ability.m_nExp = r.m_ability.m_nExp;
                    ability.m_nLevel = r.m_ability.m_nLevel;

                    baby.RefreshLanguage();
                    baby.RefreshLockedAction();
                    baby.RefreshUnlockCloth();
                }
                if (onRet != null)
                {
                    onRet(r.m_nMsgCode);
                }
            });
        }

        /// <summary>
        /// 小宝贝排行榜
        /// </summary>
        public void GetBabyRank(EBabyAbilityType type, byte page, byte count, System.Action<GameMsg_S2C_GetBabyRankRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_GetBabyRank(type, page, count, (GameMsg_S2C_GetBabyRankRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (onRet != null)
                {
                    onRet(r);
                }
            });
        }

        #endregion

        #region baby travel

        /// <summary>
        /// Baby ID of the last StartTravel call; the travel reply compares against it to tell own
        /// starts from the partner's.
        /// </summary>
        private uint m_travelBabyIdByMine = 0;

        /// <summary>
        /// Raised by the album push or by OnLogin when the newest photo differs from the stored
        /// one; cleared only at the start of OnLogin.
        /// </summary>
        public bool isHasNewPhoto = false;

        /// <summary>
        /// Raised when any handbook is Finished; GetHandbookReward recomputes it, the handbook push
        /// only raises it.
        /// </summary>
        public bool isHasNewHandbook = false;

        /// <summary>
        /// No callback is passed; the result arrives through the travel handler registered in
        /// RegisterMessage, which also hides the wait indicator.
        /// </summary>
        public void StartTravel(uint babyId, List<uint> itemList)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            m_travelBabyIdByMine = babyId;
            ClientHandle.SendMsg_StartTravel(babyId, itemList);
        }

        /// <summary>
        /// page is cast to a byte; onRet receives the raw reply and must hide the wait indicator
        /// itself, as OnLogin's callback does.
        /// </summary>
        public void GetAlbum(uint page, byte count, System.Action<GameMsg_S2C_BabyTravelPhotoRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_GetAlbum((byte)page, count, onRet);
        }

        /// <summary>
        /// The raw reply goes to onRet, which is responsible for hiding the wait indicator.
        /// </summary>
        public void DeletePhoto(uint photoId, System.Action<GameMsg_S2C_DeleteBabyTravelPhotoRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_DeletePhoto(photoId, onRet);
        }

        /// <summary>
        /// A successful share stores the server's share time, so isFirstShareToday turns false for
        /// the rest of that day; a failure code is shown unlocalized.
        /// </summary>
        public void SharePhoto(System.Action<List<RewardItemElem>> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_SharePhoto((GameMsg_S2C_ShareBabyTravelPhotoRes res) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (res.code == 0)
                {
                    m_shareTime = res.shareTime;
                    if (onRet != null)
                    {
                        onRet(res.rewardList);
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(res.code.ToString());
                }
            });
        }

        /// <summary>
        /// onRet receives the reply directly; m_handbookDic is not updated here, only by the
        /// caller's callback, as in OnLogin.
        /// </summary>
        public void GetHandbooks(System.Action<GameMsg_S2C_GetBabyHandbookRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_GetBabyHandbook(onRet);
        }

        public void GetHandbookReward(uint handbookId, System.Action<GameMsg_S2C_BabyHandbookRewardRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_GetBabyHandbookReward(handbookId, (GameMsg_S2C_BabyHandbookRewardRes res) =>
            {
                // Only a reply without an error code sets the state to Rewarded; the
                // new-handbook flag is then recomputed over all entries.
                if (res.code == 0)
                {
                    m_handbookDic[handbookId] = EHandlbookState.EHandbookState_Rewarded;
                    isHasNewHandbook = false;
                    foreach (KeyValuePair<uint,EHandlbookState> kv in m_handbookDic)
                    {
                        // Because of the break, the loop ends at the first Finished entry it
                        // finds.
                        if (!isHasNewHandbook && m_handbookDic[kv.Key] == EHandlbookState.EHandbookState_Finished)
                        {
                            isHasNewHandbook = true;
                            break;
                        }
                    }
                }
                if (onRet != null)
                {
                    onRet(res);
                }
            });
        }

        /// <summary>
        /// Forwards handbookId and the raw reply; no cached state is changed here.
        /// </summary>
        public void PresentNative(uint handbookId, System.Action<GameMsg_S2C_SendBabyTravelItemRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_PresentNative(handbookId, onRet);
        }

        #endregion

        /// <summary>
        /// 获取某道具的全部数量
        /// </summary>
        public uint GetItemAllCount(uint itemID)
        {
            uint retItemAllCount = 0;

            for (int i = 0; i < this.BabyItems.Count; i++)
            {
                DBBabyItem item = BabyItems[i];
                if (item.m_nType == itemID)
                {
                    retItemAllCount += item.m_nCount;
                }
            }

            return retItemAllCount;
        }

        /// <summary>
        /// Unlike GetItemAllCount, counts matching entries owned by the local role rather than
        /// adding up their m_nCount.
        /// </summary>
        public uint GetOwnItemAllCount(uint itemID)
        {
            uint count = 0;
            for (int i = 0; i < this.BabyItems.Count; i++)
            {
                if (BabyItems[i].m_nType == itemID && BabyItems[i].m_nOwnerID == ClientData.ClientPlayer.Singleton.RoleInfo.RoleID)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 获取道具
        /// </summary>
        public ClientItemData GetItemDataBySingleID(long singleID)
        {
            // Matches on the entry's m_nID and returns its ItemData, or null when absent.
            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.m_nID == singleID)
                {
                    return item.ItemData;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the entry by reference equality on ItemData; the local role's name is returned for
        /// own items, the partner's name for every other owner, and null when the item is not in
        /// the bag.
        /// </summary>
        public string GetItemOwnerName(ClientItemData item)
        {
            if (item == null) return null;
            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem bItem = m_items[i];
                if (bItem.ItemData == item)
                {
                    if (bItem.m_nOwnerID == ClientData.ClientPlayer.Singleton.RoleInfo.RoleID)
                    {
                        return ClientData.ClientPlayer.Singleton.RoleInfo.RoleName;
                    }
                    else
                    {
                        return ClientData.ClientCouple.Singleton.CoupleName;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Recomputed on each throttled Update check; true when the current hour lies in at least
        /// one visit window.
        /// </summary>
        private bool m_isInTime;
        /// <summary>
        /// Server-time hour cached by Update for the window comparison.
        /// </summary>
        private int m_nowHour;
        /// <summary>
        /// 是否有宝宝
        /// </summary>
        private bool m_isHaveChild = false;
        /// <summary>
        /// Reuses the caller's list: it is allocated when null and cleared otherwise, then filled
        /// with entries passing both the sex check and IsTheRightCloth.
        /// </summary>
        public void OnlyGetCloth(ItemBagFilter_Clothing type, Sex_Type sex, ref List<DBBabyItem> result)
        {
            if (result == null)
            {
                result = new List<DBBabyItem>();
            }
            else
            {
                result.Clear();
            }

            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.ItemData.ComparedToSex(sex) && IsTheRightCloth(item.ItemData, type))
                {
                    result.Add(item);
                }
            }
        }

        /// <summary>
        /// Same reuse-and-filter pattern as OnlyGetCloth, with IsTheRightJewelry as the category
        /// test.
        /// </summary>
        public void OnlyGetJewelry(ItemBagFilter_Jewelry type, Sex_Type sex, ref List<DBBabyItem> result)
        {
            if (result == null)
            {
                result = new List<DBBabyItem>();
            }
            else
            {
                result.Clear();
            }

            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.ItemData.ComparedToSex(sex) && IsTheRightJewelry(item.ItemData, type))
                {
                    result.Add(item);
                }
            }
        }

        /// <summary>
        /// Same pattern with IsTheRightSubItem, so only expendable items can pass.
        /// </summary>
        public void OnlyGetSubItem(ItemBagFilter_Props type, Sex_Type sex, ref List<DBBabyItem> result)
        {
            if (result == null)
            {
                result = new List<DBBabyItem>();
            }
            else
            {
                result.Clear();
            }

            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.ItemData.ComparedToSex(sex) && IsTheRightSubItem(item.ItemData, type))
                {
                    result.Add(item);
                }
            }
        }

        /// <summary>
        /// Same pattern with IsTheRightSpecial for rings and badges.
        /// </summary>
        public void OnlyGetSpecial(ItemBagFilter_Special type, Sex_Type sex, ref List<DBBabyItem> result)
        {
            if (result == null)
            {
                result = new List<DBBabyItem>();
            }
            else
            {
                result.Clear();
            }

            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.ItemData.ComparedToSex(sex) && IsTheRightSpecial(item.ItemData, type))
                {
                    result.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns the whole bag entry rather than its ItemData, or null when no m_nID matches.
        /// </summary>
        public DBBabyItem GetItemBySingleID(long singleID)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.m_nID == singleID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Fire-and-forget: the result arrives through the clothes handler in RegisterMessage,
        /// which updates the baby and broadcasts the code.
        /// </summary>
        public void UpdateBabyCloth(uint babyID, List<long> listClothes)
        {
            ClientHandle.SendMsg_UpdateBabyCloth(babyID, listClothes);
        }

        /// <summary>
        /// The action event is broadcast only for a Success result; onRet receives every result.
        /// </summary>
        public void ExecuteBabyAction(uint babyID, uint actionID, System.Action<EExecuteActionRes> onRet)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsg_BabyExecuteAction(babyID, actionID, (GameMsg_S2C_BabyExecuteActionRes r) => 
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nRes == EExecuteActionRes.EExecuteActionRes_Success)
                {
                    Messenger<uint, uint>.Broadcast(MessengerEventDef.Baby_OnExecuteActionRes, r.m_nBabyID, r.m_nActionID);
                }
                if (onRet != null)
                {
                    onRet(r.m_nRes);
                }
            });
        }

        /// <summary>
        /// Both the type and the entry ID must match; 0 is returned when none does.
        /// </summary>
        public uint GetOwnerID(System.UInt32 ITEM_TYPE, long ID)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                DBBabyItem item = m_items[i];
                if (item.m_nType== ITEM_TYPE && item.m_nID == ID)
                {
                    return item.m_nOwnerID;
                }
            }

            return 0;
        }
        /// <summary>
        /// Exposes the live dictionary, so readers see later changes made by the handlers and
        /// reward replies.
        /// </summary>
        public Dictionary<uint, EHandlbookState> handbookDic
        {
            get { return m_handbookDic; }
        }
        /// <summary>
        /// Handbook ID to state, filled by OnLogin's request, the handbook push and
        /// GetHandbookReward; entries are overwritten and never removed here.
        /// </summary>
        private Dictionary<uint, EHandlbookState> m_handbookDic = new Dictionary<uint, EHandlbookState>();
        #endregion
    }
}
