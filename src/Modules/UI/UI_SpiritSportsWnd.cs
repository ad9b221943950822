/*
 * Runs a spirit race minigame window in which the player picks one of two spirits, watches a race
 * driven by a SpiritSportsController, and receives fragment rewards. Create stores the static
 * guide flag and opens the window with the spirit ID, and OnShowWnd then builds the scene and the
 * controller. Picking a spirit either uses a local guide reward or asks the server for a result,
 * then plays a countdown, the race, and the reward window in that order. After the reward window
 * closes, the player either leaves or is offered a paid retry while the server still reports
 * attempts left. A separate diamond bet raises the reward multiplier before a race.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;
using Config;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// Each show rebuilds the controller and assets, and each hide destroys them, so all per-race
    /// state lives between OnShowWnd and OnHideWnd.
    /// </summary>
    public sealed class UI_SpiritSportsWnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UITexture texBG;
        [SerializeField] private UITexture texModel;
        [SerializeField] private UITexture txChipIcon;
        [SerializeField] private GameObject chooseRoot;
        [SerializeField] private GameObject btnChoose1;
        [SerializeField] private GameObject btnChoose2;
        [SerializeField] private Transform[] beginPos;
        [SerializeField] private Transform endPos;
        [SerializeField] private Transform chooseTrans;
        [SerializeField] private GameObject btnOpenRightPanel;
        [SerializeField] private GameObject btnDoubleReward;
        [SerializeField] private UIAnimation.Actions.ActionRunner beginRunner;
        [SerializeField] private UITweener[] rightPanelTweeners;
        //物品获取奖励标示高亮偏移坐标
        public Vector3 ArrowOffsetPos;
        [SerializeField] private GameObject rewardLevelUpObj;
        [SerializeField] private UILabel lblrewardLevelUpPrices;
        [SerializeField] private UILabel lblCurrentRewardRatio;
        /// <summary>
        /// Starts as Pt, and RefreshPrices replaces it with the currency type from the sundry
        /// config before it is used for retry checks.
        /// </summary>
        private ClientData.MallCurrencyType payCurrencyType = ClientData.MallCurrencyType.MallCurrencyType_Pt;

        /// <summary>
        /// Reward multiplier from 1 to 5; it is 1-based, so the price for raising it is
        /// ratioPrices[count - 1].
        /// </summary>
        private int currentRewardLevelUpCount = 1; //当前奖励提升倍数

        private ImageAssetItem txAsset;
        private ImageAssetItem chipAsset;

        private SpiritSportsController gameCtrl;
        private uint spiritID;
        private List<RewardItemElem> listRewardItems = new List<RewardItemElem>();
        /// <summary>
        /// Counts successful races on the server path and selects the retry price in RefreshPrices.
        /// </summary>
        private int nowRunCount;
        private uint nowPrices;
        /// <summary>
        /// Parsed in Show from the spirit's catch-drop config and indexed by the current multiplier
        /// minus one.
        /// </summary>
        private int[] ratioPrices; //倍数对应价格
        /// <summary>
        /// Static because Create sets it before the window instance is shown; OnHideWnd clears it.
        /// </summary>
        private static bool isGuide;

        /// <summary>
        /// 1-based choice (1 or 2); the controller receives chooseIndex - 1.
        /// </summary>
        private int chooseIndex;
        private byte rewardLvl;
        /// <summary>
        /// Remaining paid attempts reported by the server; zero makes the window close after the
        /// reward.
        /// </summary>
        private byte leftCount;

        public static void Create(bool _isGuide,uint spriteID)
        {
            isGuide = _isGuide;
            UIManager.ShowUISync(UIFlag.ui_spirit,UIFlag.ui_spirit_sports,UIFlag.ui_spirit,false,spriteID);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_sports;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(btnChoose1).onClick = OnClickBtnChoose1;
            UIEventListener.Get(btnChoose2).onClick = OnClickBtnChoose2;
            UIEventListener.Get(btnOpenRightPanel).onClick = OnClickOpenRightPanel;
            UIEventListener.Get(btnDoubleReward).onClick = OnClickBtnDoubleReward;
            beginRunner.OnFinishedAllActionsEvent += OnFinshedBeginCountDown;

        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_Sprite_DoSportsMeetingRes>.AddListener("DoSportsMeetingRes",OnDoSportsMeetingRes);
            Messenger<GameMsg_S2C_Sprite_SportsBettingRes>.AddListener("SpiritSportsBettingRes",OnSportsBettingRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_Sprite_DoSportsMeetingRes>.RemoveListener("DoSportsMeetingRes",OnDoSportsMeetingRes);
            Messenger<GameMsg_S2C_Sprite_SportsBettingRes>.RemoveListener("SpiritSportsBettingRes",OnSportsBettingRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            currentRewardLevelUpCount = 1;
            chooseRoot.SetActive(true);
            chooseTrans.gameObject.SetActive(false);
            // ExData carries the spiritID passed to UIManager.ShowUISync in Create.
            spiritID = (uint) wndData.ExData;

            //BG tween reset
            for (int i = 0; i < rightPanelTweeners.Length; i++)
            {
                // The factor is set back to 0 so the panel starts closed, because
                // OnClickOpenRightPanel uses tweenFactor == 0 to decide between playing forward
                // and playing in reverse.
                rightPanelTweeners[i].tweenFactor = 0;
                rightPanelTweeners[i].enabled = false;
            }
            Show();

            // Called after Show because it reads ratioPrices, which Show fills; with the
            // multiplier at 1 it hides the multiplier label and shows the bet button priced at
            // ratioPrices[0].
            RefreshRatioPrices();
            
        }

        private void Show()
        {
            Item_t_spirit spiritConf = Config_t_spirit.Singleton.GetConfigById(spiritID);
            Item_t_item chipItem = Config_t_item.Singleton.GetConfig(spiritConf.f_SpiritChipID);
            chipAsset = new ImageAssetItem("ItemIcon/",chipItem.f_IconName,true);
            chipAsset.Load( () =>
            {
                txChipIcon.mainTexture = chipAsset.TexObject;
            });
            //赛马赶海模拟的倍数对应价格
            string[] ratioPrice = Config_t_spirit_catch_drop.Singleton
                .GetConfig(spiritConf.f_SpiritCatchDropID).f_SportsRatePrice.Split('|');
            ratioPrices = new int[ratioPrice.Length];
            for (int i = 0; i < ratioPrices.Length; i++)
            {
                // Example: a config value of "10|20|30|40" gives ratioPrices {10,20,30,40}, one
                // price per step from x1 up to x4.
                ratioPrices[i] = int.Parse(ratioPrice[i]);
            }
            txAsset = new ImageAssetItem("UI_BG/", "spirit_sportsgame", true);
            txAsset.Load(() =>
            {
                texBG.mainTexture = txAsset.TexObject;
            });
            SetActiveByRoot(true);

            // Anchored children of the background are re-anchored after the root is activated,
            // before the beginPos and endPos transforms are converted to screen points below.
            UIWidget[] widgets = texBG.GetComponentsInChildren<UIWidget>();
            for (int j = 0; j < widgets.Length; j++)
            {
                if (widgets[j].isAnchored)
                {
                    widgets[j].ResetAnchors();
                    widgets[j].UpdateAnchors();
                }
            }

            // The wait mask stays up until the controller calls onInitFinish.
            UIMessageMgr.ShowMsgWait(true,"");

            //坐标转换
            Vector3[] pos = new Vector3[beginPos.Length];
            for (int i = 0; i < beginPos.Length; i++)
            {
                pos[i] = UICamera.first.cachedCamera.WorldToScreenPoint(beginPos[i].position);
            }

            Vector3 endPostion = UICamera.first.cachedCamera.WorldToScreenPoint(endPos.position);

            GameObject ctrl = GameObject.Instantiate(CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("spiritsportsctrl.u", "SpiritSportsCtrl"));
            gameCtrl = ctrl.GetComponent<SpiritSportsController>();

            // The controller gets screen-space start and end points and the spirit's catch ID, and
            // signals onInitFinish when it is ready.
            gameCtrl.Init(pos,endPostion, spiritConf.f_SpiritCatchID,onInitFinish);
            // The model texture shows whatever the controller's camera renders into its target
            // texture.
            texModel.mainTexture = gameCtrl.ca.targetTexture;
            // The bundle is unloaded right after Instantiate, once the prefab instance exists.
            CSingleton<LoadLocalBundle>.Singleton.UnLoad("spiritsportsctrl.u");
            
            
            
        }
        
        private void RefreshRatioPrices()
        {
            // A multiplier of 1 hides the multiplier display; values 2 to 5 each choose their own
            // localized label.
            if (currentRewardLevelUpCount -1== 0)
            {
                rewardLevelUpObj.SetActive(false);
            }
            else
            {
                rewardLevelUpObj.SetActive(true);
                if (currentRewardLevelUpCount == 2)
                {
                    lblCurrentRewardRatio.text = Localization.Get("二倍");
                }
                else if (currentRewardLevelUpCount == 3)
                {
                    lblCurrentRewardRatio.text = Localization.Get("三倍");
                }
                else if (currentRewardLevelUpCount == 4)
                {
                    lblCurrentRewardRatio.text = Localization.Get("四倍");
                }
                else if (currentRewardLevelUpCount == 5)
                {
                    lblCurrentRewardRatio.text = Localization.Get("五倍");
                }
            }
            
          // At 5 the bet button is hidden because 5 is treated as the top multiplier; below that,
          // the label shows the price for the next step, for example count 2 shows ratioPrices[1].
          if (currentRewardLevelUpCount!=5)
            {
                btnDoubleReward.SetActive(true);

            lblrewardLevelUpPrices.text = ratioPrices[currentRewardLevelUpCount - 1].ToString();
            }
     
            else
            {
                btnDoubleReward.SetActive(false);
            }
        }
         
        private void RefreshPrices()
        {
            // The sundry entry's value is a '|'-separated price list indexed by run number, and
            // the entry also gives the currency to pay with.
            Item_t_sundry sundry = Config_t_sundry.Singleton.GetConfig(14);//14
            string[] value = sundry.f_Value.Split('|');
            // Past the end of the list the last price is reused; with "10|20|30", run 1 costs 10
            // and run 5 costs 30.
            if (nowRunCount - 1 >= value.Length)
            {
                nowPrices = uint.Parse(value[value.Length - 1]);
            }
            else
            {
                nowPrices = uint.Parse(value[nowRunCount - 1]);
            }
            
            payCurrencyType = (MallCurrencyType) sundry.f_CurrencyType;

            // OK leads to OnClickBoxOK (a retry), and Cancel leads to OnClickBoxClose (leave); the
            // message shows leftCount and nowPrices.
            Messenger<MsgBoxType,string,MallCurrencyType,Callback,Callback>.Broadcast("ShowMsgBoxAndCurrency",MsgBoxType.OKAndCancel,
                string.Format(Localization.Get("很遗憾，您支持的精灵未能在比赛中获胜，您还有[ff517a]{0}次[-]付费参与比赛的机会，是否支付[ff517a]{1}[-]####再次支持您喜爱的精灵?"),leftCount,nowPrices)
                ,payCurrencyType,OnClickBoxOK,OnClickBoxClose );
        }

        private void onInitFinish()
        {
            UIMessageMgr.ShowMsgWait(false, "");
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            texModel.mainTexture = null;
            if (gameCtrl != null)
            {
                // The controller's own Destroy runs before its GameObject is destroyed.
                gameCtrl.Destroy();

                GameObject.Destroy(gameCtrl.gameObject);
            }

            if (txAsset != null)
            {
                texBG.mainTexture = null;
                txAsset.Destroy();
                txAsset = null;
            }

            if (chipAsset != null)
            {
                txChipIcon.mainTexture = null;
                chipAsset.Destroy();
                chipAsset = null;
            }

            // Whenever the window hides, the client tells the server that catching has ended.
            CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();

            isGuide = false;
        }

        void Update()
        {
            if (gameCtrl != null)
            {
                // The controller does not update itself; it is ticked from the window's Update,
                // and the arrow is repositioned every frame to follow the chosen model.
                gameCtrl.Update();
                UpdateChooseArrowPos();
            }
        }
        
        private void UpdateChooseArrowPos()
        {
            if (chooseTrans.gameObject.activeSelf)
            {
                if (UICamera.first == null || UICamera.first.cachedCamera == null)
                {
                    return;
                }
                
                // The chosen model's screen position is converted back to UI world space, z is
                // flattened to 0, and then ArrowOffsetPos is added in local space.
                Vector3 worldPos = UICamera.first.cachedCamera.ScreenToWorldPoint(gameCtrl.GetModelScreenPos(chooseIndex - 1));
                worldPos.z = 0;
                chooseTrans.position = worldPos;
                chooseTrans.localPosition += ArrowOffsetPos;
            }
            
        }

        #region OnClick

        void OnClickBtnJoin(GameObject btnObj)
        {
            UIMessageMgr.ShowMsgWait(true,"");
        }

        void OnClickOpenRightPanel(GameObject go)
        {
            //动画反向
            for (int i = 0; i < rightPanelTweeners.Length; i++)
            {
                // Each tweener toggles on its own, so tweeners that end up at different factors
                // can move in opposite directions on the same click.
                if (rightPanelTweeners[i].tweenFactor == 0)
                {
                    rightPanelTweeners[i].PlayForward();
                }
                else
                {
                    rightPanelTweeners[i].PlayReverse();

                }
            }
        }

        void OnClickBtnDoubleReward(GameObject go)
        {
            // The price of the next multiplier step; at multiplier 1 this is ratioPrices[0].
            uint price = (uint) ratioPrices[currentRewardLevelUpCount-1];
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("花费{0}钻石，可增加掉落的碎片数量。是否继续？"),price.ToString()),MsgBoxCallBackOk);
        }

        private void MsgBoxCallBackOk()
        {
            uint price = (uint) ratioPrices[currentRewardLevelUpCount-1];
            // The bet is paid in diamonds no matter which currency the retry uses.
            if (currentRewardLevelUpCount <= ratioPrices.Length &&!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_Diamond, price))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("货币不足!"));
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true,"");
                // The requested multiplier sent is the current count; the server reply sets the
                // actual value.
                CSingleton<ClientSpirit>.Singleton.SendMsgSportsBetting((byte)currentRewardLevelUpCount);
            }
        }
        
        private void OnSportsBettingRes(GameMsg_S2C_Sprite_SportsBettingRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (res.m_nRes == 0)
            {
                //刷新倍率
                currentRewardLevelUpCount = res.m_nTimes;
                RefreshRatioPrices();
            }
            else
            {
                
                // The nonzero result code is used directly as the localization key for the tip.
                UIMessageMgr.ShowMessageTips(Localization.Get(res.m_nRes.ToString()));
            }
        }
        
        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnClickBtnChoose1(GameObject go)
        {
            ChooseOne(1);
        }

        private void OnClickBtnChoose2(GameObject go)
        {
            ChooseOne(2);
        }

        void ChooseOne(int _chooseIndex)
        {
            chooseIndex = _chooseIndex;
            chooseRoot.SetActive(false);
            chooseTrans.gameObject.SetActive(true);
            UpdateChooseArrowPos();

            if (isGuide)
            {
                // The guide path uses reward level 0, the configured guide reward, and no attempts
                // left, so after the reward the window closes without a retry offer.
                rewardLvl = 0;

                listRewardItems = new List<RewardItemElem>()
                {
                    GameHelper.ParseRewardItem(Config_t_game_config.Singleton.SpiritCityGuide_Reward)
                };
                leftCount = 0;
                
                // The empty mask blocks input through the countdown and the race; OnGameEndHandle
                // lifts it.
                UIMessageMgr.ShowMsgEmptyMask(true);
                // Betting is disabled once a race starts.
                btnDoubleReward.SetActive(false);
                beginRunner.Run();

            }
            else
            {
                UIMessageMgr.ShowMsgWait(true,"");
                CSingleton<ClientSpirit>.Singleton.SendMsgDoSportsMeeting();

            }
            
            
        }

        #endregion

        #region OnMessageFun

        private void OnDoSportsMeetingRes(GameMsg_S2C_Sprite_DoSportsMeetingRes res)
        {
            UIMessageMgr.ShowMsgWait(false,"");
            if (res.m_nRes == 0)
            {
                // Only successful server races count here, so the guide race never moves the retry
                // price index.
                nowRunCount += 1;
                rewardLvl = res.m_nRewardLv;
                listRewardItems = res.m_listItems;
                leftCount = res.m_nLeftCount;
                
                Debug.Log(string.Format("DoSportsMeeting Level:{0}, leftCount:{1}", rewardLvl, leftCount));
                UIMessageMgr.ShowMsgEmptyMask(true);
                btnDoubleReward.SetActive(false);
                beginRunner.Run();
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()));
                // On failure the window closes right after showing the error box.
                OnClickBtnClose(null);
            }
        }

        #endregion

        #region Anim
        

        //开始倒计时动画结束
        private void OnFinshedBeginCountDown()
        {
            beginRunner.Stop();
            // The race starts only after the countdown actions finish; the controller receives a
            // 0-based pick and the server's reward level.
            gameCtrl.BeginGame(chooseIndex - 1, rewardLvl, OnGameEndHandle);
        }

        private void OnGameEndHandle()
        {
            UIMessageMgr.ShowMsgEmptyMask(false);
            
            // The listener is added just before the reward window opens and removed in its
            // handler, so each race's close is handled exactly once.
            Messenger.AddListener("ItemRewardWndClose",OnRewardWndClose);
            
            // Shows the items chosen earlier: the guide reward or the server's m_listItems.
            UIManager.ShowUISync(UIFlag.ui_item_reward,UIFlag.ui_spirit_sports,listRewardItems);
        }

        private void OnRewardWndClose()
        {
            Messenger.RemoveListener("ItemRewardWndClose",OnRewardWndClose);
            
            // With no attempts left the window closes; otherwise the paid retry dialog appears.
            if (leftCount == 0)
            {
                OnClickBtnClose(null);
            }
            else
            {
                RefreshPrices();
            }
            
        }

        private void OnClickBoxClose()
        {
            OnClickBtnClose(null);
        }

        private void OnClickBoxOK()
        {
            // When the retry currency is short, a conversion tip window is offered; if CreateWnd
            // returns false, the OK callback runs right away instead.
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(payCurrencyType, nowPrices))
                {
                    if (!UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, PtToGemTipsCancelCallback, nowPrices))
                    {
                        PtToGemTipsOkCallback();
                    }
                    return;
                }
            
            // Puts the window back in its choosing state: models reset, choice buttons shown,
            // arrow hidden, bet display refreshed.
            gameCtrl.ResetModelPos();//resetPos
            chooseRoot.SetActive(true);
            chooseTrans.gameObject.SetActive(false);
            RefreshRatioPrices();
        }

        private void PtToGemTipsOkCallback()
        {
            //首先是充值次数的货币兑換
            uint orignalCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(payCurrencyType);

            // Example: a price of 100 with 35 on hand gives floor(65 / 10) = 6 diamonds to check.
            int needCount = Mathf.FloorToInt((nowPrices - orignalCount) / 10f);
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_Diamond, (uint) needCount))
            {
                // Not enough diamonds shows a message whose callback closes the window.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"),PtToGemTipsCancelCallback);
                return;
            }
            // With enough diamonds, the window returns to the choosing state the same way
            // OnClickBoxOK does.
            gameCtrl.ResetModelPos();//resetPos
            chooseRoot.SetActive(true);
            chooseTrans.gameObject.SetActive(false);
            RefreshRatioPrices();
        }

        private void PtToGemTipsCancelCallback()
        {
            // Cancelling the conversion tip ends the session by closing the window.
            OnClickBtnClose(null);
        }

        #endregion
    }
}
