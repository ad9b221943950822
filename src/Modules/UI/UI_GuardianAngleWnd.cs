/*
 * Shows the dance group's guardian god: a background, two experience displays, the blessing
 * effects of the current level and the button that evolves the god to its next form. When the
 * window is shown, the background loads and the window reads the group's god id, level and
 * experience, then rebuilds the blessing list and the evolve button state. Clicking the evolve
 * button does one of three things: it shows a notice, offers a quick buy, or records the current
 * god id and sends the upgrade request. The upgrade reply records the new id and starts a
 * coroutine that plays the evolution effect between the two ids. Messenger listeners are added and
 * removed in matching pairs, and hiding the window releases the background texture and any running
 * effect.
 */
using ClientData;
using Common;
using Common.Messenger;
using ServerMsg.QueryMsg;
using SerializeAssemblySpace;
using System.Collections;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_GuardianAngleWnd : UI_GuardianAngleParentWnd, ILittleRedPointable
    {
        [SerializeField] private GameObject sacrificeBtn;
        [SerializeField] private GameObject fetaBtn;
        [SerializeField] private GameObject prayBtn;
        [SerializeField] private GameObject eclosionNode;
        [SerializeField] private GameObject eclosionBtn;
        [SerializeField] private UILabel eclosionLbl;
        [SerializeField] private GameObject featherNode;
        /// <summary>
        /// Takes its texture from assetItem_01 once the background load finishes.
        /// </summary>
        [SerializeField] private UITexture texBg;
        [SerializeField] private UIGrid blessEffectGrid;
        /// <summary>
        /// A template item that sits inside blessEffectGrid itself, so ShowBlessEffectByLevel skips
        /// it when it clears the grid and clones it for each entry.
        /// </summary>
        [SerializeField] private BlessEffectItem effectItemPrefab;
        [SerializeField] private UILabel blessTipsLbl;
        /// <summary>
        /// expRinglike and expStrip always get the same god id, experience and level, and are
        /// refreshed together.
        /// </summary>
        [SerializeField] private BossExpCtrl expRinglike;
        [SerializeField] private BossExpCtrl expStrip;
        /// <summary>
        /// Displays the render target of the evolution controller's camera while the effect plays,
        /// and is hidden at every other time.
        /// </summary>
        [SerializeField] private UITexture godEvolveTex;

        /// <summary>
        /// Created lazily in ShowBG and destroyed in OnHideWnd, so each showing of the window loads
        /// the background again.
        /// </summary>
        private ImageAssetItem assetItem_01;
        /// <summary>
        /// Set by RefreshEclosionBtnStatus; while true, a click on the evolve button only shows a
        /// notice.
        /// </summary>
        private bool isLastGod = false;
        /// <summary>
        /// Stays false until the first refresh, so a click before any refresh goes to the quick-buy
        /// prompt instead of sending a request.
        /// </summary>
        private bool isEnoughResource = false;
        /// <summary>
        /// eclosionItemId and eclosionItemBuyCount are written only when materials are short, and
        /// the quick buy reads them only in that case.
        /// </summary>
        private uint eclosionItemId = 0;
        private uint eclosionItemBuyCount = 0;
        /// <summary>
        /// Cached on first use so the grey/black tint can be set without a GetComponent call each
        /// time.
        /// </summary>
        private UISprite eclosionBtnSpr;

        protected override UIFlag UIFlag => UIFlag.ui_guardian_angle;

        /// <summary>
        /// Each listener added here must be removed in RemoveMessage with the same event key and
        /// the same method group, or the removal does not match.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<uint, uint, ushort>.AddListener(EMessengerEvents.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
            Messenger<GameMsg_S2C_God_UpgradeRes>.AddListener(EMessengerEvents.SendMsgGodUpgradeRes, SendMsgGodUpgradeRes);
            Messenger.AddListener(EMessengerEvents.PushNotifySyncNewGod, RefreshEclosionBtnStatus);
            // Fires after a mall purchase so the material count on the evolve button can be
            // refreshed.
            Messenger<byte>.AddListener("MallBuyResHandle", OnMallBuyResCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<uint, uint, ushort>.RemoveListener(EMessengerEvents.NotifyRefresnGodExpAndLevel, OnRefreshBossExp);
            Messenger<GameMsg_S2C_God_UpgradeRes>.RemoveListener(EMessengerEvents.SendMsgGodUpgradeRes, SendMsgGodUpgradeRes);
            Messenger.RemoveListener(EMessengerEvents.PushNotifySyncNewGod, RefreshEclosionBtnStatus);
            Messenger<byte>.RemoveListener("MallBuyResHandle", OnMallBuyResCallback);
        }

        /// <summary>
        /// Binds the four button clicks once, when the window wakes, and adds safe-area adjustments
        /// to the left and right anchors; Transform.Find returns null if an anchor path does not
        /// exist.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(sacrificeBtn).onClick = OnClickSacrificeBtn;
            UIEventListener.Get(fetaBtn).onClick = OnClickFetaBtn;
            UIEventListener.Get(prayBtn).onClick = OnClickPrayBtn;
            UIEventListener.Get(eclosionBtn).onClick = OnClickEclosionBtn;

            SafeArea.AddComponent(transform.Find("Panel/AchorTL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel/AchorL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel/AchorR"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
        }

        /// <summary>
        /// ShowBG hides godEvolveTex before ShowInfo runs, so a new showing never starts with an
        /// effect texture visible.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            ShowBG();
            ShowInfo();
        }

        /// <summary>
        /// The texture reference is cleared before the asset is destroyed, so texBg does not keep
        /// pointing at a released texture.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (assetItem_01 != null)
            {
                texBg.mainTexture = null;
                assetItem_01.Destroy();
                assetItem_01 = null;
            }

            // Also tears down an evolution effect that is still playing when the window closes.
            ClearGodEvolutionEffect();
        }

        /// <summary>
        /// Used both when the window is hidden and when the effect coroutine finishes. The field is
        /// not reset, but after Destroy takes effect Unity's overloaded null comparison treats the
        /// object as null, so a second call skips the block.
        /// </summary>
        private void ClearGodEvolutionEffect()
        {
            if (godEvolutionCtrl != null)
            {
                godEvolveTex.mainTexture = null;
                godEvolveTex.cachedGameObject.SetActive(false);
                godEvolutionCtrl.Hide();
                Destroy(godEvolutionCtrl.gameObject);
            }
        }

        /// <summary>
        /// The sacrifice, feta and pray buttons each open their own window, passing this window's
        /// flag and m_UIID.
        /// </summary>
        private void OnClickSacrificeBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_sacrifice, UIFlag.none, true, null, m_UIID);
        }

        private void OnClickFetaBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_feta, UIFlag.none, true, null, m_UIID);
        }

        private void OnClickPrayBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_pray, UIFlag.none, true, null, m_UIID);
        }

        #region Feather

        /// <summary>
        /// The checks run in order: last god, then materials, then the request. Example: with
        /// enough materials and a god that is not the last one, the current id goes to oldGodId,
        /// the request is sent, and the wait indicator stays up until SendMsgGodUpgradeRes.
        /// </summary>
        private void OnClickEclosionBtn(GameObject go)
        {
            if (isLastGod)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("新的守护神暂未开放,敬请期待!"));
                return;
            }

            // 资源材料不足弹出快捷购买
            if (isEnoughResource == false)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("羽化材料不足,是否快速购买？"),
                    new Callback(() =>
                    {
                        UI_QuickBuyWnd.QuickBuyExData exData = new UI_QuickBuyWnd.QuickBuyExData();
                        exData.buyID = eclosionItemId;
                        exData.buyCount = eclosionItemBuyCount;
                        // Opens the quick-buy window for the short item and the exact missing
                        // amount, as computed in RefreshEclosionBtnStatus.
                        UIManager.ShowUISync(UIFlag.ui_quick_buy, UIID, exData, UIFlag.none);
                    }));
                return;
            }

            // The id is captured before the request so the effect can show the change from this
            // god to the one the reply reports.
            oldGodId = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId;
            CSingleton<ClientDanceRegiment>.Singleton.SendMsgGodUpgrade(new GameMsg_C2S_God_Upgrade());
            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// A non-zero message code shows the matching tip and changes nothing else. A zero code, or
        /// a null reply, reads the group's current god id as the new id, plays the effect and
        /// refreshes the button. The wait indicator is closed on both paths.
        /// </summary>
        private void SendMsgGodUpgradeRes(GameMsg_S2C_God_UpgradeRes res)
        {
            if (res != null && !res.m_nMsgCode.Equals(0u))
            {
                UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
            }
            else
            {
                newGodId = UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId;
                // Started on the shared UICoroutine runner rather than on this component.
                UICoroutine.uiCoroutine.StartCoroutine(ShowEvolveEffect());
                RefreshEclosionBtnStatus();
            }
            UIMessageMgr.ShowMsgWait(false);
        }
        #region 羽化

        /// <summary>
        /// Reads the current god's config, parses its material string into one item id and count,
        /// and compares that count with the player's stock. Example: 10 needed and 4 owned shows
        /// "10/4", sets isEnoughResource to false and sets the buy count to 6. The comparison runs
        /// before the subtraction, so the unsigned result never wraps.
        /// </summary>
        private void RefreshEclosionBtnStatus()
        {
            Item_t_god godItem = Config_t_god.Singleton.GetConfig(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId);
            if (godItem != null)
            {
                RewardItemElem elem = GameHelper.ParseRewardItem(godItem.f_Materials);
                uint needCount = elem.m_nCount;
                uint costCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(elem.m_nItemID);
                eclosionLbl.text = string.Format("{0}/{1}", needCount, costCount);
                isEnoughResource = costCount >= needCount;

                if (isEnoughResource == false)
                {
                    eclosionItemId = elem.m_nItemID;
                    eclosionItemBuyCount = needCount - costCount;
                }

                isLastGod = Config_t_god.Singleton.CheckIsLastGod(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId);
                if (null == eclosionBtnSpr) //图片灰设置
                {
                    eclosionBtnSpr = eclosionBtn.GetComponent<UISprite>();
                }
                // The last god's button is tinted black; any other god's button is white.
                eclosionBtnSpr.color = isLastGod ? Color.black : Color.white;

                // The evolve node appears only when the level equals the config's level cap. At
                // the cap, the feather node is hidden for the last god and shown otherwise; below
                // the cap, the feather node is left as it was.
                if (CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv == godItem.f_LevelCap) //满阶
                {
                    if (isLastGod)
                    {
                        featherNode.SetActive(false);
                        eclosionNode.SetActive(true);
                    }
                    else
                    {
                        featherNode.SetActive(true);
                        NGUITools.SetActive(eclosionNode, true);
                    }
                }
                else
                {
                    NGUITools.SetActive(eclosionNode, false);
                }
            }

            // The experience displays and the god image refresh even when no config exists for the
            // god id.
            expRinglike.OnRefreshInfo(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId,
                        CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodExp,
                        CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv);
            expStrip.OnRefreshInfo(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId,
                        CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodExp,
                        CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv);

            UICoroutine.uiCoroutine.StartCoroutine(ShowBossImage(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId));
        }

        /// <summary>
        /// Recomputes only the count label and the sufficiency flag after a purchase; fromType is
        /// ignored, and the buy item, buy count and node visibility stay as they were.
        /// </summary>
        private void OnMallBuyResCallback(byte fromType)
        {
            Item_t_god godItem = Config_t_god.Singleton.GetConfig(CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId);
            if (godItem != null)
            {
                RewardItemElem elem = GameHelper.ParseRewardItem(godItem.f_Materials);
                uint needCount = elem.m_nCount;
                uint costCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(elem.m_nItemID);
                eclosionLbl.text = string.Format("{0}/{1}", needCount, costCount);
                isEnoughResource = costCount >= needCount;
            }
        }

        #endregion

        #endregion

        #region Show

        /// <summary>
        /// The asset item is created once and reused, and the texture is assigned in the load
        /// callback, so texBg stays empty until the load finishes.
        /// </summary>
        private void ShowBG()
        {
            if (assetItem_01 == null)
                assetItem_01 = new ImageAssetItem("UI_BG/", "BG_Lobby_Boss", true);

            assetItem_01.Load(() =>
            {
                texBg.mainTexture = assetItem_01.TexObject;
            });

            godEvolveTex.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// oldGodId and newGodId are both set to the current god when the window is shown. oldGodId
        /// is overwritten just before an upgrade request and newGodId after a successful reply;
        /// both are passed to the evolution controller.
        /// </summary>
        private uint oldGodId;
        private uint newGodId;
        /// <summary>
        /// Sets the god ids first, then builds the blessing list, the experience displays and the
        /// evolve button from the same group info.
        /// </summary>
        private void ShowInfo()
        {
            oldGodId = newGodId = UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId;
            ShowBlessEffectByLevel(UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv);
            OnRefreshBossExp(UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodId,
                                UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodExp,
                                UnityGMClient.Network.Utility.CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nGodLv);
            RefreshEclosionBtnStatus();
        }

        /// <summary>
        /// Also the handler for the experience-and-level messenger event, which passes the values
        /// directly instead of reading the group info.
        /// </summary>
        private void OnRefreshBossExp(uint godId, uint exp, ushort level)
        {
            expRinglike.OnRefreshInfo(godId, exp, level);
            expStrip.OnRefreshInfo(godId, exp, level);
        }

        /// <summary>
        /// Removes the clones from earlier calls, walking the children backwards because removal
        /// shifts the indices. Each child is detached before Destroy because Destroy only takes
        /// effect at the end of the frame, and a child still attached would be counted by
        /// Reposition. The method then adds one item per reward and one for each positive level
        /// value. Example: a level with two rewards and a building value of 3 shows three items.
        /// </summary>
        private void ShowBlessEffectByLevel(uint godLevel)
        {
            Transform gridTrans = blessEffectGrid.transform;
            for (int c = gridTrans.childCount - 1; c >= 0; c--)
            {
                Transform child = gridTrans.GetChild(c);
                if (child != effectItemPrefab.transform && child.GetComponent<BlessEffectItem>() != null)
                {
                    child.parent = null;
                    Destroy(child.gameObject);
                }
            }

            Item_t_god_level godLevelItem = Config_t_god_level.Singleton.GetConfig(godLevel);
            if (godLevelItem != null)
            {
                eBlessEffectType type = eBlessEffectType.None;

                List<GameHelper.RewardItem> rewardList = GameHelper.ParseRewards(godLevelItem.f_ItemRewards);
                if (rewardList != null)
                {
                    for (int i = 0, imax = rewardList.Count; i < imax; i++)
                    {
                        BlessEffectItem effectItem = effectItemPrefab.Clone(blessEffectGrid.gameObject);
                        // Item ids 1, 4 and 13 pick the gold, experience and group-icon types. Any
                        // other id keeps the type set by the previous reward, and the first reward
                        // keeps None.
                        if (rewardList[i].ItemID == 1u)
                        {
                            type = eBlessEffectType.BlessEffect_Gold;
                        }
                        else if (rewardList[i].ItemID == 4u)
                        {
                            type = eBlessEffectType.BlessEffect_Exp;
                        }
                        else if (rewardList[i].ItemID == 13u)
                        {
                            type = eBlessEffectType.BlessEffect_DanceGroupIcon;
                        }
                        effectItem.ShowItem(type, (uint)rewardList[i].ItemCount);
                    }
                }

                if (godLevelItem.f_BuildingValue > 0)
                {
                    type = eBlessEffectType.BlessEffect_Base;
                    BlessEffectItem effectItem = effectItemPrefab.Clone(blessEffectGrid.gameObject);
                    effectItem.ShowItem(type, godLevelItem.f_BuildingValue);
                }

                if (godLevelItem.f_CultureValue > 0)
                {
                    type = eBlessEffectType.BlessEffect_GodTree;
                    BlessEffectItem effectItem = effectItemPrefab.Clone(blessEffectGrid.gameObject);
                    effectItem.ShowItem(type, godLevelItem.f_CultureValue);
                }

                if (godLevelItem.f_CleanValue > 0)
                {
                    type = eBlessEffectType.BlessEffect_HotSpring;
                    BlessEffectItem effectItem = effectItemPrefab.Clone(blessEffectGrid.gameObject);
                    effectItem.ShowItem(type, godLevelItem.f_CleanValue);
                }

                if (godLevelItem.f_BlessingBagNum > 0)
                {
                    type = eBlessEffectType.BlessEffect_BlessingBag;
                    BlessEffectItem effectItem = effectItemPrefab.Clone(blessEffectGrid.gameObject);
                    effectItem.ShowItem(type, godLevelItem.f_BlessingBagNum);
                }

                blessEffectGrid.Reposition();
            }

            // The tip uses only the hour of the start time in constant entry 1; if the time does
            // not parse, the label keeps its previous text.
            Item_t_god_constant godConstantItem = Config_t_god_constant.Singleton.GetConfig(1);
            if (godConstantItem != null)
            {
                System.DateTime startTime;
                if (System.DateTime.TryParse(godConstantItem.f_BlessStartTime, out startTime))
                {
                    blessTipsLbl.text = string.Format(Localization.Get("DanceGroupGodBlessTips"), startTime.Hour.ToString());
                }
            }
        }
        #endregion

        #region 羽化

        private GodEvolutionController godEvolutionCtrl = null;

        /// <summary>
        /// Instantiates the controller from the local bundle and waits, one frame at a time, until
        /// the Init callback sets isLoadCtrl. It then shows the controller camera's target texture
        /// on godEvolveTex and moves the controller to (1000, 1000, 0), away from the UI. After
        /// Show completes, it shows a success tip with the old god's name, waits 3 seconds and
        /// clears the effect.
        /// </summary>
        private IEnumerator ShowEvolveEffect()
        {
            bool isLoadCtrl = false;

            GameObject go = Instantiate
                (CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("godevolutionctrl.u", "GodEvolutionCtrl"));

            godEvolutionCtrl = go.GetComponent<GodEvolutionController>();
            godEvolutionCtrl.Init(oldGodId, newGodId, () => { isLoadCtrl = true; });
            // The bundle is unloaded with false right after instantiation; the clone made from it
            // is already in the scene.
            CSingleton<LoadLocalBundle>.Singleton.UnLoad("godevolutionctrl.u", false);

            while (!isLoadCtrl)
            {
                yield return null;
            }

            godEvolveTex.cachedGameObject.SetActive(true);
            godEvolveTex.mainTexture = godEvolutionCtrl.ca.targetTexture;
            godEvolutionCtrl.transform.position = new Vector3(1000, 1000, 0);
            yield return StartCoroutine(godEvolutionCtrl.Show());

            Item_t_god itemConfig = Config_t_god.Singleton.GetConfig(oldGodId);
            if (itemConfig != null)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("守护神 {0} 羽化成功！"), itemConfig.f_GodName));
            }

            yield return new WaitForSeconds(3);
            ClearGodEvolutionEffect();
        }

        #endregion

        #region ILittleRedPointable

        /// <summary>
        /// A lazy iterator that yields two red points, one on the feta button and one on the pray
        /// button, each offset by (32, 32). Each point's visibility comes from CanFeta or CanPray
        /// and is evaluated by the caller, not when the point is created.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.DanceGroup, fetaBtn.GetComponent<UIWidget>(), new Vector3(32, 32), () =>
            {
                return CSingleton<ClientDanceRegiment>.Singleton.CanFeta();
            });

            yield return new LittleRedPoint(eFuncOpenKey.DanceGroup, prayBtn.GetComponent<UIWidget>(), new Vector3(32, 32), () =>
            {
                return CSingleton<ClientDanceRegiment>.Singleton.CanPray();
            });
        }

        #endregion
    }
}
