/*
 * Runs a three-reel slot-machine lottery window. When shown, it reads a '|' separated price list
 * from sundry config 15 and loads two background textures, then shows the next draw as free or
 * priced. The go button sends a draw request, directly when free or after a currency confirmation
 * box when priced. The server reply stores the reward level, items and remaining count, then
 * starts the reels. Each reel's finish callback is counted, and once every reel stops the reward
 * window opens; its close event decides whether to close, show an out-of-draws notice or refresh
 * the price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;



namespace Modules.UI
{
    public class UI_SpiritLotteryWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnGo;
        [SerializeField]
        private GameObject btnRule;
        [SerializeField]
        private GameObject ruleRoot;
        [SerializeField]
        private UITexture txLotteryBG;//背景图
        [SerializeField]
        private UITexture txBG;//光效背景
        [SerializeField]
        private GameObject freeRoot;
        [SerializeField]
        private GameObject pricesRoot;
        [SerializeField]
        private UILabel lblPrices;
        [SerializeField]
        private UISprite spCurrency;

        /// <summary>
        /// True while the rule panel is in its shown state; the rule button flips it and plays the
        /// tweens to match.
        /// </summary>
        private bool isShowRule = true;
        /// <summary>
        /// Set after the first show so the tween start values are captured once and reused on later
        /// shows.
        /// </summary>
        private bool isRuleStartSaved = false;
        private ImageAssetItem lotteryAsset;
        private ImageAssetItem bgAsset;
        [SerializeField]
        private UI_LotteryLine[] lines;
        private UITweener[] tweeners;

        private ushort spiritPoint;
        private List<uint> pricesArray = new List<uint>();
        private MallCurrencyType currencyType= MallCurrencyType.MallCurrencyType_Pt;
        /// <summary>
        /// Number of finished draws in this window instance. Zero makes the next draw free. Only
        /// OnRollingFinish changes it, and OnShowWnd does not reset it.
        /// </summary>
        private int doCount;
        /// <summary>
        /// Cost of the next draw, set by RefreshPrices; zero means the go button skips the
        /// confirmation box.
        /// </summary>
        private uint nowNeedPrices;

        protected List<RewardItemElem> listRewardItems = new List<RewardItemElem>();
        byte rewardLvl;
        /// <summary>
        /// Remaining draws as reported by the server; zero ends the session after the reward window
        /// closes.
        /// </summary>
        byte leftCount;
        bool isLoadFinished = false;
        /// <summary>
        /// Counts finished texture loads for the current show; OnLoadBGFinished sets isLoadFinished
        /// when it reaches two.
        /// </summary>
        int loadIndex = 0;

        //滚动控制用
        private List<int> resultList = new List<int>();
        private int rollingCount;
        private int maxRollingCount;
        /// <summary>
        /// Set when any reward item is a chip; the window then closes after the reward window
        /// instead of allowing another draw.
        /// </summary>
        private bool isDropChips;

        

        /// <summary>
        /// Hooks every reel's finish callback to OnRollingFinish and caches the rule panel tweens,
        /// which OnShowWnd and the rule button use later.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(btnGo).onClick = OnClickBtnGO;
            UIEventListener.Get(btnRule).onClick = OnClickBtnRule;

            for (int i = 0, max = lines.Length; i < max; i++)
            {
                lines[i].onRollingFinish = OnRollingFinish;
            }
            tweeners = ruleRoot.GetComponents<UITweener>();
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_lottery;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_Sprite_DoSlotMachineRes>.AddListener("DoSlotMachineRes", OnDoSlotMachineRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_Sprite_DoSlotMachineRes>.RemoveListener("DoSlotMachineRes", OnDoSlotMachineRes);
        }

        /// <summary>
        /// Clears the wait indicator set when the request was sent. On success it stores the result
        /// and starts the roll. On any nonzero code it shows the localized message for that code
        /// and closes the window.
        /// </summary>
        private void OnDoSlotMachineRes(GameMsg_S2C_Sprite_DoSlotMachineRes msg)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (msg.m_nRes == 0u)
            {
                rewardLvl = msg.m_nRewardLv;
                listRewardItems = msg.m_listItems;
                leftCount = msg.m_nLeftCount;
                StartCoroutine(BeginRoll());
                Debug.Log(string.Format("DoSlotMachine Level:{0}, leftCount:{1}", rewardLvl,leftCount));
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nRes.ToString()), null, null);
                OnClickBtnClose(null);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            spiritPoint = (ushort) wndData.ExData;
            isShowRule = true;
            // On the first show, stores the current tween values as their start values; later shows
            // return the tweens to those start values. The tweens are stopped, so the rule panel
            // opens in its shown state to match isShowRule being true.
            for (int i = 0; i < tweeners.Length; i++)
            {
                if (!isRuleStartSaved)
                {
                    tweeners[i].SetStartToCurrentValue();
                }
                else
                {
                    tweeners[i].tweenFactor = 0f;
                    tweeners[i].Sample(0f, false);
                }
                tweeners[i].enabled = false;
            }
            isRuleStartSaved = true;
            //读取配置价钱
            Item_t_sundry cfg = Config_t_sundry.Singleton.GetConfig(15u);
            pricesArray.Clear();
            string[] strArray = cfg.f_Value.Split('|');
            for (int i = 0, max = strArray.Length; i < max; i++)
            {
                pricesArray.Add(uint.Parse(strArray[i]));    
            }
            currencyType = (MallCurrencyType)(byte)cfg.f_CurrencyType;
            spCurrency.spriteName = ClientData.CommonClass.GetCurrencySpriteName(currencyType);
            // Runs on the shared UICoroutine runner rather than on this component.
            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }
        /// <summary>
        /// Starts both texture loads together and polls each frame until both callbacks have fired,
        /// keeping ReadyShow false until the textures are assigned.
        /// </summary>
        private IEnumerator OnShowWndAsync()
        {
            ReadyShow = false;
            isLoadFinished = false;
            loadIndex = 0;
            bgAsset = new ImageAssetItem("UI_BG/", "BG_Common", true, false);
            bgAsset.Load(OnLoadBGFinished);
            lotteryAsset = new ImageAssetItem("UI_BG/", "SpiritBG_4", true, false);
            lotteryAsset.Load(OnLoadBGFinished);

            while (!isLoadFinished)
            {
                yield return null;
            }
            txBG.mainTexture = bgAsset.TexObject;
            txLotteryBG.mainTexture = lotteryAsset.TexObject;

            ReadyShow = true;
            RefreshPrices();
        }

        /// <summary>
        /// Both loads share this callback, so completion is the second call, whichever load
        /// finishes first.
        /// </summary>
        void OnLoadBGFinished()
        {
            loadIndex++;
            if (loadIndex == 2)
            {
                isLoadFinished = true;
            }
        }

        /// <summary>
        /// Picks the price by draw count, capped at the last tier. With [5, 10, 20]: doCount 0 is
        /// free, doCount 2 uses index 1 (10), and doCount 5 runs past the end and uses 20.
        /// </summary>
        void RefreshPrices()
        {
            if (doCount == 0)
            {
                nowNeedPrices = 0;
                freeRoot.SetActive(true);
                pricesRoot.SetActive(false);
            }
            else
            {
                freeRoot.SetActive(false);
                pricesRoot.SetActive(true);
                if (doCount - 1 >= pricesArray.Count)
                {
                    nowNeedPrices = pricesArray[pricesArray.Count - 1];
                }
                else
                {
                    nowNeedPrices = pricesArray[doCount - 1];
                }
                lblPrices.text = nowNeedPrices.ToString();
            }
        }

        /// <summary>
        /// Releases both textures, resets every reel and tells ClientSpirit that catching has
        /// ended.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            lotteryAsset.Destroy();
            lotteryAsset = null;
            txLotteryBG.mainTexture = null;
            bgAsset.Destroy();
            bgAsset = null;
            txBG.mainTexture = null;

            for (int i = 0, max = lines.Length; i < max; i++)
            {
                lines[i].Reset();
            }
            CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();
        }

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Showing plays the tweens in reverse toward the start values captured in OnShowWnd;
        /// hiding plays them forward.
        /// </summary>
        private void OnClickBtnRule(GameObject go)
        {
            isShowRule = !isShowRule;
            for (int i = 0; i < tweeners.Length; i++)
            {
                if (isShowRule)
                {
                    tweeners[i].PlayReverse();
                }
                else
                {
                    tweeners[i].PlayForward();
                }
            }
            PlayBtnAnim(go);
        }

        protected void PlayBtnAnim(GameObject go)
        {
            // Expects a child named "Anim" with an ActionRunner on the clicked button.
            go.transform.Find("Anim").GetComponent<UIAnimation.Actions.ActionRunner>().Run();
        }

        /// <summary>
        /// A free draw sends the request at once behind a wait indicator. A priced draw first opens
        /// a confirmation box that shows the cost and currency.
        /// </summary>
        protected virtual void OnClickBtnGO(GameObject go)
        {
            if (nowNeedPrices == 0)
            {
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientSpirit>.Singleton.SendMsgDoSlotMachine();
            }
            else
            {
                Messenger<MsgBoxType, string, MallCurrencyType, Callback, Callback>.Broadcast("ShowMsgBoxAndCurrency",MsgBoxType.OKAndCancel, string.Format(Localization.Get("本次需花费[ff0000]{0}[-]####，点击确定继续"), nowNeedPrices), currencyType, OnClickBoxOK, OnClickCloseTipBox);
            }
            PlayBtnAnim(go);
        }

        private void OnClickCloseTipBox()
        {
        }
        /// <summary>
        /// 扣元宝提示窗口
        /// </summary>
        private void OnClickBoxOK()
        {
            //貌似有时候网络不同步...
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(currencyType, nowNeedPrices))
            {
                // Opens the consume tips window; if CreateWnd reports it was not created, the
                // conversion path runs directly.
                if (!UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, PtToGemTipsCancelCallback, nowNeedPrices))
                {
                    PtToGemTipsOkCallback();
                }
                return;
            }
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientSpirit>.Singleton.SendMsgDoSlotMachine();
        }

        /// <summary>
        ///  PT转礼券
        /// </summary>
        void PtToGemTipsOkCallback()
        {
            uint haveCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(currencyType);
            // Divides the shortfall by 10 with integer division; for example, a need of 25 with 3
            // held gives 22 / 10 = 2.
            int changeCount = Mathf.FloorToInt((nowNeedPrices - haveCount) / 10);
            // The conversion needs that many units of the VIP currency; if there are not enough, a
            // message is shown and no request is sent.
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_VIP,(uint)changeCount))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"), null, null);
                return;
            }
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientSpirit>.Singleton.SendMsgDoSlotMachine();
        }

        private void PtToGemTipsCancelCallback()
        {
        }

        /// <summary>
        /// Masks input for the whole roll. All three reels start on result[0]. Level 1 swaps one
        /// randomly chosen reel to result[1], level 2 sets reels 1 and 2 to result[1] and
        /// result[2], and other levels keep all three equal.
        /// </summary>
        protected IEnumerator BeginRoll()
        {
            UIMessageMgr.ShowMsgEmptyMask(true, null);
            resultList.Clear();
            int[] result = CommonFunc.GetRandomSequence(3);
            resultList.Add(result[0]);
            resultList.Add(result[0]);
            resultList.Add(result[0]);
            if (rewardLvl == 1)
            {
                resultList[UnityEngine.Random.Range(0, 3)] = result[1] ;
            }
            else if (rewardLvl == 2)
            {
                resultList[1] = result[1];
                resultList[2] = result[2];
            }
            rollingCount = 0;
            // Reel i stops on resultList[i]; OnRollingFinish compares its counter with this total.
            maxRollingCount = lines.Length;
            // The base spin count is 3 to 5, because the int Range excludes its upper bound. Each
            // reel adds its index, so a base of 4 gives 4, 5 and 6 spins, and starts are staggered
            // by 0.2 seconds.
            int _rollingCount = UnityEngine.Random.Range(3, 6);
            for (int i = 0, max = lines.Length; i < max; i++)
            {
                lines[i].Rolling(resultList[i], _rollingCount + i);
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Acts only when the last reel stops. It removes the mask, flags chip drops, counts the
        /// draw, subscribes to the reward window's close event and opens that window with the
        /// reward items.
        /// </summary>
        void OnRollingFinish()
        {
            rollingCount++;
            if (rollingCount == maxRollingCount)
            {
                UIMessageMgr.ShowMsgEmptyMask(false, null);
                isDropChips = false;
                for (int i = 0; i < listRewardItems.Count; i++)
                {
                    if (CSingleton<ClientSpirit>.Singleton.IsChip(listRewardItems[i].m_nItemID))
                    {
                        isDropChips = true;
                        break;
                    }
                }
                doCount++;
                Messenger.AddListener("ItemRewardWndClose", OnRewardWndClose);
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_spirit_lottery, listRewardItems, UIFlag.none);
            }
        }

        void OnRewardWndClose()
        {
            // Unsubscribes first so each draw's close event is handled once and listeners do not
            // pile up across draws.
            Messenger.RemoveListener("ItemRewardWndClose", OnRewardWndClose);
            if (isDropChips)
            {
                OnMsgBoxCallback_CloseUI();
                return;
            }

            // With no draws left, the notice's OK button closes the window; otherwise the price is
            // refreshed for the next draw.
            if (leftCount == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您当前次数已用完，点击确定返回！"), OnMsgBoxCallback_CloseUI, null);
                
            }
            else
            {
                RefreshPrices();
            }
        }


        void OnMsgBoxCallback_CloseUI()
        {
            OnClickBtnClose(null);
        }
    }
}
