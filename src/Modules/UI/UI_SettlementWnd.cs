/*
 * Shows the end-of-dance result screen. On show it takes a SettlementInfo from the window data and
 * sorts its player list. It then loads either the local player's model (or a baby model in baby
 * view) or, in couple dances, both teammates' models. Only after loading finishes does it fill in
 * the grade, win/lose, rewards, daily limits and per-dancer rows, and then play the result
 * animation and sound. Control runs OnShowWnd, then LoadEfCallback, then one of two coroutines
 * started on GameDefine.Mono, then ShowInfo, then PlayChaAnim. Everything created while showing is
 * released in OnHideWnd, and the back button hides the window and finishes the dance.
 */
using ClientData;
using Common;
using Common.Messenger;
using Dance;
using System;
using System.Collections;
using System.Collections.Generic;
using UIAnimation.Actions;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// ShowInfo, OnToggleChange and OnClickGoBackBtn are virtual, so a derived window can change
    /// the display, the share-toggle broadcast or the back action without touching the loading
    /// chain.
    /// </summary>
    public class UI_SettlementWnd : UIWndBase
    {
        /// <summary>
        /// Displays the rendered character. Its TargetPlayer is bound to playerMode1 once loaded.
        /// In baby view a UI_BabyTexture component is added to its GameObject, and OnHideWnd
        /// removes it again.
        /// </summary>
        [SerializeField]
        UICharacterTextureCtrl characterTexCtrl;
        [SerializeField]
        protected GameObject m_GoBackBtn; // 返回按钮
        [SerializeField]
        protected UISprite m_SelfLevelSp; // 玩家等级   

        [SerializeField]
        protected UISprite m_WinLoseSp; // 胜利或失败
        [SerializeField]
        private GameObject m_RewardNode; // 全部奖励Node
        [SerializeField]
        private UILabel m_GoldLbl; // 金钱奖励
        [SerializeField]
        private UILabel m_ExpLbl; // 经验奖励
        /// <summary>
        /// Only rewardList entries at index 0 and 1 get a slot; later entries still clear noReward
        /// but are not displayed.
        /// </summary>
        [SerializeField]
        private UISprite m_Reward01Sp; // 部件奖励
        [SerializeField]
        private UISprite m_Reward02Sp; // 部件奖励
        [SerializeField]
        private UIGrid m_DacnersGrid;
        /// <summary>
        /// Dancer rows, each expected to carry a UI_SettlementCellInfo. ShowInfo fills them in the
        /// sorted listPlayer order, and OnShowWnd/OnHideWnd add and remove their listeners.
        /// </summary>
        [SerializeField]
        protected GameObject[] m_DancersArray;
        [SerializeField]
        private UISprite m_SpriteBack;
        [SerializeField]
        protected UIToggle m_Toggle;    //是否分享
        [SerializeField]
        UIAnimation.Actions.ActionRunner m_actionRunner;
        [SerializeField]
        GameObject m_RewardRoot;
        /// <summary>
        /// Shown instead of m_RewardRoot when noReward stays true, that is, no reward entries and
        /// every daily total at or above its limit.
        /// </summary>
        [SerializeField]
        UILabel m_LblUpperLimitTips;
        /// <summary>
        /// These three labels show each daily total as current/limit and turn red once the limit
        /// read from system config is reached.
        /// </summary>
        [SerializeField]
        UILabel m_LblGoldUpperLimit;
        [SerializeField]
        UILabel m_LblExpUpperLimit;
        [SerializeField]
        UILabel m_LblCoupleUpperLimit;

        [SerializeField]
        GameObject commonRewardNode;//普通奖励节点
        [SerializeField]
        UILabel idolCallLbl;//显示偶像的应援数
        [SerializeField]
        UILabel fetaDegreeLbl;//女神养成进度数值
        [SerializeField]
        UISprite fetaDegreeSpr;//女神养成进度控制进度条(填充式)
        [SerializeField]
        UILabel fetaPercentLbl;//女神养成进度数值(百分比)
        [SerializeField]
        GameObject fetaNode;//女神养成节点

        /// <summary>
        /// Parent for the effect instantiated from SEffectAsset in ShowSPerfect; m_EffectLower is
        /// the parent for the second effect.
        /// </summary>
        [SerializeField]
        GameObject m_EffectLevelRoot;
        [SerializeField]
        GameObject m_EffectLower;




        ImageAssetItem m_ImageAssetItem;



        /// <summary>
        /// Assigned from wndData.ExData in OnShowWnd and read by every later step of the display
        /// chain, including the coroutines.
        /// </summary>
        protected SettlementInfo m_SettlementInfo;
        /// <summary>
        /// In solo mode this is the local player's model. In couple mode it is the teammate with
        /// the lower rank value and playerMode2 is the other one. Both are destroyed through
        /// PlayerManager in OnHideWnd.
        /// </summary>
        private NewPlayer.UIPlayer playerMode1;
        private NewPlayer.UIPlayer playerMode2;
        /// <summary>
        /// Used instead of playerMode1 when the room data is in baby view; PlayChaAnim animates
        /// whichever of the two is non-null.
        /// </summary>
        private Baby.Baby babyMode;
        /// <summary>
        /// Effect assets are loaded once per show (ShowSPerfect skips loading while these are set)
        /// and are destroyed and nulled in OnHideWnd so the next show can load them again.
        /// </summary>
        private EffectAssetItem SEffectAsset;
        private EffectAssetItem lowerEffectAsset;

        /// <summary>
        /// Prefab instances created in the asset load callbacks; OnHideWnd destroys them before
        /// destroying their assets.
        /// </summary>
        GameObject EffectObj_S;
        GameObject EffectLower;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_settlement;
        }

        /// <summary>
        /// Wires the back button and share toggle once at start. Per-show listeners for the dancer
        /// cells are handled separately in OnShowWnd and OnHideWnd.
        /// </summary>
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(m_GoBackBtn).onClick = OnClickGoBackBtn;
            EventDelegate.Add(m_Toggle.onChange, OnToggleChange);
        }

        /// <summary>
        /// Broadcasts the toggle's current value under "OnSettlementToggle" each time it changes;
        /// this class does not listen for it itself.
        /// </summary>
        protected virtual void OnToggleChange()
        {
            Messenger<bool>.Broadcast("OnSettlementToggle", m_Toggle.value);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Each show registers listeners on every dancer cell, and OnHideWnd removes them in
            // the same loop, so registrations do not pile up across shows.
            if (m_DancersArray != null)
            {
                int nLength = m_DancersArray.Length;
                for (int i = 0; i < nLength; i++)
                {
                    UI_SettlementCellInfo cellInfoUi = m_DancersArray[i].GetComponent<UI_SettlementCellInfo>();
                    if (null != cellInfoUi)
                    {
                        cellInfoUi.AddListener();
                    }
                }
            }

            if (null != wndData)
            {
                // The window expects ExData to be a SettlementInfo. Sorting here fixes the order
                // in which ShowInfo assigns players to dancer rows.
                m_SettlementInfo = wndData.ExData as SettlementInfo;
                m_SettlementInfo.SortPlayerList();

                // During the novice guide in a StarBoss game the result is forced to a win, so the
                // win sprite, win animation and win sound are shown.
                if (NoviceGuide.IsRunning && AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.StarBoss)
                {
                    m_SettlementInfo.isWin = true;
                }
            }

            // Only starts model loading; the rest of the display is filled in from the loading
            // coroutines once models are ready.
            LoadEfCallback();
        }

        /// <summary>
        /// Starts the window's configured UI animation actions once it is ready to show.
        /// </summary>
        public override void OnReadShow()
        {
            m_actionRunner.Run();
        }

        //加载资源
        void LoadEfCallback()
        {
            // The solo branch dresses the player in the currently equipped clothes minus nulls and
            // Vehicle third-type items. OnShowCoupleModelAsync re-enters here after clearing
            // isCoupleDance when it finds fewer than two teammates.
            if (m_SettlementInfo.isCoupleDance)
            {
                GameDefine.Mono.StartCoroutine(OnShowCoupleModelAsync());
            }
            else
            {
                List<ClientItemData> listEquipClothes = new List<ClientItemData>();

                List<ClientItemData> listEquip = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
                for (int i = 0; i < listEquip.Count; i++)
                {
                    if (listEquip[i] != null && listEquip[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Vehicle) == false)
                        listEquipClothes.Add(listEquip[i]);
                }
                GameDefine.Mono.StartCoroutine(OnShowModelAsync(listEquipClothes));
            }
        }

        /// <summary>
        /// Shows a wait indicator, loads the baby or player model, then hides the indicator and
        /// calls ShowInfo. In both branches ShowInfo runs only after loading has finished.
        /// </summary>
        IEnumerator OnShowModelAsync(List<ClientItemData> listEquip)
        {
            UIMessageMgr.ShowMsgWait(true);
            bool isLoad = false;
            RoomPlayerData playerData = CSingleton<ClientRoom>.Singleton.GetSelfRoomData();
            // Baby view adds a UI_BabyTexture to characterTexCtrl's object, sizes its texture to
            // the baby renderer's image size, and creates the model from the room baby's model ID
            // and cloth types.
            if (playerData.IsBabyView)
            {
                var texAgent = this.characterTexCtrl.gameObject.AddComponent<UI_BabyTexture>();
                texAgent.CreateBabyRenderer();
                texAgent.UITextureObj.aspectRatio = 1;
                texAgent.UITextureObj.width = UIBabyImageRenderer.ImageWidth;
                texAgent.UITextureObj.height = UIBabyImageRenderer.ImageHeight;

                babyMode = texAgent.BabyRenderer.CreateModel(playerData.roomBaby.m_nModelID, playerData.roomBaby.m_listCothType);

                // Waits until the model and its costumes have loaded, plus one extra frame, before
                // turning the ride state off.
                while (!babyMode.IsLoadComplete || babyMode.IsLoadingCostumes)
                {
                    yield return null;
                }
                yield return null;
                babyMode.ChangeRideState(false);
                isLoad = true;
            }
            else
            {
                // The mount model is hidden when the leading spirit uses its SpiritMount skill and
                // shown otherwise, including when there is no leading spirit.
                var isShowMountModel = true;
                if (CSingleton<ClientSpirit>.Singleton.LeadingSpirit != null && CSingleton<ClientSpirit>.Singleton.LeadingSpirit.IsUseSkillByType(eSpiritSkillType.SpiritMount))
                {
                    isShowMountModel = false;
                }
                // Loads asynchronously. The callback stores the model, gives it a camera, binds it
                // to characterTexCtrl and sets isLoad, which ends the wait loop below.
                AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, listEquip, (result) =>
                {
                    isLoad = true;
                    playerMode1 = result;
                    playerMode1.CreateRoleCamera();
                    this.characterTexCtrl.TargetPlayer = playerMode1;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, isShowMountModel, true, true);

                while (!isLoad)
                {
                    yield return null;
                }
            }
            UIMessageMgr.ShowMsgWait(false);
            ShowInfo();
        }

        /// <summary>
        /// Finds the local player's entry by role ID, then every entry with the same team color.
        /// With two or more, the list is sorted by ascending rank, so ranks 2 and 1 become [1, 2]
        /// and rank 1 is loaded as playerMode1. With fewer than two, it falls back to solo display.
        /// </summary>
        IEnumerator OnShowCoupleModelAsync()
        {
            //双人舞时显示两个角色
            SettlementPlayer selfSett = m_SettlementInfo.listPlayer.Find((s) =>
            {
                return s.playerData.roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            });

            List<SettlementPlayer> teamListPlayer = m_SettlementInfo.listPlayer.FindAll((s) =>
            {
                return s.playerData.TeamColor == selfSett.playerData.TeamColor;
            });
            if (teamListPlayer.Count >= 2)
            {
                UIMessageMgr.ShowMsgWait(true);
                teamListPlayer.Sort((s1, s2) =>
                {
                    return s1.rank.CompareTo(s2.rank);
                }
                );
                RoomPlayerData playerData1 = teamListPlayer[0].playerData;
                RoomPlayerData playerData2 = teamListPlayer[1].playerData;
                // Each teammate's equipment IDs are turned into item data; IDs for which
                // CreateItem returns null are skipped.
                List<ClientItemData> equipList1 = new List<ClientItemData>();
                for (int i = 0; i < playerData1.equipIdList.Count; i++)
                {
                    ClientItemData itemData = ClientItemData.CreateItem(playerData1.equipIdList[i]);
                    if (itemData != null)
                    {
                        equipList1.Add(itemData);
                    }
                }
                List<ClientItemData> equipList2 = new List<ClientItemData>();
                for (int i = 0; i < playerData2.equipIdList.Count; i++)
                {
                    ClientItemData itemData = ClientItemData.CreateItem(playerData2.equipIdList[i]);
                    if (itemData != null)
                    {
                        equipList2.Add(itemData);
                    }
                }
                // ShowCoupleModels returns an enumerator that is run on GameDefine.Mono. ShowInfo
                // is called from its callback rather than after the yield, and the wait indicator
                // is hidden once the enumerator finishes.
                var ie = AppInterface.GUIModule.ShowCoupleModels(playerData1.modelIndex, equipList1, playerData2.modelIndex, equipList2, (p1, p2) =>
                {
                    p1.CreateRoleCamera();
                    playerMode1 = p1;
                    playerMode2 = p2;
                    this.characterTexCtrl.TargetPlayer = playerMode1;
                    ShowInfo();

                });
                yield return GameDefine.Mono.StartCoroutine(ie);
                UIMessageMgr.ShowMsgWait(false);
            }
            else
            {
                // Clearing the flag makes LoadEfCallback take the solo branch, and ShowInfo then
                // passes false to each dancer cell.
                m_SettlementInfo.isCoupleDance = false;
                LoadEfCallback();
            }
        }

        /// <summary>
        /// Stops whatever is on the effect channel, then plays the slide sound on the UI channel.
        /// </summary>
        public void PlaySliderSound()
        {
            AudioManager.Stop(eAudioChannel.Sound_Effect);
            AudioManager.PlayAudio("score_slide", eAudioChannel.Sound_UI);
        }

        public void PlayGameGradeSound()
        {
            AudioManager.PlayAudio("pinggu_show", eAudioChannel.Sound_UI);
        }

        /// <summary>
        /// In couple mode both models loop the paired pose animations, and the win or lose sound
        /// plays even for spectators. In solo mode spectators get nothing; otherwise the player or
        /// baby model plays a one-shot win or lose animation with the matching sound.
        /// </summary>
        protected void PlayChaAnim()
        {
            if (m_SettlementInfo.isCoupleDance)
            {
                if (m_SettlementInfo.isWin)
                {
                    AudioManager.PlayAudio("dance_win", eAudioChannel.Sound_UI);
                }
                else
                {
                    AudioManager.PlayAudio("dance_lose", eAudioChannel.Sound_UI);
                }
                playerMode1.model.PlayLoopAnim("qinglv_pose_L_01");
                playerMode2.model.PlayLoopAnim("qinglv_pose_R_01");

            }
            else
            {
                if (AppInterface.DanceModule.DanceLogic.IsAudience)
                {
                    return;
                }
                if (playerMode1 != null)
                {
                    if (m_SettlementInfo.isWin)
                    {
                        playerMode1.model.PlayOnceAnim("guanjun");
                        AudioManager.PlayAudio("dance_win", eAudioChannel.Sound_UI);
                    }
                    else
                    {
                        playerMode1.model.PlayOnceAnim("shibai");
                        AudioManager.PlayAudio("dance_lose", eAudioChannel.Sound_UI);
                    }
                }
                if (babyMode != null)
                {
                    if (m_SettlementInfo.isWin)
                    {
                        babyMode.PlayOnceAnim("child_shengli");
                        AudioManager.PlayAudio("dance_win", eAudioChannel.Sound_UI);
                    }
                    else
                    {
                        babyMode.PlayOnceAnim("child_shibai");
                        AudioManager.PlayAudio("dance_lose", eAudioChannel.Sound_UI);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the screen after models are loaded, and the order of steps matters. The common
        /// reward node and idol label are set first, then RefreshGodFetaDegree may hide both in
        /// dance-group rooms. The grade sprite is enabled first and later hidden for spectators,
        /// idol modes or the S effect.
        /// </summary>
        protected virtual void ShowInfo()
        {
            if (m_SettlementInfo == null)
            {
                return;
            }
            m_SelfLevelSp.cachedGameObject.SetActive(true);
            // A winning S grade in a Common or StarBoss game opens the share window and replaces
            // the grade sprite with the S effect.
            if (m_SettlementInfo.isWin && m_SettlementInfo.selfLv == eSettlementLevel.S)
            {
                
                //热舞或者明星榜-显示分享触屏
                if (AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.Common || AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.StarBoss)
                {
                    UI_CommonShareWnd.CreateUI(UIID, null, null);
                    ShowSPerfect();
                }
                
            }

            commonRewardNode.SetActive(!AppInterface.DanceModule.DanceLogic.IsIdolDance());
            this.idolCallLbl.cachedGameObject.SetActive(AppInterface.DanceModule.DanceLogic.IsIdolDance());

            RefreshGodFetaDegree();

            // Spectators see neither grade nor win/lose. Idol dances show a call count instead of
            // a grade. Other modes use the grade enum's name as the sprite name.
            if (AppInterface.DanceModule.DanceLogic.IsAudience)
            {
                m_SelfLevelSp.cachedGameObject.SetActive(false);
                m_WinLoseSp.cachedGameObject.SetActive(false);
            }
            else if (AppInterface.DanceModule.DanceLogic.IsIdolDance())
            {
                // Sums every player's score. For IdolNotice the label shows the integer average:
                // scores 10, 20 and 31 give 61 / 3 = 20. Other idol modes show the total, 61.
                int totalScore = 0;
                int playerCount = m_SettlementInfo.listPlayer.Count;
                for (int i = 0; i < playerCount; i++)
                {
                    totalScore += m_SettlementInfo.listPlayer[i].score;
                }

                if (AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.IdolNotice)
                {
                    totalScore /= playerCount;
                    idolCallLbl.text = string.Format(Localization.Get("IdolAverageCallCount"), totalScore.ToString());
                }
                else
                {
                    idolCallLbl.text = string.Format(Localization.Get("IdolCallCount"), totalScore.ToString());
                }
                m_SelfLevelSp.cachedGameObject.SetActive(false);
                // In idol mode the parent sprite of the grade sprite is switched to "signIdol".
                m_SelfLevelSp.cachedTransform.parent.GetComponent<UISprite>().spriteName = "signIdol";
            }
            else
            {
                m_SelfLevelSp.spriteName = m_SettlementInfo.selfLv.ToString();
            }

            // IdolCompete and IdolPlayoff hide the win/lose sprite; every other mode shows "win"
            // or "lose".
            if (AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.IdolCompete || AppInterface.DanceModule.DanceLogic.Type == eDanceGameType.IdolPlayoff)
            {
                m_WinLoseSp.cachedGameObject.SetActive(false);
            }
            else
            {
                m_WinLoseSp.spriteName = (m_SettlementInfo.isWin ? "win" : "lose");
            }

            m_GoldLbl.text = string.Format("x{0}", m_SettlementInfo.gold);
            m_ExpLbl.text = string.Format("x{0}", m_SettlementInfo.exp);
            m_Reward01Sp.gameObject.SetActive(false);
            m_Reward02Sp.gameObject.SetActive(false);

            // noReward starts true and is cleared by any rewardList entry or by any daily total
            // below its limit. It decides whether the reward panel or the limit tip is shown.
            bool noReward = true;
            if (m_SettlementInfo.rewardList != null)
            {
                for (int i = 0; i < m_SettlementInfo.rewardList.Count; i++)
                {
                    noReward = false;
                    UISprite sprite = null;
                    if (i == 0)
                    {
                        sprite = m_Reward01Sp;
                    }
                    else if (i == 1)
                    {
                        sprite = m_Reward02Sp;
                    }
                    // Only entries with a positive count are displayed. Item IDs 11, 12 and 111
                    // each pick a sprite name; other IDs keep the slot's current sprite.
                    if (null != sprite && m_SettlementInfo.rewardList[i].m_nCount > 0)
                    {
                        if (11 == m_SettlementInfo.rewardList[i].m_nItemID)
                        {
                            sprite.spriteName = "staryellow";
                        }
                        else if (12 == m_SettlementInfo.rewardList[i].m_nItemID)
                        {
                            sprite.spriteName = "starblue";
                        }
                        else if (111 == m_SettlementInfo.rewardList[i].m_nItemID)
                        {
                            sprite.spriteName = "points";
                        }
                        // The count goes to the child named "_@Label" under the slot sprite,
                        // formatted like "X3" for a count of 3.
                        sprite.transform.Find("_@Label").gameObject.GetComponent<UILabel>().text = string.Format("X{0}", m_SettlementInfo.rewardList[i].m_nCount);
                        sprite.gameObject.SetActive(true);
                    }
                }
            }

            // Limits come from system config entries 103, 104 and 160 and are parsed as uint, so
            // uint.Parse throws if a value is not a non-negative integer.
            uint goldLimit = uint.Parse(Config_t_system_config.Singleton.GetConfig(103).f_value);
            uint expLimit = uint.Parse(Config_t_system_config.Singleton.GetConfig(104).f_value);
            uint coupleLimit = uint.Parse(Config_t_system_config.Singleton.GetConfig(160).f_value);

            // A total at or above its limit turns the label red. For example, 500 against a limit
            // of 500 is red, while 499 is white and also clears noReward.
            if (m_SettlementInfo.dailyGold >= goldLimit)
            {
                m_LblGoldUpperLimit.color = Color.red;
            }
            else
            {
                m_LblGoldUpperLimit.color = Color.white;
                noReward = false;
            }
            if (m_SettlementInfo.dailyExp >= expLimit)
            {
                m_LblExpUpperLimit.color = Color.red;
            }
            else
            {
                m_LblExpUpperLimit.color = Color.white;
                noReward = false;
            }
            if (m_SettlementInfo.dailyCouple >= coupleLimit)
            {
                m_LblCoupleUpperLimit.color = Color.red;
            }
            else
            {
                m_LblCoupleUpperLimit.color = Color.white;
                noReward = false;
            }
            m_LblGoldUpperLimit.text = string.Format("{0}/{1}", m_SettlementInfo.dailyGold, goldLimit);
            m_LblExpUpperLimit.text = string.Format("{0}/{1}", m_SettlementInfo.dailyExp, expLimit);
            m_LblCoupleUpperLimit.text = string.Format("{0}/{1}", m_SettlementInfo.dailyCouple, coupleLimit);

            m_RewardRoot.SetActive(!noReward);
            m_LblUpperLimitTips.cachedGameObject.SetActive(noReward);

            // All dancer cells are hidden first, then the first listPlayer.Count cells are
            // initialized with the sorted players. Cells without a player are left hidden by this
            // method.
            if (m_DancersArray != null)
            {
                for (int i = 0; i < m_DancersArray.Length; i++)
                {
                    m_DancersArray[i].SetActive(false);
                }
                for (int i = 0; i < m_SettlementInfo.listPlayer.Count; i++)
                {
                    if (null != m_DancersArray[i])
                    {
                        UI_SettlementCellInfo cellInfoUi = m_DancersArray[i].GetComponent<UI_SettlementCellInfo>();
                        if (null != cellInfoUi)
                        {
                            cellInfoUi.InitInfo(m_SettlementInfo.listPlayer[i], m_SettlementInfo.isCoupleDance);
                        }
                    }
                }
            }

            // Animations and sounds start only after every label and sprite has been set.
            PlayChaAnim();
        }

        /// <summary>
        /// Hides the grade sprite and loads two effects, each only if its asset field is null. Each
        /// prefab is instantiated under its root at local origin, with UIParticlesEffectAutoSort
        /// added.
        /// </summary>
        protected void ShowSPerfect()
        {
            m_SelfLevelSp.gameObject.SetActive(false);
            if (SEffectAsset == null)
            {
                SEffectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Pingjia, "uifx_pingjias_001");
                SEffectAsset.Load(() =>
                {
                    EffectObj_S = NGUITools.AddChild(m_EffectLevelRoot, SEffectAsset.Prefab as GameObject);
                    EffectObj_S.AddComponent<UIParticlesEffectAutoSort>();
                    EffectObj_S.SetActive(true);
                    EffectObj_S.transform.localPosition = Vector2.zero;

                });
            }

            if (lowerEffectAsset == null)
            {
                lowerEffectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Pingjia, "uifx_pingjia_001");
                lowerEffectAsset.Load(() =>
                {
                    EffectLower = NGUITools.AddChild(m_EffectLower, lowerEffectAsset.Prefab as GameObject);
                    EffectLower.AddComponent<UIParticlesEffectAutoSort>();
                      EffectLower.SetActive(true);
                     EffectLower.transform.localPosition = Vector2.zero;
                });
            }
        }

        /// <summary>
        /// Releases what the show created: character models through PlayerManager, the baby texture
        /// component and its drag handler, dancer-cell listeners, effect instances and effect
        /// assets. Nulling each field lets the next show recreate them.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (playerMode2 != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(playerMode2.number);
                playerMode2 = null;
            }
            if (playerMode1 != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(playerMode1.number);
                playerMode1 = null;
            }
            this.characterTexCtrl.TargetPlayer = null;
            UI_BabyTexture babyTex = this.characterTexCtrl.GetComponent<UI_BabyTexture>();
            if (babyTex != null)
            {
                UIEventListener.Get(babyTex.gameObject).onDrag = null;
                GameObject.Destroy(babyTex);
            }
            babyMode = null;
            if (m_ImageAssetItem != null)
            {
                m_ImageAssetItem.Destroy();
                m_ImageAssetItem = null;
            }

            if (m_DancersArray != null)
            {
                int nLength = m_DancersArray.Length;
                for (int i = 0; i < nLength; i++)
                {
                    UI_SettlementCellInfo cellInfoUi = m_DancersArray[i].GetComponent<UI_SettlementCellInfo>();
                    if (null != cellInfoUi)
                    {
                        cellInfoUi.RemoveListener();
                    }
                }
            }

            if (EffectObj_S != null)
            {
                GameObject.Destroy(EffectObj_S);
                EffectObj_S = null;
            }
            if (EffectLower != null)
            {
                GameObject.Destroy(EffectLower);
                EffectLower = null;
            }
            if (SEffectAsset != null)
            {
                SEffectAsset.Destroy();
                SEffectAsset = null;
            }
            if (lowerEffectAsset != null)
            {
                lowerEffectAsset.Destroy();
                lowerEffectAsset = null;
            }

            //有时会发生客户端收到结算消息时自动退出房间，需停止弹窗倒计时。
            UIMessageMgr.HideMessageBoxImmediate();
        }
        /// <summary>
        /// Also hides the share window, since ShowInfo may have opened it, before hiding this
        /// window and finishing the dance.
        /// </summary>
        protected virtual void OnClickGoBackBtn(GameObject go)
        {
            UI_CommonShareWnd.HideUI();
            UIManager.HideUIWnd(UIID);
            AppInterface.DanceModule.FinishDance();
        }

        /// <summary>
        /// Hides the feta node by default. In dance-group rooms it also hides the common reward
        /// node and idol label and, when settlement data exists, shows current/target, a whole
        /// percentage and a filled bar. For example, 30 of 120 shows "30/120", "25%" and a fill of
        /// 0.25.
        /// </summary>
        void RefreshGodFetaDegree()
        {
            NGUITools.SetActive(fetaNode, false);
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.DanceGroupRoom)
            {
                commonRewardNode.SetActive(false);
                idolCallLbl.cachedGameObject.SetActive(false);
                if (CSingleton<ClientDanceRegiment>.Singleton.tmpGodFetaSettlement != null)
                {
                    uint currVal = CSingleton<ClientDanceRegiment>.Singleton.tmpGodFetaSettlement.currVal;
                    uint targetVal = CSingleton<ClientDanceRegiment>.Singleton.tmpGodFetaSettlement.targetVal;
                    double dblSliderVlaue = Convert.ToDouble(currVal) / Convert.ToDouble(targetVal);
                    if (dblSliderVlaue > 0)
                    {
                        string sliderValuePercent = (dblSliderVlaue * 100f).ToString("0.000000");
                        if (sliderValuePercent.Contains("."))
                        {
                            fetaDegreeLbl.text = sliderValuePercent.Substring(0, sliderValuePercent.IndexOf(".")) + "%";
                        }
                    }
                    else
                    {
                        fetaDegreeLbl.text = "0%";
                    }
                    fetaDegreeLbl.text = string.Format("{0}/{1}", currVal, targetVal);
                    fetaPercentLbl.text = ((float)currVal / targetVal).ToString("0%");
                    fetaDegreeSpr.fillAmount = ((float)currVal / targetVal);

                    NGUITools.SetActive(fetaNode, true);
                }
            }
        }
    }
}
