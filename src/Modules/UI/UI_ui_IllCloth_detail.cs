/*
 * Shows the detail page of a handbook outfit chain of up to three tiers, with a dressed character
 * model, the pieces of the chosen tier, its reward and the claim buttons. OnShowWnd takes a
 * ClothDetail, hides the calling window, fills the tier slots through InitConfig, loads the
 * background art through ShowWndSync, and then simulates a click on the starting tier's tab. Each
 * tab click loads the model and runs UpdateUI, which sets clothList and curConfig and then
 * refreshes the nine piece slots and the get button. Claims go through ClientItem, and their
 * results return as Messenger events.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class ui_IllCloth_detail : UIWndBase
    {
        /// <summary>
        /// Tier of the selected tab: Star1 sets Chu, Star2 sets Huan and Star3 sets Shen.
        /// </summary>
        private enum StarClothType
        {
            Chu = 0,
            Huan = 1,
            Shen = 2,
        }

        [SerializeField] GameObject BtnBack;

        [SerializeField] GameObject Star1;
        [SerializeField] GameObject Star2;
        [SerializeField] GameObject Star3;

        [SerializeField] GameObject BtnPrevious;

        [SerializeField] GameObject BtnLover;

        [SerializeField] UILabel Name;
        [SerializeField] UISprite BtnGet;
        [SerializeField] UILabel GetLabel;
        [SerializeField] UILabel HasGet;
        [SerializeField] UILabel Price;

        [SerializeField] UISprite BtnGetSuiteReward;
        [SerializeField] UILabel GetSuiteRewardLabel;

        [SerializeField] GameObject ItemPrefab;
        [SerializeField] UIGrid uiGrid;

        [SerializeField] Transform ConstellationsTrans;
        [SerializeField] UITexture BgTexture;
        [SerializeField] UITexture IconTexture;

        [SerializeField] UICharacterTextureCtrl textureCtrl;

        /// <summary>
        /// Tier slots filled by InitConfig. A slot can be null, or can still hold the value from an
        /// earlier show when the current branch does not set it.
        /// </summary>
        private Item_t_Illustratedhandbook config_One;
        private Item_t_Illustratedhandbook config_Two;
        private Item_t_Illustratedhandbook config_Three;
        /// <summary>
        /// Tier currently on screen, set by UpdateUI and read by the get-button logic and the
        /// reward callback.
        /// </summary>
        private Item_t_Illustratedhandbook curConfig;

        /// <summary>
        /// Copied from ClothDetail. It shows the constellation part and lets tier three offer the
        /// suite reward.
        /// </summary>
        private bool IsStarCloth = false;

        private ImageAssetItem bgAsset;
        private ImageAssetItem iconAsset;

        private NewPlayer.UIPlayer player;
        private Camera roleCamera;

        /// <summary>
        /// Index from the first compose item that has a nonzero lovers index. It stays 0 when none
        /// has one, and 0 hides BtnLover.
        /// </summary>
        private uint loversShowIndex = 0;

        /// <summary>
        /// Window that opened this page. It is hidden on show and shown again in OnHideWnd; it is
        /// set only when ExData is present.
        /// </summary>
        private UIWndBase mWnd;
        private EffectAssetItem bgEffect;
        private Transform bgEffectTrans;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_illcloth_detail;
        }

        /// <summary>
        /// Nine piece slots created once in InitWndOnAwake. Slot i shows clothList[i], and any slot
        /// beyond the list is shown empty.
        /// </summary>
        private UI_IllCloth_Copoment[] clothCopomentArray = new UI_IllCloth_Copoment[9];
        /// <summary>
        /// Stays at Shen until a tab click sets it. OnPreviousClick and OnGetClick branch on it.
        /// </summary>
        private StarClothType curClothType = StarClothType.Shen;

        /// <summary>
        /// Owned-piece tally. UpdateUI resets it, UpdateClothCopoments adds to it, and
        /// UpdateGetButton compares it with clothList.Count.
        /// </summary>
        private int hasCollectCount = 0;
        private List<ClientItemData> clothList;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(BtnBack).onClick = OnBackClick;

            UIEventListener.Get(Star1).onClick = OnStar1Click;
            UIEventListener.Get(Star2).onClick = OnStar2Click;
            UIEventListener.Get(Star3).onClick = OnStar3Click;

            UIEventListener.Get(BtnPrevious).onClick = OnPreviousClick;

            UIEventListener.Get(BtnLover).onClick = OnLoverClick;

            UIEventListener.Get(BtnGet.gameObject).onClick = OnGetClick;

            UIEventListener.Get(BtnGetSuiteReward.gameObject).onClick = OnGetSuitRewardClick;

            // Builds the nine slot instances from ItemPrefab under the grid. The grid is
            // positioned once, here, not on every show.
            for (int i = 0; i < 9; i++)
            {
                GameObject itemgo = NGUITools.AddChild(uiGrid.gameObject, ItemPrefab);
                itemgo.SetActive(true);
                clothCopomentArray[i] = itemgo.GetComponent<UI_IllCloth_Copoment>();
            }
            uiGrid.Reposition();

            HasGet.gameObject.SetActive(false);

            // The right-hand safe-area adjustment is also given the path of the currency
            // background sprite.
            SafeArea.AddComponent(transform.Find("Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"),
                ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Without ExData the page opens tier one, using whatever tier slots remain from the
            // last show.
            int index = 1;

            if (wndData != null && wndData.ExData != null)
            {
                ClothDetail detail = (ClothDetail)wndData.ExData;
                index = InitConfig(detail.config);
                IsStarCloth = detail.StarCloth;
                mWnd = detail.wnd;
                mWnd.SetActiveByRoot(false);

                ConstellationsTrans.gameObject.SetActive(IsStarCloth);

                // A Boy role reads the male list; any other sex reads the female list.
                var list = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? detail.config.MaleComposeList : detail.config.FeMaleComposeList;
                loversShowIndex = 0;
                // Stops at the first item that has a lovers index. If none has one, the loop ends
                // with the value still 0.
                foreach (var i in list)
                {
                    loversShowIndex = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(i.ItemID);
                    if (loversShowIndex > 0)
                        break;
                }

                BtnLover.SetActive(loversShowIndex > 0);
            }

            ShowWndSync();

            // Hidden here for every show; OnStar3Click shows it again when the outfit is a star
            // cloth.
            BtnGetSuiteReward.gameObject.SetActive(false);

            // The tab handlers ignore their GameObject argument, so passing null simply selects
            // that tier as if its tab were clicked.
            if (index == 1)
            {
                OnStar1Click(null);
            }
            else if (index == 2)
            {
                OnStar2Click(null);
            }
            else if (index == 3)
            {
                OnStar3Click(null);
            }
        }

        /// <summary>
        /// Fills the tier slots around the given config and returns the tier to open (1 to 3). A
        /// middle tier loads both neighbours, and an end tier walks the chain from its own side.
        /// The first and third branches take only three-tier chains, so two-tier chains reach the
        /// fourth and fifth branches, which hide Star3. Slots a branch does
        /// not set keep the value from the last show.
        /// </summary>
        private int InitConfig(Item_t_Illustratedhandbook config)
        {
            // Undoes the Star3 hiding that a two-tier chain may have left from an earlier show.
            Star3.gameObject.SetActive(true);

            int index = 1;
            // Example: with f_Pre 0, f_Next A and A.f_Next 0, this test fails on A, and so do the
            // next two. The fourth branch then matches, giving tier one with Star3 hidden.
            if (config.f_Pre == 0 && config.f_Next != 0 && Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Next).f_Next != 0)
            {
                config_One = config;

                config_Two = Config_t_Illustratedhandbook.Singleton.GetConfig(config_One.f_Next);
                if (config_Two.f_Next != 0)
                    config_Three = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Two.f_Next);

                index = 1;
            }
            else if (config.f_Pre != 0 && config.f_Next != 0)
            {
                config_One = Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Pre);
                config_Two = config;
                config_Three = Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Next);

                index = 2;
            }
            else if (config.f_Pre != 0 && config.f_Next == 0 && Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Pre).f_Pre != 0)
            {
                config_Three = config;
                config_Two = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Three.f_Pre);
                if (config_Two.f_Pre != 0)
                    config_One = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Two.f_Pre);

                index = 3;
            }
            else if (config.f_Pre == 0 && config.f_Next != 0)
            {
                config_One = config;
                config_Two = Config_t_Illustratedhandbook.Singleton.GetConfig(config_One.f_Next);
                config_Three = null;

                Star3.gameObject.SetActive(false);

                index = 1;
            }
            else if (config.f_Pre != 0 && config.f_Next == 0)
            {
                // The end of a two-tier chain is shown as tier two, with its predecessor as tier
                // one.
                config_Two = config;
                config_One = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Two.f_Pre);
                config_Three = null;

                Star3.gameObject.SetActive(false);

                index = 2;
            }
            else
            {
                // A config with no neighbours fills only the first slot. Star3 stays visible and
                // the other slots keep their old values.
                config_One = config;
                index = 1;
            }

            return index;
        }

        /// <summary>
        /// Dresses the shared UI character in the tier's outfit and finishes once the load callback
        /// has run. A Girl uses role 3 with the female list and a Boy uses role 2 with the male
        /// list. Any other sex leaves role 0 and a null list.
        /// </summary>
        IEnumerator LoadModel(Item_t_Illustratedhandbook config, Sex_Type sex)
        {
            bool isLoad = false;

            byte roleId = 0;
            List<ClientItemData> cloth = null;
            if (sex == Sex_Type.Girl)
            {
                roleId = 3;
                cloth = config.FeMaleComposeList;
            }
            else if (sex == Sex_Type.Boy)
            {
                roleId = 2;
                cloth = config.MaleComposeList;
            }

            // Each tab click starts another load, so player and roleCamera end up holding
            // whichever load reports back last.
            AppInterface.GUIModule.ShowUIPlayer(roleId, cloth, delegate (NewPlayer.UIPlayer result)
            {
                isLoad = true;

                player = result;
                roleCamera = player.CreateRoleCamera();
                textureCtrl.TargetPlayer = player;

                player.PutOnAllCostumes(cloth);
            });

            while (!isLoad)
            {
                yield return null;
            }
        }

        private void ShowWndSync()
        {
            // The constellation icon comes from config_Three, so a star cloth needs a third tier
            // slot.
            if (IsStarCloth && iconAsset == null)
            {
                iconAsset = new ImageAssetItem("StarSignImage/", string.Format("StarSign_S_{0}", config_Three.f_Constellation), true);
                iconAsset.Load(delegate ()
                {
                    IconTexture.mainTexture = iconAsset.TexObject;
                });
            }
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "HandBook_L", false);
                bgAsset.Load(delegate ()
                {
                    BgTexture.mainTexture = bgAsset.TexObject;
                });
            }
            // OnHideWnd nulls bgEffect, so the effect is rebuilt on every show. bgAsset and
            // iconAsset are destroyed and nulled there too, so they are loaded again.
            if (bgEffect == null)
            {
                bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                bgEffect.Load(delegate ()
                {
                    GameObject bgEffectObj = GameObject.Instantiate(bgEffect.Prefab) as GameObject;
                    bgEffectObj.transform.parent = BgTexture.transform;
                    bgEffectTrans = bgEffectObj.transform;
                    // The effect sits 100 units in from the left edge of the screen, in
                    // BgTexture's local space. For example, a width of 1920 gives x = -960 + 100 =
                    // -860.
                    bgEffectTrans.localPosition = new Vector3((-Screen.width / 2f) + 100f, 0, 0);
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    bgEffectObj.AddComponent<UIParticlesEffectAutoSort>();
                });
            }
        }

        /// <summary>
        /// The order matters here. clothList and curConfig are set first, the tally is reset, then
        /// the slots are counted, and only then is the button judged against that count.
        /// </summary>
        private void UpdateUI(Item_t_Illustratedhandbook config, Sex_Type sex)
        {
            clothList = null;
            curConfig = config;
            // Girl and Both use the female list, name and reward text; every other value uses the
            // male ones.
            if (sex == Sex_Type.Girl || sex == Sex_Type.Both)
            {
                clothList = config.FeMaleComposeList;
                Name.text = config.f_FemaleName;
                Price.text = config.FeMaleReward;
            }
            else
            {
                clothList = config.MaleComposeList;
                Name.text = config.f_MaleName;
                Price.text = config.MaleReward;
            }

            hasCollectCount = 0;
            UpdateClothCopoments();
            UpdateGetButton();
        }

        /// <summary>
        /// Decides whether the current tier shows the claimed label or the get button, and which
        /// look the button takes.
        /// </summary>
        private void UpdateGetButton()
        {
            bool hasGet = false;

            List<uint> list = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            // Current tier already claimed: the claimed label replaces the button.
            if (list.Contains(curConfig.f_IllustratedHandbookID))
            {
                HasGet.gameObject.SetActive(true);
                BtnGet.gameObject.SetActive(false);
                hasGet = true;
            }
            else if (curConfig.f_Next != 0)
            {
                // Next tier already claimed: the button is shown, and the sprite and label colours
                // are left as they were.
                if (list.Contains(curConfig.f_Next))
                {
                    HasGet.gameObject.SetActive(false);
                    BtnGet.gameObject.SetActive(true);
                    hasGet = true;
                }
            }
            else
            {
                Item_t_Illustratedhandbook next = Config_t_Illustratedhandbook.Singleton.GetConfig(curConfig.f_Next);
                if (next != null && list.Contains(next.f_Next))
                {
                    HasGet.gameObject.SetActive(false);
                    BtnGet.gameObject.SetActive(true);
                    hasGet = true;
                }
            }

            if (!hasGet)
            {
                //自己集齐后可领
                if (hasCollectCount >= clothList.Count)
                {
                    HasGet.gameObject.SetActive(false);
                    BtnGet.gameObject.SetActive(true);
                    BtnGet.spriteName = "btn_1";
                    Price.color = Color.black;
                    GetLabel.color = Color.black;
                    return;
                }

                // Otherwise the button uses the muted sprite with white text. It stays clickable,
                // because OnGetClick does not check its look.
                HasGet.gameObject.SetActive(false);
                BtnGet.gameObject.SetActive(true);
                BtnGet.spriteName = "btn_1_un";
                Price.color = Color.white;
                GetLabel.color = Color.white;
            }
        }

        /// <summary>
        /// Draws the piece slots. It also counts owned pieces into hasCollectCount, and does not
        /// reset that tally first.
        /// </summary>
        private void UpdateClothCopoments(bool forcehasCollected = false)
        {
            List<uint> list = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            // Pieces are drawn as collected when this tier or a later tier has been claimed. For
            // example, tier one with f_Next B not claimed, and B.f_Next C claimed, is forced as
            // collected.
            if (list.Contains(curConfig.f_IllustratedHandbookID))
            {
                forcehasCollected = true;
            }
            else if (curConfig.f_Next != 0)
            {
                if (list.Contains(curConfig.f_Next))
                {
                    forcehasCollected = true;
                }
                else
                {
                    var config = Config_t_Illustratedhandbook.Singleton.GetConfig(curConfig.f_Next);
                    if (config.f_Next != 0 && list.Contains(config.f_Next))
                    {
                        forcehasCollected = true;
                    }
                }
            }

            for (int i = 0; i < clothList.Count; i++)
            {
                uint itemid = clothList[i].ItemID;
                // Item ids missing from Config_t_item are neither counted nor drawn, so their slot
                // keeps its previous content.
                if (Config_t_item.Singleton.configDic.ContainsKey(itemid))
                {
                    if (CSingleton<ClientItem>.Singleton.GetItemAllCount(itemid) > 0)
                        hasCollectCount++;
                    clothCopomentArray[i].ShowUI(Config_t_item.Singleton.configDic[itemid], forcehasCollected);
                }
            }

            // Clears every slot past the end of the list, up to the ninth.
            for (int i = clothList.Count; i < 9; i++)
            {
                clothCopomentArray[i].ShowEmpty();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Shows the calling window again before the page's own assets are released.
            mWnd.SetActiveByRoot(true);

            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                BgTexture.mainTexture = null;
            }
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                IconTexture.mainTexture = null;
            }

            // Destroys the latest model, and the camera's parent object with it.
            if (roleCamera != null)
            {
                player.model.Destroy();
                Destroy(roleCamera.transform.parent.gameObject);
            }

            for (int i = 0; i < clothCopomentArray.Length; i++)
            {
                clothCopomentArray[i].HideUI();
            }

            if (bgEffect != null)
            {
                bgEffect.Destroy();
                bgEffect = null;
                Destroy(bgEffectTrans.gameObject);
            }
        }

        /// <summary>
        /// RemoveMessage must remove these same two handlers to match.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<uint>.AddListener("Str_OnGetFinishHandbookReward", GetHandBookRewardBack);
            Messenger.AddListener("Str_HandBookAdditionalReward", GetAdditionalRewardCallBack);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<uint>.RemoveListener("Str_OnGetFinishHandbookReward", GetHandBookRewardBack);
            Messenger.RemoveListener("Str_HandBookAdditionalReward", GetAdditionalRewardCallBack);
        }

        /// <summary>
        /// Handles the suite reward event by listing the rewards of the third tier and refreshing
        /// the suite button.
        /// </summary>
        private void GetAdditionalRewardCallBack()
        {
            var rewardList1 = config_Three.StarSuitRewardList;
            List<RewardItemElem> rewardList = new List<RewardItemElem>();
            for (int i = 0; i < rewardList1.Count; i++)
            {
                RewardItemElem elem = new RewardItemElem()
                {
                    m_nItemID = rewardList1[i].ItemID,
                    m_nCount = uint.Parse(rewardList1[i].ItemCount.ToString()),
                    m_nMatune = int.Parse(rewardList1[i].HoldTime.ToString()),
                };
                rewardList.Add(elem);
            }
            UI_ItemRewardWnd.Create(rewardList);
            RefreshGetSuiteRewardState();
        }

        private void GetHandBookRewardBack(uint handBookID)
        {
            // Events for other handbook ids are ignored. The reward shown is a single consume item
            // whose amount is parsed from MaleReward.
            if (handBookID == curConfig.f_IllustratedHandbookID)
            {
                var config = Config_t_Illustratedhandbook.Singleton.IllHandBookDict[handBookID];

                RewardItemElem elem = new RewardItemElem();
                elem.m_nItemID = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IllustrationCion);
                elem.m_nCount = uint.Parse(config.MaleReward);
                elem.m_nMatune = -1;

                List<RewardItemElem> list = new List<RewardItemElem>();
                list.Add(elem);

                // Opens the reward window with this page's UIID, then re-judges the get button
                // against FinishHandBookList.
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, list);

                UpdateGetButton();
            }
        }

        public void RefreshGetSuiteRewardState()
        {
            // Once the suite reward has been taken, the button is muted and its collider is
            // disabled so it cannot be clicked. Otherwise it is active.
            if (CSingleton<ClientItem>.Singleton.HasGotAdditionalHandBookList.Contains(config_Three.f_IllustratedHandbookID))
            {
                BtnGetSuiteReward.spriteName = "btn_1_un";
                GetSuiteRewardLabel.text = Localization.Get("已领取套装奖励");
                GetSuiteRewardLabel.color = Color.white;
                BtnGetSuiteReward.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                BtnGetSuiteReward.spriteName = "btn_1";
                GetSuiteRewardLabel.text = Localization.Get("领取套装奖励");
                GetSuiteRewardLabel.color = Color.black;
                BtnGetSuiteReward.GetComponent<BoxCollider>().enabled = true;
            }
        }

        #region Click
        private void OnBackClick(GameObject go)
        {
            Close();
        }

        private void OnStar1Click(GameObject go)
        {
            // With an empty tier slot, only the suite button is hidden.
            if (config_One != null)
            {
                var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(config_One, sex));

                UpdateUI(config_One, sex);
                curClothType = StarClothType.Chu;
                // This second pass runs after UpdateUI has already drawn the slots, and it adds to
                // hasCollectCount again.
                UpdateClothCopoments();
                Star1.gameObject.GetComponent<UIToggle>().value = true;
            }

            if (IsStarCloth)
            {
                BtnGetSuiteReward.gameObject.SetActive(false);
            }
        }

        private void OnStar2Click(GameObject go)
        {
            if (config_Two != null)
            {
                var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(config_Two, sex));

                UpdateUI(config_Two, sex);
                curClothType = StarClothType.Huan;
                UpdateClothCopoments();
                Star2.gameObject.GetComponent<UIToggle>().value = true;
            }

            if (IsStarCloth)
            {
                BtnGetSuiteReward.gameObject.SetActive(false);
            }
        }

        private void OnStar3Click(GameObject go)
        {
            if (config_Three != null)
            {
                var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(config_Three, sex));

                UpdateUI(config_Three, sex);
                curClothType = StarClothType.Shen;
                UpdateClothCopoments();
                Star3.gameObject.GetComponent<UIToggle>().value = true;

                // Only a selected tier three of a star cloth shows the suite button and refreshes
                // its state.
                if (IsStarCloth)
                {
                    BtnGetSuiteReward.gameObject.SetActive(true);
                    RefreshGetSuiteRewardState();
                }
            }
        }

        private void OnPreviousClick(GameObject go)
        {
            // Opens the preview flow with the config of the selected tier.
            if (curClothType == StarClothType.Chu)
            {
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illprevious, UIFlag.ui_illcloth_detail, false, config_One);
            }
            else if (curClothType == StarClothType.Huan)
            {
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illprevious, UIFlag.ui_illcloth_detail, false, config_Two);
            }
            else if (curClothType == StarClothType.Shen)
            {
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illprevious, UIFlag.ui_illcloth_detail, false, config_Three);
            }
        }

        private void OnLoverClick(GameObject go)
        {
            UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
        }

        private void OnGetClick(GameObject go)
        {
            List<uint> list = CSingleton<ClientItem>.Singleton.FinishHandBookList;

            // Sends a claim only when the selected tier is not in FinishHandBookList. The outcome
            // arrives through the Str_OnGetFinishHandbookReward event.
            if (curClothType == StarClothType.Chu && !list.Contains(config_One.f_IllustratedHandbookID))
            {
                CSingleton<ClientItem>.Singleton.GetFinishHandbookReward(config_One.f_IllustratedHandbookID);
                return;
            }
            else if (curClothType == StarClothType.Huan && !list.Contains(config_Two.f_IllustratedHandbookID))
            {
                CSingleton<ClientItem>.Singleton.GetFinishHandbookReward(config_Two.f_IllustratedHandbookID);
                return;
            }
            else if (curClothType == StarClothType.Shen && !list.Contains(config_Three.f_IllustratedHandbookID))
            {
                CSingleton<ClientItem>.Singleton.GetFinishHandbookReward(config_Three.f_IllustratedHandbookID);
                return;
            }
        }

        private void OnGetSuitRewardClick(GameObject go)
        {
            if (config_Three != null)
            {
                // The tip is shown while the coin reward is still unclaimed, but the preview still
                // opens below.
                if (!HasGet.gameObject.activeSelf)
                    UIMessageMgr.ShowMessageTips(Localization.Get("请先领取密钥币奖励"));

                List<ClientItemData> itemList = new List<ClientItemData>();
                foreach (GameHelper.RewardItem item in config_Three.StarSuitRewardList)
                {
                    itemList.Add(ClientItemData.CreateItem(item.ItemID, (uint)item.ItemCount));
                }

                // Already taken gives HasGet, a visible claimed label gives CanGet, and anything
                // else stays UnCanGet.
                IllRewardState state = IllRewardState.UnCanGet;
                if (CSingleton<ClientItem>.Singleton.HasGotAdditionalHandBookList.Contains(config_Three.f_IllustratedHandbookID))
                    state = IllRewardState.HasGet;
                else if (HasGet.gameObject.activeSelf)
                    state = IllRewardState.CanGet;

                UI_IllRewardPrevious.Create(itemList.ToArray(), state, config_Three.f_IllustratedHandbookID, true);
            }
        }
        #endregion
    }



    /// <summary>
    /// Show data for this page: the tier config to open, whether it is a star cloth, and the window
    /// to hide while the page is open.
    /// </summary>
    public class ClothDetail
    {
        public Item_t_Illustratedhandbook config;
        public bool StarCloth;
        public UIWndBase wnd;
    }
}
