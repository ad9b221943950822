/*
 * Lists news-flash entries from Config_t_newsflash as tags and shows the selected entry's picture
 * and action buttons. On each show, old tags are destroyed and one tag is built for every entry
 * whose up/down times allow it at the current server time, and the first such entry is previewed.
 * Later selections arrive through the "RefrehNewFlashRightInfo" message and go through the same
 * RefreshRightInfo path. That path stores CurrConfig, which the Go and URL click handlers act on,
 * and it loads or reuses a cached picture per newsflash id. On hide, every cached picture is
 * destroyed and the checkbox state is saved. The static CheckCloseJump decides which recharge or
 * gift window follows when this window or the first-recharge window closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using XLua;
using GameNetwork.Proto;

namespace Modules.UI
{
    public class UI_NewFlashWnd : UIWndBase
    {
        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private UICheckBox checkBox;

        [SerializeField]
        private NewFlashTagItem tagPrefab;
        [SerializeField]
        private UIGrid tagGrid;
        [SerializeField]
        private UITexture texture;
        [SerializeField]
        private GameObject yellowGoBtn;
        [SerializeField]
        private GameObject blueGoBtn;
        [SerializeField]
        private GameObject openURLBtn;
        /// <summary>
        /// Tag instances created by ShowTags, in the config dictionary's enumeration order;
        /// RefreshRightInfo walks this list to mark which tag is selected.
        /// </summary>
        private List<NewFlashTagItem> AllTags = new List<NewFlashTagItem>();

        /// <summary>
        /// Caches one ImageAssetItem per newsflash id while the window is shown, so choosing a tag
        /// again reuses its texture instead of loading again; OnHideWnd destroys and clears every
        /// entry.
        /// </summary>
        private Dictionary<uint, ImageAssetItem> aseetDic = new Dictionary<uint, ImageAssetItem>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_newflash;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The same handler serves the first-entry preview from ShowTags and later tag
            // selections; it is removed again in RemoveMessage.
            Messenger<Item_t_newsflash>.AddListener("RefrehNewFlashRightInfo", RefreshRightInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<Item_t_newsflash>.RemoveListener("RefrehNewFlashRightInfo", RefreshRightInfo);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Only the blue Go button is wired; RefreshRightInfo hides the yellow one on every
            // selection.
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
            UIEventListener.Get(blueGoBtn).onClick = ClickGoBtn;
            UIEventListener.Get(openURLBtn).onClick = ClickOpenURLBtn;
            // The template tag in the scene is hidden, so only the clones that ShowTags adds under
            // the grid are visible.
            tagPrefab.CachedObj.SetActive(false);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ShowTags();
        }

        private void ShowTags()
        {
            Dictionary<uint, Item_t_newsflash> configDic = Config_t_newsflash.Singleton.configDic;
            // Visibility windows are compared against the server time held by ClientPlayer, not
            // the device clock.
            DateTime currTime = ClientPlayer.Singleton.CurDtServerTime;

            // Tags created on an earlier show are removed from the grid before the list is cleared.
            for (int i = 0, count = AllTags.Count; i < count; i++)
            {
                NGUITools.Destroy(AllTags[i].CachedObj);
            }
            AllTags.Clear();
            bool rightStatus = false;
            if (null != configDic && configDic.Count > 0)
            {
                foreach (var kv in configDic)
                {
                    // 判断上下架时间
                    if (!string.IsNullOrEmpty(kv.Value.f_UpTime))
                    {
                        DateTime upTime = DateTime.Parse(kv.Value.f_UpTime);
                        if (currTime < upTime) //上架时间没到
                        {
                            continue;
                        }

                        if (!string.IsNullOrEmpty(kv.Value.f_DownTime))
                        {
                            DateTime downTime = DateTime.Parse(kv.Value.f_DownTime);
                            if (currTime > downTime) //下架时间已到
                            {
                                continue;
                            }
                        }
                    }

                    // Each visible entry gets a clone of the template tag under the grid, and the
                    // clone is initialised with its config.
                    NewFlashTagItem item = NGUITools.AddChild(tagGrid.gameObject, tagPrefab.CachedObj).GetComponent<NewFlashTagItem>();
                    item.Init(kv.Value);
                    AllTags.Add(item);
                    // Only the first entry that passes the time filter is previewed; if none
                    // passes, the right panel is not refreshed on this show.
                    if (!rightStatus)
                    {
                        rightStatus = true;
                        RefreshRightInfo(kv.Value);
                    }
                }
            }
            // Repositioning after all children are added lets the grid lay out every new tag at
            // once.
            tagGrid.Reposition();
        }

        private void ClickCloseBtn(GameObject go)
        {
            this.Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Pictures are released on hide, so the next show loads them again.
            foreach(var kv in aseetDic)
            {
                kv.Value.Destroy();
            }
            aseetDic.Clear();
            texture.mainTexture = null;

            // The stored status is the inverse of the checkbox: a ticked box saves false.
            ClientSetting.Singleton.SetOpenNewFlashStatus(!checkBox.value);
        }

        /// <summary>
        /// The last entry passed to RefreshRightInfo; it stays null until the first non-null
        /// selection. The click handlers and the pending load callback read it.
        /// </summary>
        private Item_t_newsflash CurrConfig;

        private void RefreshRightInfo(Item_t_newsflash config)
        {
            // A null config is ignored and leaves the current selection, texture and buttons as
            // they were.
            if (null != config)
            {
                //点击缓存，方便提示判断显示
                CurrConfig = config;

                for (int i = 0, count = AllTags.Count; i < count; i++)
                {
                    // Tags are matched by f_NewsflashID, so every tag carrying the selected id is
                    // marked and all others are cleared.
                    AllTags[i].SetItemStatus(config.f_NewsflashID == AllTags[i].CurrCfg.f_NewsflashID);
                }

                if (aseetDic.ContainsKey(config.f_NewsflashID))
                {
                    texture.mainTexture = aseetDic[config.f_NewsflashID].TexObject;
                }
                else
                {
                    ImageAssetItem asset = new ImageAssetItem("NewFlashTx", config.f_AdvertisingPicture, true, true);
                    // The callback compares CurrConfig with the config captured here. A picture
                    // that finishes loading after the user has moved to another tag therefore does
                    // not overwrite the newer selection.
                    asset.Load(() =>
                    {
                        // The callback sets the texture when the load completes, only if this
                        // tag is still the selected one.
                        if (CurrConfig == config)
                        {
                            texture.mainTexture = asset.TexObject;
                        }
                    });
                    // The asset is cached before its load finishes. Selecting the same id again
                    // while it is still loading takes the cache branch and does not start a second
                    // load.
                    aseetDic.Add(config.f_NewsflashID, asset);
                }

                yellowGoBtn.SetActive(false);
                // Go is shown only for a non-zero f_Link, and the URL button only when f_Webpage
                // is non-empty.
                blueGoBtn.SetActive(config.f_Link != 0);
                openURLBtn.SetActive(!string.IsNullOrEmpty(CurrConfig.f_Webpage));
            }
        }

        private void ClickGoBtn(GameObject go)
        {
            if (null != CurrConfig)
            {
                FunJump(CurrConfig);
            }
        }

        //点击page页内部外链 打开指定URL
        private void ClickOpenURLBtn(GameObject go)
        {
            if (null != CurrConfig)
            {
                Application.OpenURL(CurrConfig.f_Webpage);
            }
        }

        /// <summary>
        /// Dispatches on f_Link. Value 1 opens the mall with f_ChooseID, values 2 and 3 go through
        /// CommonFunJump, value 4 opens spirit egg hatching with f_SpiritType, value 5 opens a Lua
        /// activity and value 6 opens the baby mall. Any other value does nothing.
        /// </summary>
        private void FunJump(Item_t_newsflash config)
        {
            //跳转功能
            //跳转购买道具
            if (config.f_Link == 1)
            {
                MallExtend exData = new MallExtend();
                exData.itemId = config.f_ChooseID;
                // ui_mall is opened over ui_bag, with a MallExtend whose itemId carries the
                // entry's f_ChooseID.
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, UIFlag.ui_newflash, false, exData, UIFlag.ui_newflash);
                return;
            }

            //跳转许愿池
            if (config.f_Link == 2)
            {
                // When NoviceGuide.ListeningWishingWell is set, skip id 12 is used instead of 14.
                if (NoviceGuide.ListeningWishingWell)
                {
                    CommonFunJump.Singleton.FunWndSkip(12, UIFlag.ui_newflash, UIFlag.ui_newflash);
                    return;
                }
                CommonFunJump.Singleton.FunWndSkip(14, UIFlag.ui_newflash, UIFlag.ui_newflash);

                return;
            }

            //跳转年兽
            if (config.f_Link == 3)
            {
                // The same guide check applies here: skip id 12 while the flag is set, otherwise
                // 15.
                if (NoviceGuide.ListeningWishingWell)
                {
                    CommonFunJump.Singleton.FunWndSkip(12, UIFlag.ui_newflash, UIFlag.ui_newflash);
                    return;
                }
               CommonFunJump.Singleton.FunWndSkip(15, UIFlag.ui_newflash, UIFlag.ui_newflash);
                return;
            }

            //跳转圣器
            if (config.f_Link == 4)
            {
                // If the Spirit function is still locked, its lock tip is shown instead of
                // navigating.
                if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Spirit))
                {
                    FuncOpenManager.Singleton.PopLockTips(eFuncOpenKey.Spirit);
                    return;
                }
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_eggs, UIFlag.ui_newflash, false, (int)config.f_SpiritType, UIFlag.ui_newflash);
                return;
            }

            //跳转活动
            if (config.f_Link == 5)
            {
                if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Activity))
                {
                    FuncOpenManager.Singleton.PopLockTips(eFuncOpenKey.Activity);
                    return;
                }


                bool isFind = false;
                // The activity opens only when Lua is enabled and the UI_ActivityWnd Lua table
                // exposes a Show function. In that case this window is hidden first if it is
                // showing, and f_ActivityID is passed to LuaHelper.OpenActivity. Every other case
                // shows the system-unopened tip.
                if (GameDefine.IsOpenLua)
                {
                    LuaTable activityLua = XLuaManager.Singleton.GetLuaTable("UI_ActivityWnd");
                    if (activityLua != null && activityLua.Get<Action>("Show") != null)
                    {
                        if (UIManager.IsUIShowing(UIFlag.ui_newflash))
                        {
                            UIManager.HideUIWnd(UIFlag.ui_newflash);
                        }
                        LuaHelper.OpenActivity((int)config.f_ActivityID);
                        isFind = true;
                    }
                }

                if (!isFind)
                {
                    UIMessageMgr.ShowSystemUnopenedMsgTip();
                    return;
                }
            }
            else if (config.f_Link == 6)//跳转杂货铺
            {
                //没宝宝无法打开杂货铺
                if (ClientBaby.Singleton.Babies.Count < 1)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您还未拥有宝宝，无法使用宝宝的杂货铺"));
                }
                else
                {
                    //已结婚
                    if (!ClientCouple.Singleton.Single)
                    {
                        BabyInfo.Stage stage = BabyInfo.Stage.Baby;
                        for (int i = 0, count = ClientBaby.Singleton.Babies.Count; i < count; i++)
                        {
                            if (ClientBaby.Singleton.Babies[i].EnumStage == BabyInfo.Stage.Child)
                            {
                                stage = BabyInfo.Stage.Child;
                                break;
                            }
                        }

                        //儿童阶段才能打开杂货铺
                        if (stage != BabyInfo.Stage.Baby)
                        {
                            MallExtend exData = new MallExtend();
                            exData.itemId = config.f_ChooseID;
                            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_mall, UIFlag.ui_newflash, false, exData, UIFlag.ui_newflash);
                        }
                        else
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("您的宝宝还未成长为儿童，无法使用宝宝的杂货铺"));
                        }
                    }
                    else //未结婚
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("您是单身，无法使用宝宝的杂货铺"));
                    }
                }
            }

        }

        /// <summary>
        /// Called with the flag of a window that has just closed. For ui_newflash, it does nothing
        /// unless both the first-recharge setting and the recharge function switch are on. For
        /// ui_first_recharge, it opens the special gift window if that gift is open. Any other flag
        /// is ignored.
        /// </summary>
        static public void CheckCloseJump(UIFlag uiFlag)
        {   //新闻界面关闭的时候判断是否开启首充
            if (UIFlag.ui_newflash == uiFlag)
            {
                if (!ClientSetting.Singleton.IsOpenFirstRecharge() || !ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Recharge))
                {
                    return;
                }

                // The setting is cleared before a window is chosen. Even when neither window
                // opens, this step is not repeated on the next close unless something sets the
                // flag again.
                ClientSetting.Singleton.SetOpenFirstRechargeState(false);

                // The first recharge window opens when the player has not charged or can still claim
                // the reward; the special gift opens only otherwise.
                if (!ClientVIP.Singleton.HasCharged || ClientVIP.Singleton.CanGetFirstChargeReward)
                {
                    UI_FirstRechargeWnd.Create(UIFlag.ui_newflash);
                }
                else if (ClientActivity.Singleton.SpecialGiftIsOpen)
                {
                    UI_SpecialGiftWnd.Create();
                }
            }
            else if (UIFlag.ui_first_recharge == uiFlag)
            {
                if (ClientActivity.Singleton.SpecialGiftIsOpen)
                {
                    UI_SpecialGiftWnd.Create();
                }
            }
        }
    }
}
