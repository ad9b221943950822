/*
 * Shows one handbook entry and the other stages of its chain, up to three, with a model view,
 * attribute markers and a reward button. OnShowWnd takes a SpilitData holding the entry and the
 * opening window, hides that window, resolves the chain with InitConfig and selects the stage the
 * entry occupies. Each stage button sets curConfig, starts a coroutine that loads the spirit model
 * by f_FemaleComposeID, and refreshes the markers, tip, price and get button. The get button sends
 * a reward request; the reply message opens a reward popup and refreshes the button. The
 * modelRequest counter lets a model load that finishes after a newer one was requested discard its
 * result.
 */
using System.Collections;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Payload passed as ExData. config is the entry to open at; wnd is the opening window, hidden
    /// while this one is open and shown again in OnHideWnd.
    /// </summary>
    public class SpilitData
    {
        public Item_t_Illustratedhandbook config;
        public UIWndBase wnd;
    }

    public class UI_IllSpilit_Detail : UIWndBase
    {
        [SerializeField] private GameObject BtnBack;

        [SerializeField] private GameObject BtnOne;

        [SerializeField] private GameObject BtnTwo;

        [SerializeField] private GameObject BtnThree;

        [SerializeField] private UITexture bgTexture;

        [SerializeField] private UISpiritTextureCtrl textureCtrl;

        [SerializeField] private Transform TipTrans;

        [SerializeField] private UILabel Tip;

        [SerializeField] private UISprite BtnGet;

        [SerializeField] private UILabel GetLabel;

        [SerializeField] private UILabel HasGet;

        [SerializeField] private BoxCollider GetCollider;

        [SerializeField] private UILabel Price;

        [SerializeField] private UILabel Process;


        [SerializeField] private UIGrid uiGrid;

        [SerializeField] private Transform CanTake;
        [SerializeField] private Transform CanSingleFly;
        [SerializeField] private Transform CanDoubleFly;
        [SerializeField] private Transform CanSingleRide;
        [SerializeField] private Transform CanDoubleRide;
        [SerializeField] private Transform CanHuanShen;
        [SerializeField] private Transform CanHuanHua;
        [SerializeField] private Transform CanHeTi;


        private NGUIAssetItem spilitModel;
        private ImageAssetItem bgAsset;
        private readonly bool[] hasGet = new bool[3];
        /// <summary>
        /// The stages of the current chain; any of them may be null, and the stage buttons do
        /// nothing for a null stage.
        /// </summary>
        private Item_t_Illustratedhandbook config_One;
        private Item_t_Illustratedhandbook config_Two;
        private Item_t_Illustratedhandbook config_Three;
        /// <summary>
        /// Stage currently displayed; the reward request and the get button state both read it.
        /// </summary>
        private Item_t_Illustratedhandbook curConfig;
        private UISpirit spilit;
        private GameObject spilitCamera;
        private UIWndBase preWnd;
        private EffectAssetItem bgEffect;
        private Transform bgEffectTrans;
        private uint spilitHuanID;
        private uint spilitShenID;
        /// <summary>
        /// hasHuan and hasShen are reset only when a new chain is loaded, so they carry over
        /// between stages of one chain.
        /// </summary>
        private bool hasHuan;
        private bool hasShen;
        /// <summary>
        /// Increased by every DestoryModel; a model load captures it and drops its result if the
        /// value has changed by the time the model arrives.
        /// </summary>
        private int modelRequest;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_illspilit_detail;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnBack).onClick = OnBackClick;
            UIEventListener.Get(BtnOne).onClick = OnOneClick;
            UIEventListener.Get(BtnTwo).onClick = OnTwoClick;
            UIEventListener.Get(BtnThree).onClick = OnThreeClick;
            UIEventListener.Get(BtnGet.gameObject).onClick = OnGetClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Stage one is the default when no data is passed.
            var type = 1;
            if (wndData != null)
            {
                if (wndData.ExData != null)
                {
                    var d = (SpilitData) wndData.ExData;
                    preWnd = d.wnd;
                    type = InitConfig(d.config);
                    // The opening window stays hidden until OnHideWnd shows it again.
                    preWnd.SetActiveByRoot(false);
                }
            }

            if (bgAsset == null)
            {
                var imageAsset = new ImageAssetItem("UI_BG/", "HandBook_C");
                bgAsset = imageAsset;
                // The callback checks that bgAsset is still this item, so a load finishing after a
                // hide, which nulls bgAsset, does not set the texture.
                bgAsset.Load(delegate { if (bgAsset == imageAsset) bgTexture.mainTexture = imageAsset.TexObject; });
            }

            if (bgEffect == null)
            {
                var effectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox,"uifx_xinwumima_001");
                bgEffect = effectAsset;
                bgEffect.Load(delegate()
                {
                    // Same guard for the effect: a load finishing after a hide, or after a newer
                    // effect item replaced this one, creates nothing.
                    if (bgEffect != effectAsset) return;
                    var effect = Instantiate(effectAsset.Prefab) as GameObject;
                    effect.transform.parent = bgTexture.transform;
                    bgEffectTrans = effect.transform;
                    bgEffectTrans.localPosition = Vector3.zero;
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    effect.AddComponent<UIParticlesEffectAutoSort>();
                });
            }


            // Opens the stage that the passed entry occupies in its chain.
            if (type == 1)
            {
                OnOneClick(null);
            } else if (type == 2)
            {
                OnTwoClick(null);
            } else if (type == 3)
            {
                OnThreeClick(null);
            }

        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            preWnd.SetActiveByRoot(true);
            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                bgTexture.mainTexture = null;
            }
            if (bgEffect != null)
            {
                bgEffect.Destroy();
                bgEffect = null;
                if (bgEffectTrans != null)
                {
                    Destroy(bgEffectTrans.gameObject);
                    bgEffectTrans = null;
                }
            }
            // Destroys the shown spirit and also advances modelRequest, so a load still in
            // progress discards its model.
            DestoryModel();
        }

        /// <summary>
        /// Fills the stage configs from the f_Pre/f_Next links and returns which stage (1 to 3) the
        /// passed config is. A config with no f_Pre and no f_Next is treated as a single first
        /// stage.
        /// </summary>
        private int InitConfig(Item_t_Illustratedhandbook config)
        {
            var type = 1;
            // All stage slots and both ownership flags are cleared, so nothing from a previously
            // opened chain remains.
            config_One = null;
            config_Two = null;
            config_Three = null;
            hasHuan = false;
            hasShen = false;
            if (config.f_Pre == 0 && config.f_Next != 0)
            {
                config_One = config;
                config_Two = Config_t_Illustratedhandbook.Singleton.GetConfig(config_One.f_Next);
                // A chain may be two stages long; config_Three then stays null.
                if (config_Two.f_Next != 0)
                {
                    config_Three = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Two.f_Next);
                }

                type = 1;
            } else if (config.f_Pre != 0 && config.f_Next != 0)
            {
                // A middle stage links directly to both neighbours.
                config_One = Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Pre);
                config_Two = config;
                config_Three = Config_t_Illustratedhandbook.Singleton.GetConfig(config.f_Next);
                type = 2;
            } else if (config.f_Pre != 0 && config.f_Next == 0)
            {
                // A last stage walks backwards. A two-stage chain opened from its second entry
                // puts that entry in config_Three, the first in config_Two, and leaves config_One
                // null. The same chain opened from its first entry puts the second entry in
                // config_Two instead.
                config_Three = config;
                config_Two = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Three.f_Pre);
                if (config_Two.f_Pre != 0)
                {
                    config_One = Config_t_Illustratedhandbook.Singleton.GetConfig(config_Two.f_Pre);
                }

                type = 3;
            }
            else if (config.f_Pre == 0 && config.f_Next == 0)
            {
                config_One = config;
                type = 1;
            }

            return type;
        }

        private IEnumerator LoadModel(uint spilitId)
        {
            // The old model is removed and the counter advanced before the request number is
            // captured, so this load owns the new value.
            DestoryModel();
            var request = modelRequest;
            var isLoad = false;
            AppInterface.GUIModule.CreateUISpirit(spilitId, delegate(UISpirit sp)
            {
                // A newer load or a hide happened meanwhile. Clicking stage one then stage two
                // quickly makes the first callback see a changed counter and destroy its spirit.
                if (request != modelRequest)
                {
                    AppInterface.GUIModule.DestroyUISpirit(sp.number);
                    isLoad = true;
                    return;
                }
                spilit = sp;
                textureCtrl.TargetSpirit = sp;
                spilitCamera = sp.spiritCamera;
                isLoad = true;
            });
            // Waits a frame at a time until the callback runs in either branch.
            while (!isLoad)
                yield return null;
        }

        private void DestoryModel()
        {
            modelRequest++;
            if (textureCtrl.TargetSpirit != null)
            {
                AppInterface.GUIModule.DestroyUISpirit(textureCtrl.TargetSpirit.number);
                textureCtrl.TargetSpirit = null;
            }
        }

        private void UpdateUI(Item_t_Illustratedhandbook config)
        {
            // All eight markers are hidden first so only this stage's attributes show; values 1 to
            // 8 each turn on one marker and other values are ignored.
            CanTake.gameObject.SetActive(false);
            
            CanSingleFly.gameObject.SetActive(false);
            CanDoubleFly.gameObject.SetActive(false);
            CanSingleRide.gameObject.SetActive(false);
            CanDoubleRide.gameObject.SetActive(false);
            CanHuanShen.gameObject.SetActive(false);
            CanHuanHua.gameObject.SetActive(false);
            CanHeTi.gameObject.SetActive(false);
            foreach (var attr in config.OperationAttrList)
            {
                switch (attr)
                {
                    case 1:
                        CanTake.gameObject.SetActive(true);
                        break;
                    case 2:
                        CanSingleFly.gameObject.SetActive(true);
                        break;
                    case 3:
                        CanDoubleFly.gameObject.SetActive(true);
                        break;
                    case 4:
                        CanSingleRide.gameObject.SetActive(true);
                        break;
                    case 5:
                        CanDoubleRide.gameObject.SetActive(true);
                        break;
                    case 6:
                        CanHuanShen.gameObject.SetActive(true);
                        break;
                    case 7:
                        CanHuanHua.gameObject.SetActive(true);
                        break;
                    case 8:
                        CanHeTi.gameObject.SetActive(true);
                        break;
                }
            }
          
            // Repositions after the markers are toggled so hidden ones leave no gaps in the grid.
            uiGrid.Reposition();

            // The tip row is hidden when the entry has no provenance text.
            if (string.IsNullOrEmpty(config.f_ProvenanceDescription))
            {
                TipTrans.gameObject.SetActive(false);
            }
            else
            {
                TipTrans.gameObject.SetActive(true);
                Tip.text = config.f_ProvenanceDescription;
            }
           
            // Sets the price text, then the get button state, which depends on curConfig having
            // been set by the caller.
            Price.text = config.FeMaleReward;
            UpdateGetButton();
        }

        #region  点击事件

        private void OnBackClick(GameObject go)
        {
            Close();
        }

        private void OnOneClick(GameObject go)
        {
            if (config_One != null)
            {
                curConfig = config_One;
                // The compose id must be a numeric string; uint.Parse throws otherwise.
                var _id = uint.Parse(config_One.f_FemaleComposeID);
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(_id));

                UpdateUI(config_One);
                // Setting the toggle keeps the stage button highlighted when the stage is selected
                // from code with a null sender.
                BtnOne.GetComponent<UIToggle>().value = true;
            }
        }

        private void OnTwoClick(GameObject go)
        {
            if (config_Two != null)
            {
                curConfig = config_Two;
                var _id = uint.Parse(config_Two.f_FemaleComposeID);
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(_id));

                UpdateUI(config_Two);
                BtnTwo.GetComponent<UIToggle>().value = true;
            }
        }

        private void OnThreeClick(GameObject go)
        {
            if (config_Three != null)
            {
                curConfig = config_Three;
                var _id = uint.Parse(config_Three.f_FemaleComposeID);
                UICoroutine.uiCoroutine.StartCoroutine(LoadModel(_id));
                // Same steps as the other stage buttons, for the third stage.
                UpdateUI(config_Three);
                BtnThree.GetComponent<UIToggle>().value = true;
            }
        }


        private void OnGetClick(GameObject go)
        {
            //领取
            CSingleton<ClientItem>.Singleton.GetFinishHandbookReward(curConfig.f_IllustratedHandbookID);
        }

        #endregion

        #region  消息事件

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Added here and removed in RemoveMessage with the same name and handler, so the pair
            // must stay matched.
            Messenger<uint>.AddListener("Str_OnGetFinishHandbookReward", GetHandBookRewardBack);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("Str_OnGetFinishHandbookReward", GetHandBookRewardBack);
        }

        private void GetHandBookRewardBack(uint handBookId)
        {
            // The dictionary indexer throws if the id is missing from IllHandBookDict.
            var config = Config_t_Illustratedhandbook.Singleton.IllHandBookDict[handBookId];
            var onlyitem = new RewardItemElem();
            // The popup lists a single item with id 25, whose count is parsed from the entry's
            // MaleReward string.
            onlyitem.m_nItemID = 25u;
            onlyitem.m_nCount = uint.Parse(config.MaleReward);
            onlyitem.m_nMatune = -1;
            var list = new System.Collections.Generic.List<RewardItemElem>();
            list.Add(onlyitem);
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, list);
            // Re-reads FinishHandBookList so the button reflects the claim.
            UpdateGetButton();
        }

        #endregion

        private void UpdateGetButton()
        {
            // A finished entry shows the claimed label. Finishing a later stage also marks the
            // earlier ones as reachable: claiming stage three sets both flags, which later lets
            // stage one or two be claimed.
            if (CSingleton<ClientItem>.Singleton.FinishHandBookList.Contains(curConfig.f_IllustratedHandbookID))
            {
                HasGet.gameObject.SetActive(true);
                BtnGet.gameObject.SetActive(false);

                if (curConfig == config_Three)
                {
                    hasShen = true;
                    hasHuan = true;
                }
                else if (curConfig == config_Two)
                {
                    hasHuan = true;
                    
                }
                
                Process.text = Localization.Get("已集齐") + "[F94545FF]1/1[-]";
            }
            else
            {
                // Counts owned spirits matching the current stage's compose id and flags ownership
                // of the later stages; a missing stage reads as id 0 and is skipped by its null
                // check.
                uint num = 0;
                var one = System.Convert.ToUInt32(curConfig.f_FemaleComposeID);
                // A chain without a second stage reads as 0 here.
                var two = config_Two != null ? System.Convert.ToUInt32(config_Two.f_FemaleComposeID) : 0u;
                var three = config_Three != null ? System.Convert.ToUInt32(config_Three.f_FemaleComposeID) : 0u;
                var spiritList = CSingleton<ClientSpirit>.Singleton.GetAllOwnedSpiritList();
                for (var j = 0; j < spiritList.Count; j++)
                {
                    
                    if (spiritList[j].Config.f_SpiritID == one)
                    {
                        num++;
                    }

                    if (config_Two != null && spiritList[j].Config.f_SpiritID == two)
                    {
                        hasHuan = true;
                    }

                    if (config_Three != null && spiritList[j].Config.f_SpiritID == three)
                    {
                        hasShen = true;
                    }

                }
             

                // The reward is open when the current stage is owned, or when a later stage is
                // owned or claimed. For example, a player who owns only the stage-three spirit and
                // views stage one gets num = 0 and hasShen = true, so the button is enabled.
                if (num > 0 || (curConfig == config_One && (hasHuan || hasShen)) || (curConfig == config_Two && hasShen))
                {
                    HasGet.gameObject.SetActive(false);
                    BtnGet.gameObject.SetActive(true);
                    BtnGet.spriteName = "btn_1";
                    Price.color = Color.black;
                    GetLabel.color = Color.black;
                    GetCollider.enabled = true;
                    Process.text = Localization.Get("已集齐") + "[F94545FF]1/1[-]";
                }
                else
                {
                    HasGet.gameObject.SetActive(false);
                    BtnGet.gameObject.SetActive(true);
                    // Locked state: grey sprite, white text and a disabled collider so clicks do
                    // nothing, with progress shown as 0/1.
                    BtnGet.spriteName = "btn_1_un";
                    Price.color = Color.white;
                    GetLabel.color = Color.white;
                    GetCollider.enabled = false;
                    Process.text = Localization.Get("已集齐") + "[49FFC5FF]0/1[-]";
                }
            }
        }
    }
}
