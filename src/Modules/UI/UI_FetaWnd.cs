/*
 * Runs the Feta window. On each show it loads two background textures, builds one boss portrait
 * for each entry in the god config table, and builds the stage model row for the current god. It
 * then sends a sacrifice-info request and shows a wait indicator. The reply (GetSacrificeInfoRes)
 * hides the indicator and refreshes the portraits, models, remaining times, experience bar and
 * first-player panel. A sync push (God_SyncSacrificeInfo) refreshes the experience bar, portraits
 * and models but not the first-player panel. Model items come from the god that
 * ClientDanceRegiment currently holds, so a new-god push rebuilds them; hiding the window releases
 * the textures and hides the portraits.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using Common;
using Common.Messenger;
using Config;
using GameDataType;
using HandlerMsg;
using HotFix;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    /// <summary>
    /// Close-button handling, the boss texture control and ShowBossImage come from the parent
    /// window; the UIFlag override returns ui_feta, and the parent copies that into m_UIID.
    /// </summary>
    public class UI_FetaWnd : UI_GuardianAngleParentWnd
    {
        [SerializeField] private BossItemCtrl itemPrefab;
        [SerializeField] private UIGrid grid;
        [SerializeField] private UITexture texBg_01;
        [SerializeField] private UITexture texBg_02;
        [SerializeField] private FetaModelItemCtrl modelItemPrefab;
        [SerializeField] private UIGrid modelGrid;
        [SerializeField] private GameObject firstPlayerNode;
        [SerializeField] private GameObject noOneFetaNode;
        [SerializeField] private BossFetaExpCtrl bossFetaExp;
        [SerializeField] private BuyFetaTimesCtrl timesCtrl;
        [SerializeField] private FirstPlayerInfoCtrl firstInfoCtrl;
        [SerializeField] private GameObject rankBtn;
        [SerializeField] private FetaRewardPreviewCtrl rewardPreviewCtrl;
        [SerializeField] private GameObject rewardBtn;

        /// <summary>
        /// The background texture handles are created once in ShowBg and reused on later shows
        /// until OnHideWnd destroys them and sets them to null, so the next ShowBg creates new
        /// ones.
        /// </summary>
        private ImageAssetItem aseetItem_01;
        private ImageAssetItem aseetItem_02;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_feta; }
        }

        /// <summary>
        /// Boss portraits are rebuilt in ShowBossHead on every show; the previous set is cleared
        /// first.
        /// </summary>
        private List<BossItemCtrl> itemList = new List<BossItemCtrl>();
        /// <summary>
        /// Holds the stage model items for the current god, rebuilt by ShowGameModelInfo;
        /// RefreshBossHeadVal treats an empty list as not yet built.
        /// </summary>
        private List<FetaModelItemCtrl> modelItemList = new List<FetaModelItemCtrl>();

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(rankBtn).onClick = OnClickRankBtn;
            UIEventListener.Get(rewardBtn).onClick = OnClickRewardBtn;

            // Adds SafeArea components to the left and right anchors; the currency anchor also
            // passes a list with one child path.
            SafeArea.AddComponent(transform.Find("Panel/AchorTL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel/AchorL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel/AchorR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>(){"CurrencyRoot/Sprite_TopCurrencyBG"}, false, ESafeAreaOffset.All);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener added here has a matching removal in RemoveMessage with the same event
            // name and handler.
            Messenger.AddListener("PushNotifySyncNewGod", RefreshModelList);
            Messenger<GameMsg_S2C_God_GetSacrificeInfoRes>.AddListener("GetSacrificeInfoRes", GetSacrificeInfoRes);
            Messenger<GameMsg_S2C_God_SyncSacrificeInfo>.AddListener("God_SyncSacrificeInfo", SyncSacrificeInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("PushNotifySyncNewGod", RefreshModelList);
            Messenger<GameMsg_S2C_God_GetSacrificeInfoRes>.RemoveListener("GetSacrificeInfoRes", GetSacrificeInfoRes);
            Messenger<GameMsg_S2C_God_SyncSacrificeInfo>.RemoveListener("God_SyncSacrificeInfo", SyncSacrificeInfo);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ShowBg resets the first-player nodes and initialises the exp bar before the reply
            // can set them, and ShowBossHead builds itemList before the request is sent, so
            // RefreshBossHeadVal has portraits to refresh.
            ShowBg();
            ShowBossHead();
            RefreshModelList();
            GetSacrificeInfo();

            // Clears the temporary fete-start data held by ClientDanceRegiment each time this
            // window is shown.
            CSingleton<ClientDanceRegiment>.Singleton.ClearFeteStartTmpData();
        }

        private void GetSacrificeInfo()
        {
            CSingleton<ClientDanceRegiment>.Singleton.SendMsgGetSacrificeInfo(new GameMsg_C2S_God_GetSacrificeInfo());
            // The wait indicator stays up until GetSacrificeInfoRes turns it off.
            UIMessageMgr.ShowMsgWait(true, "");
        }

        private void GetSacrificeInfoRes(GameMsg_S2C_God_GetSacrificeInfoRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");

            RefreshBossHeadVal(res.info);
            timesCtrl.RefreshLeftTimes();
            
            //刷新第一位玩家信息
            bool hasFirst = res.m_nFirstRoleId != 0;
            // A role id of zero means there is no first player; firstInfoCtrl is then left
            // untouched and SetFirstNodeStatus shows the no-one node instead.
            if (hasFirst)
            {
                firstInfoCtrl.ShowInfo(res.m_nFirstRoleId, res.m_nFirstValue);
            }
            
            bossFetaExp.ShowInfo();
            
            SetFirstNodeStatus(hasFirst);
        }
        
        private void SyncSacrificeInfo(GameMsg_S2C_God_SyncSacrificeInfo msg)
        {
            // A sync push refreshes the exp bar, portraits and models but leaves the first-player
            // nodes and remaining times as they were.
            bossFetaExp.ShowInfo();
            RefreshBossHeadVal(msg.info);
        }


        /// <summary>
        /// Null info is ignored. Otherwise the stage index of the god and stage pair sets the model
        /// row offset: for example, stage 3 gives x = -760 and stage 2 gives -240. Every portrait
        /// then refreshes its value, each model item gets the info, and the boss image coroutine is
        /// started.
        /// </summary>
        private void RefreshBossHeadVal(GodSacrificeInfo info)
        {
            if (info != null)
            {
                var stage = Config_t_god.Singleton.GetStageIndex(info.m_nGodID,info.m_nStageID);
                float x = stage>2? -760: -240;
                modelGrid.transform.localPosition = new Vector3(x, 0, 0);
                for (int j = 0, jmax = itemList.Count; j < jmax; j++)
                {
                    itemList[j].RefreshVal();
                }
                // If the models were never built, RefreshModelList builds them from
                // ClientDanceRegiment's CurrGodSacrificeInfo rather than from info; when that is
                // null the list stays empty and the loop below does nothing.
                if (modelItemList.Count <= 0)
                {
                    RefreshModelList();    
                }
                for (int i = 0, imax = modelItemList.Count; i < imax; i++)
                {
                    modelItemList[i].RefreshItemInfo(info);
                }
                // The coroutine is started on the shared UICoroutine.uiCoroutine behaviour, not on
                // this window component.
                UICoroutine.uiCoroutine.StartCoroutine(ShowBossImage(info.m_nGodID));
            }
        }

        /// <summary>
        /// f_SacrificeStageID is parsed into stage ids, with one model item each; a null parse
        /// keeps the existing items, and the grid is repositioned either way once the config
        /// exists.
        /// </summary>
        private void ShowGameModelInfo(uint bossId)
        {
            Item_t_god item = Config_t_god.Singleton.GetConfig(bossId);

            if (item != null)
            {
                uint[] idList = GameHelper.ParseUIntArray(item.f_SacrificeStageID);
                if (idList != null)
                {
                    modelItemList.Clear();
                    NGUITools.DestroyChildren(modelGrid.transform);
                    for (int i = 0, max = idList.Length; i < max; i++)
                    {
                        FetaModelItemCtrl ctrl = NGUITools.AddChild(modelGrid.gameObject, modelItemPrefab.cachedGameObject)
                                .GetComponent<FetaModelItemCtrl>();
                        ctrl.ShowInfo(idList[i], this);
                        modelItemList.Add(ctrl);
                    }
                }
                modelGrid.Reposition();
            }
        }

        /// <summary>
        /// The texture handles are destroyed and nulled so ShowBg loads them again on the next
        /// show; portraits are only hidden here and are destroyed later, when ShowBossHead rebuilds
        /// the grid.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (aseetItem_01 != null)
            {
                aseetItem_01.Destroy();
                aseetItem_01 = null;
                texBg_01.mainTexture = null;
            }

            if (aseetItem_02 != null)
            {
                aseetItem_02.Destroy();
                aseetItem_02 = null;
                texBg_02.mainTexture = null;
            }
            
            for (int i = 0, max = itemList.Count; i < max; i++)
            {
                itemList[i].Hide();
            }
            firstInfoCtrl.Hide();
        }

        private void ShowBg()
        {
            if (aseetItem_01 == null)
            {
                // Both handles pass bDontDestroy; their lifetime is handled by OnHideWnd calling
                // Destroy.
                aseetItem_01 = new ImageAssetItem(strPath: "UI_BG/",
                    strName: "BG_Lobby_Boss",
                    bDontDestroy: true,
                    isPopWnd: false);
            }

            if (aseetItem_02 == null)
            {
                aseetItem_02 = new ImageAssetItem(strPath: "UI_BG/",
                    strName: "GuardianFeta_1",
                    bDontDestroy: true,
                    isPopWnd: false);
            }

            // The textures are assigned inside the load callbacks, so the UITextures stay empty
            // until loading succeeds.
            aseetItem_01.Load(onSuccess:()=>
            {
                texBg_01.mainTexture = aseetItem_01.TexObject;
            });
            aseetItem_02.Load(onSuccess:()=>
            {
                texBg_02.mainTexture = aseetItem_02.TexObject;
            });

            // Both first-player nodes stay hidden until the server reply picks one through
            // SetFirstNodeStatus.
            noOneFetaNode.SetActive(false);
            firstPlayerNode.SetActive(false);
            bossFetaExp.Init();
        }

        private void ShowBossHead()
        {
            // Builds one portrait per entry in Config_t_god.Singleton.Array; an instance without a
            // BossItemCtrl stays in the grid but is not added to itemList.
            itemList.Clear();
            NGUITools.DestroyChildren(grid.transform);
            int itemCount = Config_t_god.Singleton.Array.Length;
            for (int index = 0; index < itemCount; index++)
            {
                BossItemCtrl script = NGUITools.AddChild(grid.gameObject, itemPrefab.cachedGameObject).GetComponent<BossItemCtrl>();
                if (null != script)
                {
                    script.Init(Config_t_god.Singleton.Array[index]);
                    itemList.Add(script);
                }
            }
        }

        private void RefreshModelList()
        {
            // Does nothing until ClientDanceRegiment holds current sacrifice info.
            if (CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo != null)
            {
                ShowGameModelInfo(CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID);    
            }
        }

        private void SetFirstNodeStatus(bool hasFirst)
        {
            noOneFetaNode.SetActive(!hasFirst);
            firstPlayerNode.SetActive(hasFirst);
        }

        public void OpenFetaStartWnd()
        {
            // Opens the start-feta window under ui_guardian_angle and passes m_UIID as the last
            // argument.
            UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_start_feta, UIFlag.none, true, null, m_UIID);
        }

        private void OnClickRankBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_guardian_angle, UIFlag.ui_feta_rank, UIFlag.none, true, null, m_UIID);
        }

        private void OnClickRewardBtn(GameObject go)
        {
            rewardPreviewCtrl.ShowUI(CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo.m_nGodID);
        }
    }
}
