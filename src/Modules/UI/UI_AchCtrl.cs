/*
 * Drives the achievement panel: five category icons that open the achievement event window, a
 * scrolling list of achievement rows for the selected tab, the current score, and the next reward
 * tier with a preview of its items and a claim button. Each enable subscribes to the
 * reward-response and score messages and starts OnShowWndAsync, which loads the row prefab if
 * needed and then fills the labels, the list, the reward cells and the tab. Disabling
 * unsubscribes, resets the tab to 0 and hides the rows and reward cells. Claiming sends the next
 * tier's points to ClientHonor and shows a wait mask, which the response handler hides. Update
 * re-checks the claim button about once per second, and five red points are supplied through
 * ILittleRedPointable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 成就控制类(荣誉界面右下角)
    /// </summary>
    public class UI_AchCtrl : MonoBehaviour, ILittleRedPointable
    {
        [SerializeField] private UILabel currAchPointLbl;
        [SerializeField] private UILabel rewardAchpPointLbl;
        [SerializeField] private GameObject btnReviewCurrReward;
        [SerializeField] private UISprite sprGetReward;
        [SerializeField] private GameObject btnReviewReward;
        [SerializeField] private UI_TagManager tagManager;
        [SerializeField] private UIWrapContentHelper wrapContentHelper;
        [SerializeField] private UIAnimation.Actions.ActionRunner achRuner;
        [SerializeField] private UI_AchievementRewardCtrl rewardCtrl;
        [SerializeField] private UIGrid rewardGrid;

        [SerializeField] private GameObject bg;
        [SerializeField] private UITextureEx icon_ChengZhang;
        [SerializeField] private UITextureEx icon_ChaoLiu;
        [SerializeField] private UITextureEx icon_SheJiao;
        [SerializeField] private UITextureEx icon_Wuji;
        [SerializeField] private UITextureEx icon_CaiFu;

        [SerializeField] private GameObject m_UIFX_CG001;
        [SerializeField] private GameObject m_UIFX_CG002;
        [SerializeField] private GameObject m_UIFX_CG003;

        /// <summary>
        /// Effect instances spawned under the matching m_UIFX_CG anchors; each stays null until its
        /// asset's load callback has run.
        /// </summary>
        private GameObject UIFX_CG001;
        private GameObject UIFX_CG002;
        private GameObject UIFX_CG003;

        /// <summary>
        /// Effect loaders, kept so that OnDestroy can release them.
        /// </summary>
        private EffectAssetItem UIFX_chengjiu_001;
        private EffectAssetItem UIFX_chengjiu_002;
        private EffectAssetItem UIFX_chengjiu_003;



        /// <summary>
        /// Loader for the row prefab, created by OnShowWndAsync when the wrap helper has no prefab
        /// yet, and released in OnDestroy.
        /// </summary>
        private NGUIAssetItem m_asset = null;


        /// <summary>
        /// Row controllers of the cells that the wrap helper builds from the row prefab.
        /// OnInitializeItem indexes this list by wrapIndex.
        /// </summary>
        private List<UI_AchievementRowCtrl> rowList = new List<UI_AchievementRowCtrl>();
        /// <summary>
        /// Achievements of the selected tab. OnChooseHandle replaces this list, and it is passed
        /// whole to every row through InitData.
        /// </summary>
        private List<AchievementItemInfo> currAchievementList = new List<AchievementItemInfo>();

        /// <summary>
        /// Pooled reward cells under rewardGrid. PrepareGoodsByCount grows the pool.
        /// </summary>
        private List<GoodsItemCtrl> goodsList = new List<GoodsItemCtrl>();

        private void Awake()
        {
            tagManager.onChooseHandle += OnChooseHandle;

            UIEventListener.Get(sprGetReward.cachedGameObject).onClick = OnClickGetRewardBtn;
            UIEventListener.Get(btnReviewReward).onClick = OnClickReviewReward;

            // Registers this panel with LittleRedPointManager as the source of the red points
            // declared at the end of the class.
            LittleRedPointManager.Singleton.Register(this);

            UIEventListener.Get(icon_ChengZhang.gameObject).onClick = OnClickChengZhang;
            UIEventListener.Get(icon_ChaoLiu.gameObject).onClick = OnClickChaoLiu;
            UIEventListener.Get(icon_SheJiao.gameObject).onClick = OnClickSheJiao;
            UIEventListener.Get(icon_Wuji.gameObject).onClick = OnClickWuji;
            UIEventListener.Get(icon_CaiFu.gameObject).onClick = OnClickCaiFu;

            SafeArea.AddComponent(transform.Find("Anchor_L/BNode/SpriteBG"), ESafeArea.Right, null, false);


        }
        private void Start()
        {
            icon_ChengZhang.SetMainTexture("Achievement", "ChengZhang");
            icon_ChaoLiu.SetMainTexture("Achievement", "ChaoLiu");
            icon_SheJiao.SetMainTexture("Achievement", "SheJiao");
            icon_Wuji.SetMainTexture("Achievement", "Wuji");
            icon_CaiFu.SetMainTexture("Achievement", "CaiFu");


            // Each effect loads asynchronously. Its callback instantiates the prefab under its
            // anchor and adds UIParticlesEffectAutoSort, so the UIFX_CG fields are set only after
            // loading finishes.
            UIFX_chengjiu_001 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_chengjiu_001");
            UIFX_chengjiu_001.Load(()=>
            {
                UIFX_CG001=NGUITools.AddChild(m_UIFX_CG001, UIFX_chengjiu_001.Prefab as GameObject);
                UIFX_CG001.AddComponent<UIParticlesEffectAutoSort>();
                return;
            });

            UIFX_chengjiu_002 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_chengjiu_002");
            UIFX_chengjiu_002.Load(()=>
            {
                UIFX_CG002 =  NGUITools.AddChild(m_UIFX_CG002, UIFX_chengjiu_002.Prefab as GameObject);
                UIFX_CG002.AddComponent<UIParticlesEffectAutoSort>();
                return;
            });

            UIFX_chengjiu_003 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_chengjiu_003");
            UIFX_chengjiu_003.Load(()=>
            {
                UIFX_CG003 = NGUITools.AddChild(m_UIFX_CG003, UIFX_chengjiu_003.Prefab as GameObject);
                UIFX_CG003.AddComponent<UIParticlesEffectAutoSort>();
                Debug.Log(UIFX_CG003);
                return;
            });



            // Anchor positions scale with bg's current size relative to 1282x722. At exactly that
            // size the three anchors sit at (-184,414), (-643,-352) and (-171,-178). At twice the
            // width, the first x becomes -368.
            m_UIFX_CG001.transform.localPosition = new Vector2(-184f*(bg.GetComponent<UITexture>().width/1282f),414f*(bg.GetComponent<UITexture>().height/722f));
            m_UIFX_CG002.transform.localPosition = new Vector2(-643f * (bg.GetComponent<UITexture>().width / 1282f), -352f * (bg.GetComponent<UITexture>().height / 722f));
            m_UIFX_CG003.transform.localPosition = new Vector2(-171f * (bg.GetComponent<UITexture>().width / 1282f), -178f * (bg.GetComponent<UITexture>().height / 722f));
            Debug.Log(bg.GetComponent<UITexture>().width.ToString() + "  " + bg.GetComponent<UITexture>().height.ToString());

        }
        /// <summary>
        /// Seconds accumulated since the last claim-button check.
        /// </summary>
        private float timer = 0;
        private void Update()
        {
            timer += Time.deltaTime;
            // With 0.016 s frames, timer passes 1 on the 63rd frame (1.008 s). It then restarts at
            // 0, so the leftover fraction is dropped.
            if (timer >1)
            {
                timer = 0;
                CheckReceiveRewardBtnState();

            }
        }

        /// <summary>
        /// Sets one of three button looks. If all achievements are done, the button uses btn_jump,
        /// a black tint, a grey label (82/255 per channel) and the finished text. If a reward can
        /// be claimed, it uses btn_receive, a white tint and an orange label (201,104,0). Otherwise
        /// it uses btn_jump with a black tint and a grey label. Only the first case writes label
        /// text. The label must be the sprite's first child.
        /// </summary>
        private void CheckReceiveRewardBtnState()
        {
            if (CSingleton<ClientHonor>.Singleton.IsAllAchievemnetDone)
            {
                sprGetReward.spriteName = "btn_jump";
                sprGetReward.color = Color.black;
                sprGetReward.gameObject.transform.GetChild(0).GetComponent<UILabel>().color = new Color(82f/255f, 82f / 255f, 82f / 255f);
                sprGetReward.gameObject.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("已完成");
            }
            else
            {
                if (CSingleton<ClientHonor>.Singleton.CanGetAchievementReward)
                {
                    sprGetReward.spriteName = "btn_receive";
                    sprGetReward.color = Color.white;
                    sprGetReward.gameObject.transform.GetChild(0).GetComponent<UILabel>().color = new Color(201f / 255f, 104f / 255f, 0f / 255f);
                }
                else
                {
                    sprGetReward.spriteName = "btn_jump";
                    sprGetReward.color = Color.black;
                    sprGetReward.gameObject.transform.GetChild(0).GetComponent<UILabel>().color = new Color(82f / 255f, 82f / 255f, 82f / 255f);
                }
            }
        }

        private void OnClickChengZhang(GameObject go)
        {
            // Opens the event window with the first config entry of this type. Index 0 requires
            // the type to have at least one configured achievement.
            Item_t_achievement achInfo = Config_t_achievement.Singleton.GetAchievementListByType((uint)AHIEVEMENT_TYPE.CHENGZHANG)[0];
            UIManager.ShowUISync(UIFlag.ui_honor,
                UIFlag.ui_achievement_event,
                UIFlag.none, false, achInfo
                            );
        }

        private void OnClickChaoLiu(GameObject go)
        {
            // Same as OnClickChengZhang, for CHAOLIU.
            Item_t_achievement achInfo = Config_t_achievement.Singleton.GetAchievementListByType((uint)AHIEVEMENT_TYPE.CHAOLIU)[0];
            UIManager.ShowUISync(UIFlag.ui_honor,
                UIFlag.ui_achievement_event,
                UIFlag.none, false, achInfo
                            );
        }

        private void OnClickSheJiao(GameObject go)
        {
            // Same as OnClickChengZhang, for SHEJIAO.
            Item_t_achievement achInfo = Config_t_achievement.Singleton.GetAchievementListByType((uint)AHIEVEMENT_TYPE.SHEJIAO)[0];
            UIManager.ShowUISync(UIFlag.ui_honor,
                UIFlag.ui_achievement_event,
                UIFlag.none, false, achInfo
                            );
        }

        private void OnClickWuji(GameObject go)
        {
            // Same as OnClickChengZhang, for WUJI.
            Item_t_achievement achInfo = Config_t_achievement.Singleton.GetAchievementListByType((uint)AHIEVEMENT_TYPE.WUJI)[0];
            UIManager.ShowUISync(UIFlag.ui_honor,
                UIFlag.ui_achievement_event,
                UIFlag.none, false, achInfo
                            );
        }

        private void OnClickCaiFu(GameObject go)
        {
            // Same as OnClickChengZhang, for CAIFU.
            Item_t_achievement achInfo = Config_t_achievement.Singleton.GetAchievementListByType((uint)AHIEVEMENT_TYPE.CAIFU)[0];
            UIManager.ShowUISync(UIFlag.ui_honor,
                UIFlag.ui_achievement_event,
                UIFlag.none, false, achInfo
                            );
        }


        /// <summary>
        /// Checks claimability before sending. If ClientHonor reports nothing to claim, only a tip
        /// is shown and no request goes out. Otherwise the request carries the next tier's points,
        /// and a wait mask stays up until GetAchievementRewardRes hides it.
        /// </summary>
        private void OnClickGetRewardBtn(GameObject go)
        {
            if (!CSingleton<ClientHonor>.Singleton.CanGetAchievementReward)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("暂无可领取的成就奖励"));
                return;
            }
            CSingleton<ClientHonor>.Singleton.SendMsgGetAchievementReward(CSingleton<ClientHonor>.Singleton.NextGetAchievementRewardPoints());
            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// Handles the server reply. Code 0 is success: each tier id in m_nLastScore is looked up
        /// in the reward config, ids without a config are skipped, and the items of all tiers are
        /// merged into one reward window. For example, two claimed tiers with 2 and 3 items show 5
        /// items. Any other code is shown as a tip looked up by that code. The wait mask is hidden
        /// in both cases.
        /// </summary>
        private void GetAchievementRewardRes(GameMsg_S2C_GetAchievementRewardRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                List<RewardItemElem> dataList = new List<RewardItemElem>();
                foreach (var pid in msg.m_nLastScore)
                {
                    var config = Config_t_achievement_reward.Singleton.GetConfig(pid);
                    if (null != config)
                    {
                        string rewardIDStr = config.f_MaleReward;
                        // Girl reads f_FemaleReward; every other sex keeps f_MaleReward.
                        if(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Girl)
                        {
                            rewardIDStr = config.f_FemaleReward;
                        }
                        dataList.AddRange(GameHelper.ParseRewardItems(rewardIDStr));
                    }
                }
                UIManager.ShowUISync(UIFlag.ui_item_reward, dataList);
                // Re-runs the show sequence so the score, next-tier label, button and reward cells
                // reflect the claim.
                UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
            UIMessageMgr.ShowMsgWait(false);
        }


        private void OnClickReviewReward(GameObject go)
        {
            rewardCtrl.ShowUI();
        }

        private void UpdateTotalScore()
        {
            currAchPointLbl.text = CSingleton<ClientHonor>.Singleton.newTotalScore.ToString();
        }

        private void OnEnable()
        {
            // Listeners are added here and removed in OnDisable, so message handling happens only
            // while the panel is enabled.
            Messenger<GameMsg_S2C_GetAchievementRewardRes>.AddListener("GetAchievementRewardRes", GetAchievementRewardRes);
            Messenger.AddListener("UpdateAchievementTotalScore", UpdateTotalScore);

            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }

        /// <summary>
        /// Wrap-helper callback. wrapIndex selects the reused row controller, which receives the
        /// min/max indices together with the whole current list. rowList must already hold a
        /// controller at wrapIndex.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            rowList[wrapIndex].InitData(minIndex, maxIndex, currAchievementList);
        }

        private void OnDisable()
        {
            Messenger<GameMsg_S2C_GetAchievementRewardRes>.RemoveListener("GetAchievementRewardRes", GetAchievementRewardRes);
            Messenger.RemoveListener("UpdateAchievementTotalScore", UpdateTotalScore);

            achRuner.Stop();

            // With currIndex reset here, the next enable reopens the first tab. Every row's items
            // and every reward cell are then hidden.
            currIndex = 0;
            for (int i = 0, count = rowList.Count; i < count; i++)
            {
                rowList[i].HideAllItem();
            }
            HideRewards();
        }

        /// <summary>
        /// Releases the row loader and the three effect loaders. Null checks skip any loader that
        /// was never created.
        /// </summary>
        private void OnDestroy()
        {
            if(m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }

            if (UIFX_chengjiu_001 != null)
            {
                UIFX_chengjiu_001.Destroy();
                UIFX_chengjiu_001 = null;
            }

            if (UIFX_chengjiu_002 != null)
            {
                UIFX_chengjiu_002.Destroy();
                UIFX_chengjiu_002 = null;
            }

            if (UIFX_chengjiu_003 != null)
            {
                UIFX_chengjiu_003.Destroy();
                UIFX_chengjiu_003 = null;
            }
        }

        /// <summary>
        /// 重置奖励格子
        /// </summary>
        private void HideRewards()
        {
            for (int i = 0, count = goodsList.Count; i < count; i++)
            {
                goodsList[i].Hide();
            }
        }

        /// <summary>
        /// 控制弹窗动画执行
        /// </summary>
        IEnumerator OnShowWndAsync()
        {
            // Shows a wait mask. If the wrap helper has no cell prefab, it starts loading
            // ui_achievement_row; in the load callback, PrepareCell builds the cells and rowList
            // collects their UI_AchievementRowCtrl, skipping cells without one. In that branch the
            // coroutine waits one frame after starting the load before it continues.
            UIMessageMgr.ShowMsgWait(true);
            if (!wrapContentHelper.WasInitPrefab)
            {
                m_asset = new NGUIAssetItem(UIFlag.ui_honor, "ui_achievement_row");
                m_asset.Load(() =>
                {
                    GameObject obj = (GameObject)m_asset.Prefab;
                    if (null != obj)
                    {
                        List<GameObject> cellList = wrapContentHelper.PrepareCell(obj);
                        for (int i = 0, count = cellList.Count; i < count; i++)
                        {
                            UI_AchievementRowCtrl rowCtrl = cellList[i].GetComponent<UI_AchievementRowCtrl>();
                            if (null != rowCtrl)
                            {
                                rowList.Add(rowCtrl);
                            }
                        }
                    }
                }
                );
                yield return null;
            }
            // Fixed order: button state, score, next-tier label, then OnChooseHandle rebuilds the
            // list for currIndex, the animation runs, reward cells are filled, and the tab control
            // is set to match.
            UIMessageMgr.ShowMsgWait(false);
            CheckReceiveRewardBtnState();
            currAchPointLbl.text = CSingleton<ClientHonor>.Singleton.newTotalScore.ToString();
            // Puts the next tier's points into the localized pattern; for example, 300 fills {0}.
            rewardAchpPointLbl.text = string.Format(Localization.Get("{0}点奖励"), CSingleton<ClientHonor>.Singleton.NextGetAchievementRewardPoints().ToString());
            OnChooseHandle(currIndex);
            achRuner.Run();
            ShowCurrRewards();
            tagManager.SetSelectedIndex(currIndex);
        }

        /// <summary>
        /// Selected tab index. OnChooseHandle also passes it to ClientHonor as the achievement
        /// type.
        /// </summary>
        private int currIndex = 0;
        /// <summary>
        /// Called by tagManager when the tab changes and by OnShowWndAsync. It loads the type's
        /// list from ClientHonor and refreshes with a panel reset, so the list starts from its top
        /// position.
        /// </summary>
        private void OnChooseHandle(int index)
        {
            currAchievementList.Clear();
            currIndex = index;
            currAchievementList = CSingleton<ClientHonor>.Singleton.GetAchievementItemInfoListByType((uint)currIndex);
            RefreshCurrType(true);
        }

        private void GetRewardRes()
        {
            RefreshCurrType();
        }

        /// <summary>
        /// 刷新当前成就标签页
        /// </summary>
        private void RefreshCurrType(bool isResetPanel = false)
        {
            // Hooks OnInitializeItem on first use only; later refreshes keep the same handler.
            if(wrapContentHelper.onInitItem == null)
            {
                wrapContentHelper.onInitItem = OnInitializeItem;
            }
            // The item range equals the list length, so an empty tab produces no items.
            wrapContentHelper.SetItemRange(currAchievementList.Count);

            // When true (tab change), the panel and cells return to their start positions. When
            // false, the visible items are only refreshed in place.
            if (isResetPanel)
            {
                wrapContentHelper.ResetPanelAndClildPos();
            }
            else
            {
                wrapContentHelper.UpdateAllItem();
            }

            achRuner.Run();
        }

        /// <summary>
        /// 显示当前领取奖励列表
        /// </summary>
        private void ShowCurrRewards()
        {
            // Items come from the tier at NextGetAchievementRewardPoints. The first N pooled cells
            // show data and the rest are hidden; for example, 3 items with 5 pooled cells shows
            // cells 0–2 and hides cells 3 and 4. The grid then re-lays out the cells.
            List<ClientItemData> dataList = CSingleton<ClientHonor>.Singleton.GetRewardDatasByPoint(CSingleton<ClientHonor>.Singleton.NextGetAchievementRewardPoints());
            PrepareGoodsByCount(dataList.Count);
            for (int i = 0, count = dataList.Count; i < count; i++)
            {
                goodsList[i].Show(dataList[i]);
            }
            for (int i = dataList.Count, count = goodsList.Count; i < count; i++)
            {
                goodsList[i].Hide();
            }
            rewardGrid.Reposition();
        }


        /// <summary>
        /// Holds the most recently created cell; it is read only inside PrepareGoodsByCount.
        /// </summary>
        GoodsItemCtrl goodItemCtrl = null;
        /// <summary>
        /// Pool only grows; ShowCurrRewards hides the surplus cells of a longer earlier list.
        /// </summary>
        private void PrepareGoodsByCount(int count)
        {
            // Adds only the shortfall, each cell at GoodsItemCtrl.minScale. For example, 2 pooled
            // cells and a count of 5 creates 3 cells; a count of 2 or less creates none.
            if (goodsList.Count < count)
            {
                for (int i = 0, j = count - goodsList.Count; i < j; i++)
                {
                    goodItemCtrl = GoodsItemCtrl.Create(rewardGrid.gameObject);
                    goodItemCtrl.SetScale(GoodsItemCtrl.minScale);
                    goodsList.Add(goodItemCtrl);
                }
            }
        }

        #region 小红点控制
        /// <summary>
        /// Yields one red point per category icon. All use eFuncOpenKey.Honor, the value 100, and
        /// an offset per icon. Each lambda queries ClientHonor for its category's state whenever it
        /// is evaluated. Each entry names its own transform, so the order here need not match the
        /// icon order in Awake.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(
                eFuncOpenKey.Honor,
                icon_ChengZhang.gameObject.transform,
                100,
                new Vector3(-111f,95f,0),
                () => CSingleton<ClientHonor>.Singleton.RedPointStateCheck_AchievementType(eAhievementType.CZZL)
                );

            yield return new LittleRedPoint(
                eFuncOpenKey.Honor,
                icon_CaiFu.gameObject.transform,
                100,
                new Vector3(-72f, 103f, 0),
                () => CSingleton<ClientHonor>.Singleton.RedPointStateCheck_AchievementType(eAhievementType.CFRS)
                );

            yield return new LittleRedPoint(
                eFuncOpenKey.Honor,
                icon_Wuji.gameObject.transform,
                100,
                new Vector3(-120f, 111f, 0),
                () => CSingleton<ClientHonor>.Singleton.RedPointStateCheck_AchievementType(eAhievementType.WJCQ)
                );

            yield return new LittleRedPoint(
                eFuncOpenKey.Honor,
                icon_SheJiao.gameObject.transform,
                100,
                new Vector3(-131f, 127f, 0),
                () => CSingleton<ClientHonor>.Singleton.RedPointStateCheck_AchievementType(eAhievementType.SJDR)
                );

            yield return new LittleRedPoint(
                eFuncOpenKey.Honor,
                icon_ChaoLiu.gameObject.transform,
                100,
                new Vector3(-110f, 105f, 0),
                () => CSingleton<ClientHonor>.Singleton.RedPointStateCheck_AchievementType(eAhievementType.CLZX)
                );

        }

        #endregion

    }
}
