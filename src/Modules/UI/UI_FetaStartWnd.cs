/*
 * Drives the start window for a god sacrifice stage: it shows the stage's dance mode, difficulty,
 * song, score progress, two reward lists and the stage ranking, and it sends normal or quick
 * sacrifice requests. Showing the window reads CurrGodSacrificeInfo from the ClientDanceRegiment
 * singleton, fills the labels and asks the server for the stage ranking. The ranking reply then
 * redraws the rank rows, tints the two buttons and checks whether a god or stage was finished
 * since the last recorded one. A click raises a wait indicator and sends a sacrifice request. A
 * successful normal reply builds dance parameters from the current room and starts the dance,
 * while a successful quick reply only refreshes progress and requests the ranking again.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using Dance;
using UnityEngine;
using UnityGMClient;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 卡登祭礼开始
    /// </summary>
    public sealed class UI_FetaStartWnd : UI_GuardianAngleParentWnd
    {
        #region UI相关

        [SerializeField] private UITexture texBG;
        [SerializeField] private GameObject quickFetaBtn;
        [SerializeField] private GameObject fetaBtn;
        [SerializeField] private UISprite modelSpr;
        [SerializeField] private UILabel songNameLbl;
        [SerializeField] private UILabel fetaDegreeLbl;
        [SerializeField] private UISprite fetaDegreeSpr;
        [SerializeField] private UILabel fetaDegreePercentLbl;
        [SerializeField] private UILabel diffLevelLbl;
        [SerializeField] private UIGrid fetaRewardGrid;
        [SerializeField] private UIGrid overFetaRewardGrid;
        /// <summary>
        /// Its RefreshLeftTimes is called on every show and after each successful sacrifice reply.
        /// </summary>
        [SerializeField] private BuyFetaTimesCtrl timesCtrl;
        /// <summary>
        /// Reward item controllers created under overFetaRewardGrid; RefreshRewardInfo appends to
        /// this list and reuses its entries on later shows.
        /// </summary>
        private List<GoodsItemCtrl> goodsFinished = new List<GoodsItemCtrl>();
        /// <summary>
        /// Same role for fetaRewardGrid, which is filled from the per-attempt reward string.
        /// </summary>
        private List<GoodsItemCtrl> goodsFeta = new List<GoodsItemCtrl>();
        [SerializeField] private UITexture noPlayerTex;
        [SerializeField] private GameObject rankPlayerNode;
        /// <summary>
        /// Fixed ranking slots; RefreshRankList fills at most this many entries, however long the
        /// server's list is.
        /// </summary>
        [SerializeField] private StageRankItemCtrl[] rankItemArray;

        #endregion

        /// <summary>
        /// Filled once in InitWndOnStart; GetRandomScene is the only reader.
        /// </summary>
        private List<Item_t_scene> m_danceScenes; //记录所有舞曲场地
        private Item_t_god_sacrifice sacrificeCfg;

        /// <summary>
        /// Set from the stage config's f_Pattern in ShowInfo and used to build the mode sprite
        /// name.
        /// </summary>
        private eDanceGameMode CurrGameModel;
        /// <summary>
        /// Background loader, created lazily by ShowBG and destroyed and nulled in OnHideWnd, so
        /// each show after a hide loads it again.
        /// </summary>
        private ImageAssetItem assetItem;
        /// <summary>
        /// The two button sprites are fetched on first use in SetFetaBtnStatus and
        /// SetQuickFetaBtnStatus and cached here.
        /// </summary>
        private UISprite fetaBtnSpr;
        private UISprite quickFetaBtnSpr;

        /// <summary>
        /// Loader for the empty-ranking picture, created lazily in RefreshRankList and released in
        /// OnHideWnd.
        /// </summary>
        private ImageAssetItem noPlayerAssetItem;

        /// <summary>
        /// Written by SendMsgFate and read by FetaRes to choose between entering the dance and
        /// requesting the ranking again; only the latest request kind is kept.
        /// </summary>
        private bool isQuickFeta;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_start_feta; }
        }

        /// <summary>
        /// Releases both loaded textures, drops the loaders and clears the UITexture slots that
        /// showed them.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (null != assetItem)
            {
                assetItem.Destroy();
                assetItem = null;
                texBG.mainTexture = null;
            }

            if (null != noPlayerAssetItem)
            {
                noPlayerAssetItem.Destroy();
                noPlayerAssetItem = null;
                noPlayerTex.mainTexture = null;
            }
        }

        /// <summary>
        /// Hooks the two buttons once per window instance, then attaches SafeArea components to
        /// anchors found by path; the paths must match the prefab hierarchy, since Transform.Find
        /// returns null for an absent path.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(fetaBtn).onClick = OnClickFetaBtn;
            UIEventListener.Get(quickFetaBtn).onClick = OnClickQuickFetaBtn;

            SafeArea.AddComponent(this.transform.Find("Panel/AnchorR"), ESafeArea.Right, null, false);
            SafeArea.AddComponent(this.transform.Find("Panel/AchorL"), ESafeArea.Left, null, false);
            SafeArea.AddComponent(this.transform.Find("Panel/AchorTL"), ESafeArea.Left, null, false);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"),
                ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" }, false);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            // Scans every scene config through its dictionary enumerator and keeps those whose
            // f_SceneType equals 2.
            m_danceScenes = new List<Item_t_scene>();
            Dictionary<uint, Item_t_scene>.Enumerator scenes = Config_t_scene.Singleton.configDic.GetEnumerator();
            while (scenes.MoveNext())
            {
                uint sceneType = scenes.Current.Value.f_SceneType;
                if (sceneType == 2)
                {
                    m_danceScenes.Add(scenes.Current.Value);
                }
            }
        }

        #region message
        /// <summary>
        /// Each listener added here has a matching RemoveListener in RemoveMessage with the same
        /// message name and method; both lists must change together.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_God_SacrificeRes>.AddListener("God_SacrificeRes", FetaRes);
            Messenger<GameMsg_S2C_God_SyncSacrificeInfo>.AddListener("God_SyncSacrificeInfo", SyncSacrificeInfo);
            Messenger.AddListener("GetStageRankRes", GetStageRankRes);
            Messenger<ERequestToStartRes>.AddListener(ClientRoom.str_CallbackRequestToStartRes, RoomStartHandle);
            Messenger.AddListener("BuyFetaTimesRes", BuyFetaTimesRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_God_SacrificeRes>.RemoveListener("God_SacrificeRes", FetaRes);
            Messenger<GameMsg_S2C_God_SyncSacrificeInfo>.RemoveListener("God_SyncSacrificeInfo", SyncSacrificeInfo);
            Messenger.RemoveListener("GetStageRankRes", GetStageRankRes);
            Messenger<ERequestToStartRes>.RemoveListener(ClientRoom.str_CallbackRequestToStartRes, RoomStartHandle);
            Messenger.RemoveListener("BuyFetaTimesRes", BuyFetaTimesRes);
        }
        #endregion

        /// <summary>
        /// Background first, then info; ShowInfo starts the ranking request whose reply sets the
        /// final button state.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ShowBG();
            ShowInfo();
        }

        private void ShowBG()
        {
            if (null == assetItem)
            {
                assetItem = new ImageAssetItem("UI_BG/", "IdolCompeteBg");
            }

            // The callback assigns the texture only when loading finishes, so texBG can stay empty
            // for a moment.
            assetItem.Load(() => { texBG.mainTexture = assetItem.TexObject; });
        }

        /// <summary>
        /// The no-player picture, rank node and all rank rows are hidden before the request, so
        /// rows from an earlier showing don't appear until the reply arrives. When
        /// CurrGodSacrificeInfo is null only these resets run, and GetStageRank sends nothing.
        /// </summary>
        private void ShowInfo()
        {
            NGUITools.SetActive(noPlayerTex.cachedGameObject, false);
            NGUITools.SetActive(rankPlayerNode, false);
            HideAllRankItem();
            GetStageRank();
            timesCtrl.RefreshLeftTimes();

            if (CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo != null)
            {
                var info = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo;
                //当前祭祀信息
                sacrificeCfg = Config_t_god_sacrifice.Singleton.GetConfig(info.m_nStageID);
                if (sacrificeCfg != null)
                {
                    // f_Pattern is cast straight to the enum; the sprite name uses the enum's
                    // ToString, so a defined mode gives "<member name>_small" and an undefined
                    // value gives its number.
                    CurrGameModel = (eDanceGameMode)sacrificeCfg.f_Pattern;
                    modelSpr.spriteName = string.Format("{0}_small", CurrGameModel);
                    // Difficulties 1, 2 and 3 map to the three localization keys; any other value
                    // leaves the label's earlier text.
                    if (sacrificeCfg.f_Difficulty == 1)
                    {
                        diffLevelLbl.text = Localization.Get("简单");
                    }
                    else if (sacrificeCfg.f_Difficulty == 2)
                    {
                        diffLevelLbl.text = Localization.Get("普通");
                    }
                    else if (sacrificeCfg.f_Difficulty == 3)
                    {
                        diffLevelLbl.text = Localization.Get("困难");
                    }

                    // Per-attempt rewards (f_EveryReward_D, isFinish false) go to fetaRewardGrid;
                    // stage completion rewards (the default true) go to overFetaRewardGrid.
                    RefreshRewardInfo(sacrificeCfg, fetaRewardGrid, ref goodsFeta, false);
                    RefreshRewardInfo(sacrificeCfg, overFetaRewardGrid, ref goodsFinished);
                }

                // The song lookup doesn't depend on the stage config, so it runs even when that
                // config is missing.
                Item_t_music music = Config_t_music.Singleton.GetConfigById(info.m_nMusicID);
                if (music != null)
                {
                    songNameLbl.text = music.f_Name;
                }

                RefreshDegree();
            }
        }

        /// <summary>
        /// Shows score against target as text, a fill bar and a whole-number percentage; it
        /// dereferences CurrGodSacrificeInfo without a check, so callers run it only when that info
        /// exists.
        /// </summary>
        private void RefreshDegree()
        {
            uint currScore = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nScore;
            uint totalScore = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nTarget;
            fetaDegreeLbl.text = string.Format("{0}/{1}", currScore, totalScore);

            // A score and target of 0 give 0/0, which is NaN; the comparison below is then false
            // and the label shows "0%".
            double percent = Convert.ToDouble(currScore) / Convert.ToDouble(totalScore);
            fetaDegreeSpr.fillAmount = (float)(Convert.ToDouble(currScore) / Convert.ToDouble(totalScore));
            if (percent > 0)
            {
                // The percentage is truncated, not rounded: 1234 of 5000 gives 24.68, formatted
                // "24.680000", shown as "24%"; 4999 of 5000 shows "99%".
                string b = (percent * 100).ToString("0.000000");
                if (b.Contains("."))
                {
                    fetaDegreePercentLbl.text = b.Substring(0, b.IndexOf(".")) + "%";
                }
            }
            else
            {
                fetaDegreePercentLbl.text = "0%";
            }
        }

        /// <summary>
        /// Tints each button white when its click would send a request and black otherwise, using
        /// the same conditions as the click handlers.
        /// </summary>
        private void RefresnFetaBtnsStatus()
        {
            Color fetaBtnColor = CSingleton<ClientDanceRegiment>.Singleton.HasGodFetaTimes ? Color.white : Color.black;
            SetFetaBtnStatus(fetaBtnColor);

            Color quickFetaCol = CSingleton<ClientDanceRegiment>.Singleton.HasGodFetaTimes && CSingleton<ClientDanceRegiment>.Singleton.hadFetaCurrStage ? Color.white : Color.black;
            SetQuickFetaBtnStatus(quickFetaCol);
        }

        private void SetFetaBtnStatus(Color col)
        {
            if (null == fetaBtnSpr)
            {
                fetaBtnSpr = fetaBtn.GetComponent<UISprite>();
            }

            // Besides the tint, the feta button swaps its sprite between the two backgrounds on
            // the same condition.
            fetaBtnSpr.spriteName = CSingleton<ClientDanceRegiment>.Singleton.HasGodFetaTimes ? "new/bg_btn_2" : "new/bg_btn_1";
            fetaBtnSpr.color = col;
        }

        private void SetQuickFetaBtnStatus(Color col)
        {
            if (null == quickFetaBtnSpr)
            {
                quickFetaBtnSpr = quickFetaBtn.GetComponent<UISprite>();
            }

            quickFetaBtnSpr.color = col;
        }

        /// <summary>
        /// Hides every existing child, creates only the item controllers still missing, then shows
        /// one reward per controller in order and repositions the grid; goodList must be the list
        /// tied to this grid.
        /// </summary>
        private void RefreshRewardInfo(Item_t_god_sacrifice cfg, UIGrid grid, ref List<GoodsItemCtrl> goodList, bool isFinish = true)
        {
            if (cfg != null && null != grid)
            {
                if (grid.transform.childCount > 0)
                {
                    NGUITools.SetActiveChildren(grid.gameObject, false);
                }

                // isFinish picks the stage completion string; false picks the per-attempt string.
                var rwdString = isFinish ? cfg.f_StageFinishRewards : cfg.f_EveryReward_D;
                List<GameHelper.RewardItem> rewards = GameHelper.ParseRewards(rwdString);
                // Only the shortfall is created: with 3 children and 5 rewards, 2 new items; with
                // more children than rewards, len is negative and nothing is created.
                for (int i = 0, len = rewards.Count - grid.transform.childCount; i < len; ++i)
                {
                    GoodsItemCtrl itemCtrl = GoodsItemCtrl.Create(grid.gameObject);
                    goodList.Add(itemCtrl);
                    itemCtrl.SetScale(GoodsItemCtrl.minScale);
                }


                // Shows the first Min(rewards, controllers) entries; controllers past the reward
                // count stay hidden from the step above.
                for (int i = 0, len = Mathf.Min(rewards.Count, goodList.Count); i < len; ++i)
                {
                    goodList[i].Show(rewards[i]);
                }

                grid.Reposition();
            }
        }

        /// <summary>
        /// A click on a black-tinted button does nothing, because this check matches the tint rule.
        /// </summary>
        private void OnClickFetaBtn(GameObject go)
        {
            if (CSingleton<ClientDanceRegiment>.Singleton.HasGodFetaTimes)
                SendMsgFate(false, CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
        }

        /// <summary>
        /// Quick sacrifice also needs hadFetaCurrStage, matching the quick button's tint rule.
        /// </summary>
        private void OnClickQuickFetaBtn(GameObject go)
        {
            if (CSingleton<ClientDanceRegiment>.Singleton.HasGodFetaTimes && CSingleton<ClientDanceRegiment>.Singleton.hadFetaCurrStage)
                SendMsgFate(true, CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
        }

        private void HideAllRankItem()
        {
            for (int i = 0, len = rankItemArray.Length; i < len; ++i)
            {
                rankItemArray[i].Hide();
            }
        }

        /// <summary>
        /// An empty ranking loads the placeholder picture; otherwise the first rankCount slots are
        /// filled and the rest stay hidden from HideAllRankItem.
        /// </summary>
        private void RefreshRankList()
        {
            int rankCount = Mathf.Min(rankItemArray.Length, CSingleton<ClientDanceRegiment>.Singleton.StageRankList.Count);
            if (rankCount <= 0)//没有排名
            {
                if (null == noPlayerAssetItem)
                {
                    noPlayerAssetItem = new ImageAssetItem("UI_BG/", "dabai_xiaohuli_1");
                }

                noPlayerAssetItem.Load(() => { noPlayerTex.mainTexture = noPlayerAssetItem.TexObject; });
            }
            else
            {
                for (int i = 0; i < rankCount; ++i)
                {
                    rankItemArray[i].ShowInfo(CSingleton<ClientDanceRegiment>.Singleton.StageRankList[i]);
                }
            }

            // Exactly one of the placeholder and the rank node ends up visible.
            NGUITools.SetActive(noPlayerTex.cachedGameObject, rankCount <= 0);
            NGUITools.SetActive(rankPlayerNode, rankCount > 0);
        }

        private void GetStageRank()
        {
            // Sends only when this window is showing and stage info exists; otherwise no reply
            // comes, so the ranking, button tints and tips aren't refreshed.
            if (UIManager.IsUIShowing(UIFlag) && CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo != null)
            {
                GameMsg_C2S_God_GetStageInfo msg = new GameMsg_C2S_God_GetStageInfo();
                msg.m_nStageID = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID;
                CSingleton<ClientDanceRegiment>.Singleton.SendMsg_GetStageRank(msg);
            }
        }

        /// <summary>
        /// Reply to the ranking request: rows, then button tints, then the god and stage completion
        /// check.
        /// </summary>
        private void GetStageRankRes()
        {
            RefreshRankList();
            RefresnFetaBtnsStatus();
            ShowTips();
        }

        /// <summary>
        /// Records the current god and stage before sending, so ShowTips later compares against the
        /// stage being played. The wait indicator raised here is lowered in FetaRes.
        /// </summary>
        private void SendMsgFate(bool isQuick, ushort stageId)
        {
            if (CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo != null)
            {
                CSingleton<ClientDanceRegiment>.Singleton.RefreshGodFeteStart(CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID,
                    CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);

                isQuickFeta = isQuick;
                UIMessageMgr.ShowMsgWait(true, "");
                GameMsg_C2S_God_Sacrifice msg = new GameMsg_C2S_God_Sacrifice();
                msg.isQuick = isQuick;
                msg.m_nStageID = stageId;
                CSingleton<ClientDanceRegiment>.Singleton.SendMsgGod_Sacrifice(msg);
            }
        }

        /// <summary>
        /// 判断当前的神以及阶段奖励
        /// </summary>
        private void ShowTips()
        {
            // With nothing recorded yet, it only stores the current god and stage; messages appear
            // on a later ranking reply once the ids differ.
            if (CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData == null)
            {
                //存储当前神的ID和阶段
                CSingleton<ClientDanceRegiment>.Singleton.RefreshGodFeteStart(
                    CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID,
                    CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
            }
            else
            {
                // A changed god means the recorded god was finished: its name, read from the
                // stored godId before it is overwritten, goes into the message, then the record is
                // updated.
                if (CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.CheckIsNewGod(CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID))
                {
                    Item_t_god godConfig = Config_t_god.Singleton.GetConfig(CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.godId);
                    if (godConfig != null)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(
                            string.Format(Localization.Get("FinishAllGodStage"), godConfig.f_GodName));
                    }
                    //存储当前神的ID和阶段
                    CSingleton<ClientDanceRegiment>.Singleton.RefreshGodFeteStart(
                        CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID,
                        CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
                    // After a god is finished, switches to the guardian angle and feta windows.
                    UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_feta, UIFlag.none, true, null, m_UIID);
                }
                else if (CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.CheckIsNewStage(CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID))
                {
                    // A new stage that follows the god's last stage is treated like a finished
                    // god.
                    if (CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.CheckIsCurrGodLastStage())
                    {
                        Item_t_god godConfig = Config_t_god.Singleton.GetConfig(CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.godId);
                        if (godConfig != null)
                        {
                            UIMessageMgr.ShowMessageBoxOnlyOK(
                                string.Format(Localization.Get("FinishAllGodStage"), godConfig.f_GodName));
                        }
                        //存储当前神的ID和阶段
                        CSingleton<ClientDanceRegiment>.Singleton.RefreshGodFeteStart(
                            CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID,
                            CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
                        UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_feta, UIFlag.none, true, null, m_UIID);
                    }
                    else
                    {
                        // Otherwise only a stage was finished; the stored stageId still names that
                        // stage, so its dance mode name fills the message.
                        Item_t_god_sacrifice stageConfig = Config_t_god_sacrifice.Singleton.GetConfig(CSingleton<ClientDanceRegiment>.Singleton.FeteStartTmpData.stageId);
                        if (stageConfig != null)
                        {
                            string typeName = Localization.Get(((eDanceGameMode)stageConfig.f_Pattern).ToString());
                            UIMessageMgr.ShowMessageBoxOnlyOK(
                                string.Format(Localization.Get("FinishGodStage"), typeName));
                        }
                        //存储当前神的ID和阶段
                        CSingleton<ClientDanceRegiment>.Singleton.RefreshGodFeteStart(
                            CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID,
                            CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nStageID);
                    }
                }
            }
        }

        /// <summary>
        /// Lowers the wait indicator first; a nonzero code shows the tip whose id is that code as
        /// text, and nothing else is refreshed.
        /// </summary>
        private void FetaRes(GameMsg_S2C_God_SacrificeRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (!res.m_nMsgCode.Equals(0u))
            {
                UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
            }
            else
            {
                RefresnFetaBtnsStatus();
                RefreshDegree();
                timesCtrl.RefreshLeftTimes();

                // Normal sacrifice enters the dance directly; quick requests the ranking, whose
                // reply updates rows, tints and tips.
                if (!isQuickFeta)
                {
                    EnterDanceRoom();
                }
                else
                {
                    GetStageRank();
                }
            }
        }

        /// <summary>
        /// Any sync redraws the whole info panel and sends a new ranking request.
        /// </summary>
        private void SyncSacrificeInfo(GameMsg_S2C_God_SyncSacrificeInfo msg)
        {
            ShowInfo();
        }

        /// <summary>
        /// On failure, the message box text is the localization of the enum member name.
        /// </summary>
        private void RoomStartHandle(ERequestToStartRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (res == ERequestToStartRes.eStartRes_Success)
            {
                EnterDanceRoom();
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
            }
        }

        /// <summary>
        /// Creates the temporary settlement record, marks the room as entering a dance, builds a
        /// single-player DanceParameter from the room's chosen song, scene, level and boss, stops
        /// the background music and starts the dance.
        /// </summary>
        private void EnterDanceRoom()
        {
            CSingleton<ClientDanceRegiment>.Singleton.CreateTmpGodFetaSettlement();

            ClientRoomInfo currRoomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            currRoomInfo.isEnterDance = true;
            currRoomInfo.ResetAllDancersWaiteState();

            DanceParameter _danceParameter = new DanceParameter();
            _danceParameter.MusicID = currRoomInfo.chooseSongId;
            _danceParameter.DancePlayerDataList.Clear();
            _danceParameter.DancePlayerDataList.Add(CSingleton<ClientRoom>.Singleton.GetSelfRoomData());

            // The scene config comes from the room's chosen scene id, not from m_danceScenes.
            Item_t_scene item_t_scene = Config_t_scene.Singleton.GetConfig((uint)currRoomInfo.chooseSceneId);
            _danceParameter.StageName = item_t_scene.f_Resources;

            _danceParameter.CameraEffects = item_t_scene.f_CameraEffects;
            _danceParameter.difficulty = (byte)currRoomInfo.chooseGameLevel;
            _danceParameter.BossId = currRoomInfo.bossId;

            _danceParameter.gameType = eDanceGameType.Common;
            // The room's game type is set to the parameter's value so both agree.
            CSingleton<ClientRoom>.Singleton.currDanceGameType = _danceParameter.gameType;

            AudioManager.Stop(eAudioChannel.BGM);

            // Every room value has been read into the parameter before QuitRoom is called.
            AppInterface.RoomModule.QuitRoom();
            AppInterface.DanceModule.StartDance(currRoomInfo.chooseGameMode, _danceParameter);
        }

        private Item_t_scene GetRandomScene()
        {
            // Random.Range with int bounds excludes the upper bound, so the index falls in 0 to
            // Count-1.
            int index = UnityEngine.Random.Range(0, m_danceScenes.Count);
            return m_danceScenes[index];
        }

        /// <summary>
        /// A purchase changes HasGodFetaTimes, so the button tints are recomputed.
        /// </summary>
        private void BuyFetaTimesRes()
        {
            RefresnFetaBtnsStatus();
        }
    }
}
