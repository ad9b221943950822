/*
 * Shows another player's aquarium, taken from the role data passed as the window's extra data, and
 * lets the viewer feed those fish and collect from them. On show it loads the background textures
 * and the food count. OnReadShow then starts LoadFish, which waits for AquariumCtrl to build the
 * fish before it creates the render texture, one operation panel per fish, and the owner and
 * collect labels. Feeding goes through ClientFish, and the replies arrive as Messenger events; the
 * feed and eat handlers act only when the reply's owner ID matches the shown player. OnHideWnd
 * releases the render texture, the panels and the loaded images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using Config;
using Common.Messenger;
using Modules.UI;
using Aquarium;

namespace Modules.UI
{

	public class UI_Aquarium_Others : UIWndBase 
	{
        /// <summary>
        /// Replaced by AquariumCtrl's list once LoadFish has finished loading.
        /// </summary>
        List<AquariumFishCtrl> allFishList = new List<AquariumFishCtrl>();
        Dictionary<uint, FishInfo> fishDir = new Dictionary<uint, FishInfo>();
        /// <summary>
        /// One operation panel per fish, in allFishList order; FishEatRes searches it by fish ID
        /// and OnHideWnd destroys and clears it.
        /// </summary>
        List<UI_Aquarium_FishOpObj> fishOptionList = new List<UI_Aquarium_FishOpObj>();

        [SerializeField] UITexture m_MainBG;
        
        [SerializeField] GameObject m_Btn_Return;
        [SerializeField] UISprite m_Btn_Feed;

        [SerializeField] UILabel m_Label_OwnerName;
        [SerializeField] UILabel m_Label_FeedAllCount;
        [SerializeField] UILabel m_Label_CurrentTimes;
        [SerializeField] UILabel m_Label_AllTimes;

        [SerializeField] UITexture m_Tex_Bottom;
        [SerializeField] GameObject m_FishsContent;

        //右侧鱼的操作面板
        [SerializeField] GameObject m_FishOpObj;
        [SerializeField] Camera m_FishCamera;
        [SerializeField] UITexture m_ShowTexture;
        [SerializeField] GameObject m_FishOpRoot;

        [SerializeField] GameObject m_FoodPre;
        
        /// <summary>
        /// Seconds since the last feed reply; it starts at 3, above feedCD, so the first click is
        /// accepted at once.
        /// </summary>
        private float clickTime = 3f;
        /// <summary>
        /// Feed cooldown in seconds; while clickTime is at most this value Update fills the button,
        /// e.g. 0.75 s after a reply gives fillAmount 0.5.
        /// </summary>
        private float feedCD = 1.5f;

        AquariumCtrl aCtrl;

        ImageAssetItem bgAsset;
        ImageAssetItem bottomAsset;
        ImageAssetItem foodAsset;
        OtherRolerFish rolerFish;
        OtherPlayerInfo otherInfo;

        uint playerID;
        private uint PlayerID
        {
            get {return playerID; }
            set { playerID = value; }
        }
        RenderTexture renderTex;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Feed.gameObject).onClick = OnFeedClick;
            UIEventListener.Get(m_Btn_Return).onClick = OnReturnClick;

            SafeArea.AddComponent(this.transform.Find("Panel_35/TL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("Panel_35/TR"), ESafeArea.Right);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // rolerFish and PlayerID are replaced only when extra data is passed; otherwise the
            // values from the previous show stay in use.
            if(wndData != null && wndData.ExData != null)
            {
                rolerFish = (OtherRolerFish)wndData.ExData;
                PlayerID = rolerFish.m_nRoleID;
            }
            bgAsset = new ImageAssetItem("UI_BG/", "bg_aquarium", true);
            bgAsset.Load(() =>
            {
                m_MainBG.mainTexture = bgAsset.TexObject;
            });

            bottomAsset = new ImageAssetItem("UI_BG/", "bg_aquarium_mask", true);
            bottomAsset.Load(() =>
            {
                m_Tex_Bottom.mainTexture = bottomAsset.TexObject;
            });

            // Shows the viewer's own food stock, which OnFeedClick checks before sending.
            m_Label_FeedAllCount.text = CSingleton<ClientFish>.Singleton.AquariumFoodCount.ToString();
        }
        public override void OnReadShow()
        {
            base.OnReadShow();
            StartCoroutine(LoadFish());
        }
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener added here has a matching removal in RemoveMessage with the same event
            // name and method.
            Messenger<uint,bool>.AddListener("str_OnAquariumFeedFish", AddFoodRes);
            Messenger<GameMsg_S2C_EatRes>.AddListener("str_OnAquariumFishEat", FishEatRes);
            Messenger.AddListener("str_OnAquariumCollect", OnCollectRes);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint,bool>.RemoveListener("str_OnAquariumFeedFish", AddFoodRes);
            Messenger<GameMsg_S2C_EatRes>.RemoveListener("str_OnAquariumFishEat", FishEatRes);
            Messenger.RemoveListener("str_OnAquariumCollect", OnCollectRes);
        }
        /// <summary>
        /// InitOther loads the fish and sets the flag in its callback; polling once per frame keeps
        /// the panel and label setup from running before aCtrl.allFishObj is filled.
        /// </summary>
        IEnumerator LoadFish()
        {
            bool isLoadComplete = false;
            aCtrl = this.GetComponent<AquariumCtrl>();
            aCtrl.InitOther(m_FishsContent,rolerFish.m_mapFish,PlayerID, () =>
            {
                isLoadComplete = true;
            });
            while (!isLoadComplete) {
                yield return null;

            }
            allFishList = aCtrl.allFishObj;
            InitRenderTex();
            InitFishShow();
            InitSimpleInfo();

        }
        /// <summary>
        /// clickTime keeps growing; only values up to feedCD update the button, so the fill stops
        /// changing once the cooldown has passed.
        /// </summary>
        private void Update()
        {
            clickTime += Time.deltaTime;

            if (clickTime <= feedCD)
            {
                m_Btn_Feed.fillAmount = clickTime / feedCD;
            }
        }
        private void InitRenderTex()
        {
            // Keeps an existing display texture; a new one is requested only after OnHideWnd has
            // cleared it.
            if (m_ShowTexture.mainTexture != null)
            {
                return;
            }
            // Height is fixed at 720 and width is scaled by AquariumDef.screenRate, e.g. a rate of
            // 1.5 gives 1080 x 720; the temporary texture is given back in OnHideWnd.
            int width = Convert.ToInt32(AquariumDef.screenRate * 720);
            int hight = 720;

            renderTex = RenderTexture.GetTemporary(width, hight, 24);
            renderTex.antiAliasing = 2;
            renderTex.filterMode = FilterMode.Bilinear;
            renderTex.wrapMode = TextureWrapMode.Clamp;
            m_FishCamera.targetTexture = renderTex;
            m_ShowTexture.mainTexture = renderTex;
        }
        void InitFishShow()
        {
            for (int i = 0; i < allFishList.Count; i++)
            {
                // Each clone of m_FishOpObj is activated, parented under m_FishOpRoot and bound to
                // one fish, showing it for the owner's ID.
                GameObject fishOp = GameObject.Instantiate(m_FishOpObj);
                fishOp.SetActive(true);
                fishOp.transform.parent = m_FishOpRoot.transform;
                var fish_op = fishOp.GetComponent<UI_Aquarium_FishOpObj>();
                fish_op.Init(allFishList[i]);
                fish_op.ShowFriendFishMess(PlayerID);
                fishOptionList.Add(fish_op);
                
            }
        }
        void InitSimpleInfo()
        {
            OtherPlayerInfo idinfo = CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfo(PlayerID);
            // With no cached info for the owner, the name is filled later by GetOtherInfo, which
            // removes its own listener after the first reply.
            if (idinfo == null)
            {
                Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", GetOtherInfo);
                CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(PlayerID);
            }
            else
            {
                m_Label_OwnerName.text = idinfo.Name;
            }

            UpdateFishHangerInfo();
            UpdateFishGiftInfo();
        }
        void UpdateFishGiftInfo()
        {
            for (int i = 0; i < fishOptionList.Count; i++)
            {
                fishOptionList[i].UpdateFishGiftInfo();
            }
            // The daily collect limit is read from constant config entry 1 on first use and
            // cached; a configured value of 0 makes it read again on every call.
            if (maxCollectCount == 0)
            {
                maxCollectCount = Config_t_aquarium_constant.Singleton.GetConfig(1).f_Times_For_All_Families;
            }
            // Current and maximum counts are shown in colour markup, e.g. current 2 and max 5 show
            // 2/5.
            m_Label_AllTimes.text = string.Format("{0}[FFED3BFF]{1}/{2}[-]", Localization.Get("每日收集次数:"), CSingleton<ClientFish>.Singleton.curCollectCountOfFriamy,maxCollectCount);
        }
        void UpdateFishHangerInfo()
        {
            for (int i = 0; i < fishOptionList.Count; i++)
            {
                fishOptionList[i].UpdateFishHangerInfo();
            }
        }
        uint maxCollectCount = 0;
        RewardItemElem foodObj;
        void OnFeedClick(GameObject go)
        {
            // clickTime is reset only in AddFoodRes, so the cooldown runs from the feed reply, not
            // from the click.
            if(clickTime < feedCD)
            {
                return;
            }
            if (CSingleton<ClientFish>.Singleton.AquariumFoodCount <= 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("饲料不足!"));
                return;
            }
            // The feed item is built once and reused for every request: item 94, count 1,
            // m_nMatune -1.
            if (foodObj == null)
            {
                foodObj = new RewardItemElem();
                foodObj.m_nItemID = 94;
                foodObj.m_nCount = 1;
                foodObj.m_nMatune = -1;
            }
            GameMsg_C2S_Feed feed = new GameMsg_C2S_Feed();
            feed.m_nOwnerID = PlayerID;
            feed.m_feed = foodObj;
            // Nothing changes locally here; the food object and the cooldown reset come from
            // AddFoodRes when the feed event arrives.
            CSingleton<ClientFish>.Singleton.SendFeedFish(feed, false);

        }

        void FishEatRes(GameMsg_S2C_EatRes msg)
        {
            // Replies for other aquariums are ignored; within this one, only the first panel whose
            // fish ID matches gets the added value.
            if (msg.m_nOwnerID == PlayerID)
            {
                for (int i = 0; i < fishOptionList.Count; i++)
                {
                    if (fishOptionList[i].info.m_nFishID == msg.m_nFishID)
                    {
                        fishOptionList[i].EatFoodRes(msg.m_nAddValue);
                        break;
                    }
                }
            }
        }
        void AddFoodRes(uint id, bool isfeedall)
        {
            
            // Only feed results for the shown owner spawn food; the isfeedall flag is not read.
            if(id == PlayerID)
            {
                m_Btn_Feed.fillAmount = 0;
                clickTime = 0;
                m_Label_FeedAllCount.text = CSingleton<ClientFish>.Singleton.AquariumFoodCount.ToString();
                // Each reply spawns one food object under the panel root carrying
                // UI_Aquarium_FoodItem, so each piece sends at most one eat request; it is then
                // passed to aCtrl.AddFood.
                GameObject food = GameObject.Instantiate(m_FoodPre.gameObject);
                food.transform.parent = m_FishOpRoot.transform;
                food.SetActive(true);
                food.transform.localScale = Vector3.one;
                food.AddComponent<UI_Aquarium_FoodItem>();
                // The icon is loaded on the first feed, and its texture is reused for later food
                // until OnHideWnd destroys it.
                if(foodAsset == null)
                {
                    foodAsset = new ImageAssetItem("ItemIcon/", "item_fish_food", true);
                    foodAsset.Load(() =>
                    {
                        food.GetComponent<UITexture>().mainTexture = foodAsset.TexObject;
                    });
                }
                else
                {
                    food.GetComponent<UITexture>().mainTexture = foodAsset.TexObject;
                }
                aCtrl.AddFood(food);

            }
        }
        private void GetOtherInfo(OtherPlayerInfo info)
        {
            otherInfo = info;
            m_Label_OwnerName.text = info.Name;
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherInfo);

        }
        void OnCollectRes()
        {
            // Rewards come from ClientFish's collect list and open the reward window only when it
            // is non-empty; the collect counter refreshes either way.
            List<RewardItemElem> list = CSingleton<ClientFish>.Singleton.collectRewardItems;
            if(list != null && list.Count > 0)
            {
                UIManager.ShowUISync( UIFlag.ui_item_reward, UIFlag.none, list, UIFlag.none);
            }
            UpdateFishGiftInfo();
        }
        void OnReturnClick(GameObject go)
        {
            Close();
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_other;
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Releasing the texture and clearing both the camera target and the display texture
            // lets InitRenderTex create a fresh one on the next show.
            if (renderTex != null)
            {
                RenderTexture.ReleaseTemporary(renderTex);
                renderTex = null;
            }
            m_ShowTexture.mainTexture = null;
            m_FishCamera.targetTexture = null;
            aCtrl.OnDispose();
            for (int i = 0; i < fishOptionList.Count; i++)
            {
                if (fishOptionList[i] != null)
                {
                    Destroy(fishOptionList[i].gameObject);
                }
            }
            fishOptionList.Clear();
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
            if (bottomAsset != null)
            {
                bottomAsset.Destroy();
                bottomAsset = null;
                m_Tex_Bottom.mainTexture = null;
            }
            CSingleton<ClientFish>.Singleton.ClearCollectData();

        }
    }
}
