/*
 * Runs the aquarium main window. OnShowWnd loads the background, stores the player's role ID, asks
 * ClientFish for fresh aquarium data and fills in the capacity and food labels. OnReadShow then
 * starts two coroutines: one waits for AquariumCtrl to build the fish scene, then points the fish
 * camera at a render texture and creates one operation widget per fish; the other shows death
 * notices. After that, Messenger events driven by ClientFish keep the widgets, capacity, food
 * count and feed visuals current. OnHideWnd releases the render texture and the loaded assets.
 * AquariumDef holds shared asset names and the screen aspect ratio.
 */
using System.Collections;
using System.Collections.Generic;
using Aquarium;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{

    public class UI_Aquarium_main : UIWndBase,ILittleRedPointable
    {
        [SerializeField]
        private UITexture m_MainBG;

        [SerializeField]
        private GameObject m_Btn_Return;

        [SerializeField]
        private UILabel m_CapNum;

        [SerializeField]
        private GameObject m_Btn_AddCap;

        [SerializeField]
        private UISprite m_Btn_Feed;

        [SerializeField]
        private GameObject m_Sign_Add;

        [SerializeField]
        private UILabel m_Label_AllFoodCount;

        [SerializeField]
        private UITexture m_FoodPreObj;

        [SerializeField]
        private GameObject m_Btn_FishHourse;

        [SerializeField]
        private GameObject m_Btn_Teach;

        [SerializeField]
        private GameObject m_Btn_Data;

        [SerializeField]
        private GameObject m_Btn_Visit;

        [SerializeField]
        private GameObject m_Btn_Exchange;

        [SerializeField]
        private GameObject m_FishsContent;

        [SerializeField]
        private Camera m_FishCamera;

        [SerializeField]
        private GameObject m_FishOpRoot;

        [SerializeField]
        private GameObject m_FishOpObj;

        [SerializeField]
        private UITexture m_ShowTexture;

        [SerializeField]
        private GameObject HelpBtn;

        [SerializeField]
        private GameObject m_Btn_FeedAll;

        [SerializeField]
        private GameObject m_Btn_CollectAll;

        [SerializeField]
        private GameObject m_Btn_DelAll;


        /// <summary>
        /// Stays null until LoadMode fetches it with GetComponent. OnHideWnd calls OnDispose on it.
        /// </summary>
        private AquariumCtrl aquariumCtrl;
        /// <summary>
        /// Starts empty. LoadMode replaces it with the controller's allFishObj once the scene has
        /// loaded, and only then does InitFishShow read it.
        /// </summary>
        List<AquariumFishCtrl> allFishList = new List<AquariumFishCtrl>();
        /// <summary>
        /// Holds one widget per fish in the tank. The eat, delete and refresh handlers find entries
        /// here by info.m_nFishID, so every widget must have its info set.
        /// </summary>
        List<UI_Aquarium_FishOpObj> fishOptionList = new List<UI_Aquarium_FishOpObj>();

        private Common.ImageAssetItem bgAsset;
        private Common.ImageAssetItem foodAsset;

        /// <summary>
        /// Compared with the owner ID in feed and eat results, so only this player's own actions
        /// trigger food drops, effects and eat animations.
        /// </summary>
        uint playerID;
        /// <summary>
        /// Seconds since this player's last confirmed feed. It starts above feedCD, so the first
        /// click is not blocked, and CreateFoodItem resets it to 0.
        /// </summary>
        float clickTime = 3f;
        /// <summary>
        /// Length in seconds of the feed button cooldown. Update uses it as the divisor for the
        /// button fill.
        /// </summary>
        float feedCD = 1.5f;
        Common.EffectAssetItem feedEffect;
        /// <summary>
        /// Created once, inside the load callback of feedEffect. Later feed-all results re-run it
        /// by switching it off and on again.
        /// </summary>
        GameObject m_Obj_FeedEffect;

		#region Load

		/// <summary>
		/// Wires every button to its handler and anchors the corner panels to the device safe area.
		/// The child paths must match the window prefab, because transform.Find returns null when a
		/// path is not found.
		/// </summary>
		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();

            UIEventListener.Get(m_Btn_Return).onClick = OnReturnClick;
            UIEventListener.Get(m_Btn_AddCap).onClick = OnAddCapClick;
            UIEventListener.Get(m_Btn_FishHourse).onClick = OnFishHourseClick;
            UIEventListener.Get(m_Btn_Teach).onClick = OnTeachClick;
            UIEventListener.Get(m_Btn_Data).onClick = OnDataClick;
            UIEventListener.Get(m_Btn_Visit).onClick = OnVisitClick;
            UIEventListener.Get(m_Btn_Exchange).onClick = OnExchangeClick;
            UIEventListener.Get(m_Btn_Feed.gameObject).onClick = OnAddFoodClick;
            UIEventListener.Get(HelpBtn).onClick = OnHelpClick;
            UIEventListener.Get(m_Btn_CollectAll).onClick = OnClickCollectAll;
            UIEventListener.Get(m_Btn_DelAll).onClick = OnClickDelAll;
            UIEventListener.Get(m_Btn_FeedAll).onClick = OnClickFeedAll;

            SafeArea.AddComponent(transform.Find("Panel_10/BL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_10/TR"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Top/Panel_11/TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Top/Panel_11/TR"), ESafeArea.Right, new List<string>() {"Sign"});
        }
        /// <summary>
        /// Flag taken from ExData when the window opens. OnReturnClick hands it back so the
        /// previous window can be restored.
        /// </summary>
        private UIFlag _preFlag;
        private UIWndData UIData;
		/// <summary>
		/// ExData is cast straight to UIFlag, so any caller that passes ExData must pass a UIFlag.
		/// Any other type throws here.
		/// </summary>
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
            UIData = wndData;

            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag)wndData.ExData;
            }

            bgAsset = new Common.ImageAssetItem("UI_BG/", "bg_aquarium");
            bgAsset.Load(() =>
            {
                m_MainBG.mainTexture = bgAsset.TexObject;
            });


            playerID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            // Only issues the request. ShowCup and UpdateFoodCount read whatever ClientFish holds
            // right now, and the listeners from RegisterMessage refresh the view when newer data
            // arrives.
            CSingleton<ClientFish>.Singleton.GetSelfAquariumInfo();
            ShowCup();
            UpdateFoodCount();
        }

        /// <summary>
        /// Scene loading and the death notices run as separate coroutines, so the notices can
        /// appear while the fish are still loading.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            StartCoroutine(LoadMode());
            StartCoroutine(ShowFishIsDied());
        }

        /// <summary>
        /// Polls one frame at a time until the Init callback sets the flag. The render texture and
        /// the fish widgets need the loaded fish objects, so they are built only after this wait.
        /// </summary>
        IEnumerator LoadMode()
        {
            bool isLoadComplete = false;
            aquariumCtrl = GetComponent<AquariumCtrl>();
            aquariumCtrl.Init(m_FishsContent, () => {
                isLoadComplete = true;
            });

            while (!isLoadComplete)
            {
                yield return null;
            }

            allFishList = aquariumCtrl.allFishObj;

            InitRenderTex();
            InitFishShow();
        }

        /// <summary>
        /// Each dictionary entry is an item config ID mapped to a count. For example, an entry with
        /// value 3 produces a tip with 3 as the count and that item's f_Name as the fish name. Tips
        /// are shown 0.8 s apart.
        /// </summary>
        IEnumerator ShowFishIsDied()
        {
            Dictionary<uint, uint> fishDic = CSingleton<ClientFish>.Singleton.GetLastFishList();
            if(fishDic != null && fishDic.Count > 0)
            {
                foreach(var fish in fishDic)
                {
                    var fishConfig = Config_t_item.Singleton.GetConfig(fish.Key);
                    UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("无人投食，您的{0}条{1}已死亡"), fish.Value, fishConfig.f_Name));
                    yield return new WaitForSeconds(0.8f);
                }
            }
        }
        #endregion

        #region 消息处理
        /// <summary>
        /// Every listener added here has a matching RemoveListener in RemoveMessage with the same
        /// event name and handler. A new event must be added to both places.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger.AddListener("str_OnAquariumCapChange", ShowCup);
            Messenger<List<long>>.AddListener("str_OnAquariumDelFish", DelFishRes);
            Messenger.AddListener("str_OnAquariumEnWater", AddFishRes);
            Messenger<uint, bool>.AddListener("str_OnAquariumFeedFish", AddFoodRes);
            Messenger.AddListener("str_OnAquariumUpdateInfo", UpdateFishMessRes);

            Messenger.AddListener("str_OnAquariumRewards", OnClickRewardsRes);
            Messenger<GameMsg_S2C_EatRes>.AddListener("str_OnAquariumFishEat", FishEatRes);
            Messenger<GameMsg_S2C_Daily>.AddListener("str_OnS2CUpdateDailyInfo", OnS2CUpdateDailyInfo);
            Messenger.AddListener("str_OnOneCollectAll", OnOneClickCollectRes);
            Messenger.AddListener("str_UpdateFoodCount", UpdateFoodCount);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("str_OnAquariumCapChange", ShowCup);
            Messenger<List<long>>.RemoveListener("str_OnAquariumDelFish", DelFishRes);
            Messenger.RemoveListener("str_OnAquariumEnWater", AddFishRes);
            Messenger<uint, bool>.RemoveListener("str_OnAquariumFeedFish", AddFoodRes);
            Messenger.RemoveListener("str_OnAquariumUpdateInfo", UpdateFishMessRes);

            Messenger.RemoveListener("str_OnAquariumRewards", OnClickRewardsRes);
            Messenger<GameMsg_S2C_EatRes>.RemoveListener("str_OnAquariumFishEat", FishEatRes);
            Messenger<GameMsg_S2C_Daily>.RemoveListener("str_OnS2CUpdateDailyInfo", OnS2CUpdateDailyInfo);
            Messenger.RemoveListener("str_OnOneCollectAll", OnOneClickCollectRes);
            Messenger.RemoveListener("str_UpdateFoodCount", UpdateFoodCount);
        }
        #endregion

        /// <summary>
        /// Seconds since the last periodic refresh request.
        /// </summary>
        float timer;
        /// <summary>
        /// Asks ClientFish for fresh aquarium data whenever timer passes 100 s. While the feed
        /// cooldown runs, the button fill is clickTime / feedCD, snapped to 1 above 0.95. For
        /// example, 0.75 s gives 0.5 and 1.45 s gives about 0.967, which becomes 1.
        /// </summary>
        private void Update()
        {
            timer += Time.deltaTime;
            clickTime += Time.deltaTime;
            if(timer > 100)
            {
                CSingleton<ClientFish>.Singleton.GetSelfAquariumInfo();
                timer = 0;
            }
            if (clickTime <= feedCD)
            {
                m_Btn_Feed.fillAmount = clickTime / feedCD > 0.95f ? 1 : clickTime / feedCD;
            }
        }


        /// <summary>
        /// When the window was opened from another one (PreUIID is not none), the personal info
        /// window is reopened with the stored flags before this window closes.
        /// </summary>
        void OnReturnClick(GameObject go)
        {
            if (UIData != null && UIData.PreUIID != UIFlag.none)
            {
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIData.PreUIID, _preFlag);
            }

            Close();
        }
        void OnAddCapClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_extend);
        }
        private UnityGMClient.RewardItemElem foodObj;
        /// <summary>
        /// Ignores clicks during the cooldown. With no food left, it opens the quick-buy window for
        /// item 94 and refreshes the count afterwards. Otherwise it sends a one-item feed request.
        /// clickTime is reset only in CreateFoodItem, when the server's feed result arrives.
        /// </summary>
        void OnAddFoodClick(GameObject go)
        {
            if (clickTime < feedCD)
            {
                return;
            }

            if (CSingleton<ClientFish>.Singleton.AquariumFoodCount <= 0)
            {
               var config = Config_t_item.Singleton.GetConfig(94);
                UI_QuickBuyWnd.CreateWnd(94, 1, UpdateFoodCount, true);
                return;
            }
            // Built once with item 94 and count 1, then reused for every feed request.
            if (foodObj == null)
            {
                foodObj = new UnityGMClient.RewardItemElem();
                foodObj.m_nItemID = 94;
                foodObj.m_nCount = 1;
                foodObj.m_nMatune = -1;
            }
            var createFoodID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            UnityGMClient.GameMsg_C2S_Feed msg = new UnityGMClient.GameMsg_C2S_Feed
            {
                m_nOwnerID = createFoodID,
                m_feed = foodObj
            };
            CSingleton<ClientFish>.Singleton.SendFeedFish(msg);
        }
        void OnClickFeedAll(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_feedallfish);
        }
        /// <summary>
        /// Sends the collect request only when ClientFish reports output waiting. Otherwise it just
        /// shows a tip and makes no server call.
        /// </summary>
        void OnClickCollectAll(GameObject go)
        {
            if(CSingleton<ClientFish>.Singleton.CheckAquariumCanRewardAll())
                CSingleton<ClientFish>.Singleton.SendOneClickCollect();
            else
                UIMessageMgr.ShowMessageTips(Localization.Get("当前无产出"));
        }
        void OnClickDelAll(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_delallfish);
        }
        void OnFishHourseClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_fishhourse);
        }
        void OnTeachClick(GameObject go)
        {
        }
        /// <summary>
        /// Fetches the daily data asynchronously. On failure it only logs the error. On success it
        /// opens the data window with the returned list.
        /// </summary>
        void OnDataClick(GameObject go)
        {
            CSingleton<ClientFish>.Singleton.GetFishDataInfo((string error, List<ClientData.FishDayData> list, bool isSuc) => {
                if (!isSuc)
                {
                    Debug.Log("Error:" + error);
                    return;
                }
                UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_data, UIFlag.none, false, list);
            });
        }
        void OnVisitClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_family);
        }
        void OnExchangeClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium_fishexchange);
        }
        void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false,  HelpType.Aquarium);
        }
        RenderTexture renderTex;
        /// <summary>
        /// The width follows the screen aspect at a fixed height of 720. For example, 1920x1080
        /// gives 1.777…×720 = 1280. The texture comes from Unity's temporary pool, and OnHideWnd
        /// gives it back with ReleaseTemporary.
        /// </summary>
        void InitRenderTex()
        {
            int width = System.Convert.ToInt32(AquariumDef.screenRate * 720);
            int height = 720;
            //第一个参数width 是贴图的宽 第二个参数height 是贴图的高 第三个参数0代表没有深度,24代表有深度
            renderTex = RenderTexture.GetTemporary(width, height, 24);
            //抗锯齿 2代表2倍 4代表4倍 8代表8倍
            renderTex.antiAliasing = 2;
            //设置贴图过滤模式 FilterMode.Bilinear是双线性
            renderTex.filterMode = FilterMode.Bilinear;
            //设置UV超出0-1的贴图采样方式 TextureWrapMode.Clamp速度快.但是在边缘区域有拉伸效果.TextureWrapMode.Repeat平铺效果.
            renderTex.wrapMode = TextureWrapMode.Clamp;
            //把贴图赋给另外的相机
            m_FishCamera.targetTexture = renderTex;
            //最后也要把贴图赋给一个预览用的UITexture
            m_ShowTexture.mainTexture = renderTex;
        }
        /// <summary>
        /// Clones the hidden template m_FishOpObj once for each loaded fish, parents the clone
        /// under m_FishOpRoot, and binds it to that fish so it can show its info.
        /// </summary>
        void InitFishShow()
        {
            for (int i = 0; i < allFishList.Count; i++)
            {
                var fishObj = Instantiate(m_FishOpObj);
                fishObj.SetActive(true);
                fishObj.transform.parent = m_FishOpRoot.transform;
                var fishOpCs = fishObj.GetComponent<UI_Aquarium_FishOpObj>();
                fishOpCs.Init(allFishList[i]);
                fishOpCs.ShowSelfMess();
                fishOptionList.Add(fishOpCs);
            }
        }

        /// <summary>
        /// Shows the fish count against the current capacity. For example, 5 fish with capacity 10
        /// shows the localized label followed by ":5/10". The expand button hides once the capacity
        /// reaches AquariumMaxCapCount.
        /// </summary>
        void ShowCup()
        {
            m_CapNum.text = string.Format("{0}:{1}/{2}", Localization.Get("容量"), CSingleton<ClientFish>.Singleton.myAquariumFishDir.Count, CSingleton<ClientFish>.Singleton.AquariumCapCount);
            m_Btn_AddCap.SetActive(CSingleton<ClientFish>.Singleton.AquariumCapCount < CSingleton<ClientFish>.Singleton.AquariumMaxCapCount);
        }
        /// <summary>
        /// Feed results from other players still refresh the food count, but only this player's
        /// results drop food or play the feed-all effect.
        /// </summary>
        void AddFoodRes(uint id,bool isfeedall)
        {
            if(id == playerID)
            {
                if(!isfeedall)
                    CreateFoodItem();
                else
                    OnFeedAllRes();
            }
            UpdateFoodCount();

        }
        /// <summary>
        /// Restarts the cooldown and spawns a food sprite from the template. The icon is loaded on
        /// the first use and applied in the load callback; later sprites reuse the loaded texture.
        /// The sprite is then handed to aquariumCtrl, which takes it from there.
        /// </summary>
        void CreateFoodItem()
        {
            m_Btn_Feed.fillAmount = 0;
            clickTime = 0;
            GameObject clone = GameObject.Instantiate(m_FoodPreObj.gameObject);
            clone.transform.parent = m_FishOpRoot.transform;
            clone.SetActive(true);
            clone.transform.localScale = Vector3.one;
            clone.AddComponent<UI_Aquarium_FoodItem>();
            
            if (foodAsset == null)
            {
                foodAsset = new Common.ImageAssetItem("ItemIcon/", AquariumDef.foodIcon);
                foodAsset.Load(() => {
                    clone.GetComponent<UITexture>().mainTexture = foodAsset.TexObject;
                });
            }
            else
            {
                clone.GetComponent<UITexture>().mainTexture = foodAsset.TexObject;
            }

            aquariumCtrl.AddFood(clone);
        }
        /// <summary>
        /// The first call loads the effect and instantiates it at the root's origin once loading
        /// finishes. Later calls only re-run the existing instance.
        /// </summary>
        private void OnFeedAllRes()
        {
            if (feedEffect == null)
            {
                feedEffect = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_weiyuyuer_001");
                feedEffect.Load(() => {
                    m_Obj_FeedEffect = Instantiate(feedEffect.Prefab, m_FishOpRoot.transform) as GameObject;
                    m_Obj_FeedEffect.transform.localPosition = Vector2.zero;
                    m_Obj_FeedEffect.transform.localRotation = Quaternion.identity;
                });
            }
            else if(m_Obj_FeedEffect!=null)
            {
                m_Obj_FeedEffect.SetActive(false);
                m_Obj_FeedEffect.SetActive(true);
            }
        }

        uint curFishCount;
        uint curFoodCount;
        /// <summary>
        /// The add sign appears only when the food count is exactly 0.
        /// </summary>
        void UpdateFoodCount()
        {
            curFoodCount = CSingleton<ClientFish>.Singleton.AquariumFoodCount;
            m_Label_AllFoodCount.text = curFoodCount.ToString();
            m_Sign_Add.SetActive(curFoodCount == 0);
        }

        /// <summary>
        /// Reads the fish that ClientFish just put in the water. For each one, it creates a widget
        /// and has aquariumCtrl spawn the fish. The widget joins fishOptionList right away, but its
        /// info text is filled only in the callback once the fish is ready.
        /// </summary>
        void AddFishRes()
        {
            var fishs = CSingleton<ClientFish>.Singleton.enWaterFishList;
            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("成功放入{0}条鱼"), fishs.Count));
            for (int i = 0; i < fishs.Count; i++)
            {
                var fishObj = Instantiate(m_FishOpObj);
                fishObj.transform.parent = m_FishOpRoot.transform;
                fishObj.SetActive(true);
                UI_Aquarium_FishOpObj fishOpCs = fishObj.GetComponent<UI_Aquarium_FishOpObj>();
                aquariumCtrl.AddFish(fishs[i], fishOpCs, true, () => {
                    fishOpCs.ShowSelfMess();
                });
                fishOptionList.Add(fishOpCs);
            }
            ShowCup();
        }
        /// <summary>
        /// When no widget matches an ID, Find returns null and List.Remove(null) just returns
        /// false. The controller is still asked to delete that fish. ShowCup runs once at the end.
        /// </summary>
        void DelFishRes(List<long> ids)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                var fishopcs = fishOptionList.Find(x => x.info.m_nFishID == ids[i]);
                fishOptionList.Remove(fishopcs);
                aquariumCtrl.DelFish(ids[i]);
            }
            ShowCup();
        }

        /// <summary>
        /// The reward window opens only when ClientFish holds at least one reward item.
        /// </summary>
        void OnClickRewardsRes()
        {
            var list = CSingleton<ClientFish>.Singleton.rewardItemList;
            if (list != null && list.Count > 0)
            {
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, list);
            }
        }

        /// <summary>
        /// Clears the pending drops of every fish locally instead of waiting for fresh data,
        /// raising FishChangeEvent(false) once per fish. It then refreshes every widget. Nothing
        /// happens when no widgets exist yet.
        /// </summary>
        void OnOneClickCollectRes()
        {
            if(fishOptionList.Count > 0)
            {
                var fishDic = CSingleton<ClientFish>.Singleton.myAquariumFishDir;
                foreach(var fish in fishDic)
                {
                    fish.Value.m_listDrop.Clear();
                    CSingleton<ClientFish>.Singleton.FishChangeEvent?.Invoke(false);
                }
                UpdateFishMessRes();
            }
        }

        /// <summary>
        /// Ignores results for other owners. It passes the added value to the first widget whose
        /// fish ID matches and then stops.
        /// </summary>
        void FishEatRes(GameMsg_S2C_EatRes msg)
        {
            if(msg.m_nOwnerID == playerID &&  fishOptionList.Count > 0)
            {
                for (int i = 0; i < fishOptionList.Count; i++)
                {
                    if(fishOptionList[i].info.m_nFishID == msg.m_nFishID)
                    {
                        fishOptionList[i].EatFoodRes(msg.m_nAddValue);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Syncs each widget with ClientFish's fish dictionary. A widget whose fish is no longer in
        /// the dictionary is deleted through DelFishRes, which removes it from fishOptionList, so
        /// i-- keeps the next widget from being skipped. For example, with three widgets and index
        /// 1 gone, i returns to 0 and then advances to the former index 2.
        /// </summary>
        void UpdateFishMessRes()
        {
            if(fishOptionList.Count > 0)
            {
                var fishInfoDic = CSingleton<ClientFish>.Singleton.myAquariumFishDir;
                for (int i = 0; i < fishOptionList.Count; i++)
                {
                    FishInfo fishinfo = null;
                    if (fishInfoDic.TryGetValue(fishOptionList[i].info.m_nFishID, out fishinfo))
                    {
                        fishOptionList[i].info = fishinfo;
                        fishOptionList[i].UpdateFishHangerInfo();
                        fishOptionList[i].UpdateFishGiftInfo();
                    }
                    else
                    {
                        List<long> ids = new List<long>();
                        ids.Add(fishOptionList[i].info.m_nFishID);
                        DelFishRes(ids);
                        i--;
                    }
                }
            }
        }

        void OnS2CUpdateDailyInfo(UnityGMClient.GameMsg_S2C_Daily msg)
        {
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium;
        }

        /// <summary>
        /// Releases the temporary render texture and detaches it from the camera and the preview
        /// first, so neither keeps drawing to or from it. It then disposes the scene and destroys
        /// the loaded assets.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (renderTex != null)
            {
                RenderTexture.ReleaseTemporary(renderTex);
            }

            m_ShowTexture.mainTexture = null;
            m_FishCamera.targetTexture = null;
            aquariumCtrl.OnDispose();

            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                m_MainBG.mainTexture = null;
            }

            if (foodAsset != null)
            {
                foodAsset.Destroy();
                foodAsset = null;
            }
            if (feedEffect != null)
            {
                feedEffect.Destroy();
                feedEffect = null;
            }
        }

        /// <summary>
        /// Registers one red point on the collect-all button. The lambda is evaluated by the red
        /// point system and shows the point while ClientFish reports collectable output.
        /// </summary>
        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.None, m_Btn_CollectAll.GetComponent<UISprite>(), new Vector2(25f, 25f), () =>
            {
                return CSingleton<ClientFish>.Singleton.CheckAquariumCanRewardAll();
            });
        }
    }

    /// <summary>
    /// Asset names and values shared by the aquarium windows.
    /// </summary>
    public class AquariumDef
    {
        /// <summary>
        /// Static initializer: it reads the screen size once, when the type is first used, so later
        /// resolution changes are not reflected.
        /// </summary>
        public static float screenRate = Screen.width * 1.0f/ Screen.height;
        public const string stone = "item_aquarium_fivecolorstone";//五彩石
        public const string MainBG = "bg_aquarium";//背景图
        public const string fishmeat = "item_aquarium_fishmeat";//鱼肉
        public const string shell = "item_aquarium_shell";//贝壳
        public const string dataBG = "bg_aquarium_data";//数据背景
        public const string bg_mask = "bg_mask";//遮罩
        public const string foodIcon = "item_fish_food";
        public const string commonBG = "idol_road_popwnd";
        public const string conmonBG_All = "BG_Common";
        public const string otherAquariumBottomTex = "bg_aquarium_mask";
        public const string fishingResSuccessTex = "fishingsuccess";
        public const string FishingFaildNPC = "FishingFaildNPC";

        public static float fishOutTime = 8;
    }
}
