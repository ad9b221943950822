/*
 * Drives the idol-road chapter map window. It remembers the current chapter per role, lays out
 * twelve city markers over a background, and shows the chapter's name and country picture. Showing
 * the window redraws the chapter, starting from the saved id on first show. The same redraw runs
 * again when a chapter config arrives on the Str_RefreshIdolRoad message or an event reward
 * succeeds. When opened from the world window it hides that window and the world map, and restores
 * both on hide; loaded textures are released in OnDestroy.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolRoad : UIWndBase
    {
        public const string Str_RefreshIdolRoad = "Str_RefreshIdolRoad";

        /// <summary>
        /// Chapter id kept in PlayerPrefs under a key built from the role id, so each role on the
        /// device keeps its own value; for example, role 42 reads "42_IdolRoad_ChapterID". With no
        /// stored key the getter returns 1.
        /// </summary>
        public int ChapterID
        {
            get
            {
                string key = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "_IdolRoad_ChapterID";
                return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 1;
            }
            set { PlayerPrefs.SetInt(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "_IdolRoad_ChapterID", value); }
        }

        [SerializeField] private UITexture BgTexture;
        [SerializeField] private UITexture BeautTexture;
        [SerializeField] private UITexture PathTexture;
        [SerializeField] private UITexture CountryTexture;
        [SerializeField] private GameObject CityItemPrefab;
        [SerializeField] private GameObject BtnBack;
        [SerializeField] private GameObject BtnSelectCountry;
        [SerializeField] private GameObject BtnPrevious;
        [SerializeField] private GameObject RedPoint;
        [SerializeField] private UILabel CountryName;

        /// <summary>
        /// Handles for the three fixed background images; each is created and loaded once in
        /// InitWndOnAwake and released in OnDestroy.
        /// </summary>
        private ImageAssetItem BgAsset;
        private ImageAssetItem BeautAsset;
        private ImageAssetItem PathAsset;
        /// <summary>
        /// Country pictures keyed by the chapter's resource name, so returning to a chapter reuses
        /// its texture; an entry is added only once its load finishes.
        /// </summary>
        private Dictionary<string, ImageAssetItem> CountryAssetDict = new Dictionary<string, ImageAssetItem>();
        /// <summary>
        /// Chapter currently shown; it is null until the first refresh, which is why the first
        /// OnShowWnd falls back to the saved ChapterID.
        /// </summary>
        private Item_t_idolroad_chapter Config;

        /// <summary>
        /// Local positions of the city markers; their count (twelve) sets how many CityItem
        /// instances refreshIdolRoad keeps under the background.
        /// </summary>
        private List<Vector3> cityPosList = new List<Vector3>
        {
            new Vector3(-173, -216, 0),
            new Vector3(47, -216, 0),
            new Vector3(271, -216, 0),
            new Vector3(474, -124, 0),
            new Vector3(268, -16, 0),
            new Vector3(46, -16, 0),
            new Vector3(-172, -16, 0),
            new Vector3(-378, 71, 0),
            new Vector3(-172, 180, 0),
            new Vector3(45, 180, 0),
            new Vector3(268, 180, 0),
            new Vector3(486, 180, 0),
        };

        /// <summary>
        /// City markers created so far, reused across refreshes rather than rebuilt.
        /// </summary>
        private List<CityItem> cityItemList = new List<CityItem>();

        /// <summary>
        /// Show data from the opener; only its preWnd is read, to decide whether the world window
        /// must be hidden and later restored.
        /// </summary>
        private ExtendIdolCombinationWnd CurrExtend;
        /// <summary>
        /// True when the chapter's finished event count has reached its total; set in
        /// refreshIdolRoad and passed to the red-point check in OnShowWnd.
        /// </summary>
        private bool HasDoneAllEvent = false;

        #region define
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_road;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(BtnBack).onClick = OnBackClick;
            UIEventListener.Get(BtnSelectCountry).onClick = OnSelectCountryClick;
            UIEventListener.Get(BtnPrevious).onClick = OnPreviousClick;

            // The null checks stop a repeated awake from loading a second copy; each texture is
            // assigned only when its load callback runs.
            if (BgAsset == null)
            {
                BgAsset = new ImageAssetItem("UI_BG/", "idol_road_bg2");
                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }
            if (BeautAsset == null)
            {
                BeautAsset = new ImageAssetItem("UI_BG/", "idol_road_beautiful");
                BeautAsset.Load(() =>
                {
                    BeautTexture.mainTexture = BeautAsset.TexObject;
                });
            }
            if (PathAsset == null)
            {
                PathAsset = new ImageAssetItem("UI_BG/", "idol_road_path");
                PathAsset.Load(() =>
                {
                    PathTexture.mainTexture = PathAsset.TexObject;
                });
            }

            Transform tr_currency = transform.Find("UI_CommonCurrency/Panel_23/Anchor_TL");
            SafeArea.AddComponent(tr_currency, ESafeArea.Left);
            bool toTop = false;
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_23/Anchor_TR"),
                ESafeArea.Right, new List<string>{"CurrencyRoot/Sprite_TopCurrencyBG"}, toTop);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Resets the ClientIdol flag on every show.
            if (CSingleton<ClientIdol>.Singleton.isOtherSceneToIdolRoad)
            {
                CSingleton<ClientIdol>.Singleton.isOtherSceneToIdolRoad = false;
            }

            if (wndData != null && wndData.ExData != null)
            {
                // Coming from the world window hides that window and the world map while this one
                // is up.
                CurrExtend = wndData.ExData as ExtendIdolCombinationWnd;
                if (CurrExtend.preWnd == UIFlag.ui_world)
                {
                    SetPreWndStatus(false);
                }
            }
            // Passing Config, which is null on the first show, makes refreshIdolRoad load the
            // chapter from the saved ChapterID; later shows redraw the last chapter.
            refreshIdolRoad(Config);
            // HasDoneAllEvent comes from the refresh just above, so this check must follow it. The
            // red point is only switched on here and is switched off by the country button.
            if (ClientIdol.isHaveDoneAll(true, HasDoneAllEvent))
            {
                RedPoint.SetActive(true);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            
            // Undoes the hiding done in OnShowWnd when the opener was the world window.
            SetPreWndStatus(true);
        }

        void OnDestroy()
        {
            // Each texture slot is cleared after its asset is destroyed so the widget no longer
            // points at the released texture.
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }
            if (BeautAsset != null)
            {
                BeautAsset.Destroy();
                BeautTexture.mainTexture = null;
            }
            if (PathAsset != null)
            {
                PathAsset.Destroy();
                PathTexture.mainTexture = null;
            }
            if (CountryAssetDict.Count > 0)
            {
                foreach (var item in CountryAssetDict)
                {
                    item.Value.Destroy();
                }
                CountryAssetDict.Clear();
            }
        }

        /// <summary>
        /// Shows or hides the world window's root and the world map controller together, only when
        /// the opener recorded in CurrExtend is ui_world; any other opener is left as it is.
        /// </summary>
        private void SetPreWndStatus(bool active)
        {
            if (CurrExtend != null)
            {
                if (CurrExtend.preWnd == UIFlag.ui_world)
                {
                    UIWndBase wndBase = UIManager.GetUIWnd(UIFlag.ui_world);
                    if (wndBase != null)
                        wndBase.SetActiveByRoot(active);

                    AppInterface.GUIModule.WorldMapCtrl.SetActive(active);
                }
            }
        }

        #endregion

        void OnBackClick(GameObject go)
        {
            Close();
        }

        void OnSelectCountryClick(GameObject go)
        {
            RedPoint.SetActive(false);
            // Hides the red point, then opens the country selection window with this window's id
            // passed along.
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_selectcountry, UIID);
        }

        void OnPreviousClick(GameObject go)
        {
            // Opens the previous-rewards window and hands it the chapter currently shown.
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_rewardprevious, UIID, false, Config);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener added here is removed in RemoveMessage. The chapter message carries
            // the config to show, and a reward success redraws the current chapter.
            Messenger<Item_t_idolroad_chapter>.AddListener(Str_RefreshIdolRoad, refreshIdolRoad);
            Messenger.AddListener(ClientIdol.Str_GetIdolEventRewardSuccess, GetIdolEventRewardSuccess);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<Item_t_idolroad_chapter>.RemoveListener(Str_RefreshIdolRoad, refreshIdolRoad);
            Messenger.RemoveListener(ClientIdol.Str_GetIdolEventRewardSuccess, GetIdolEventRewardSuccess);
        }

        void GetIdolEventRewardSuccess()
        {
            refreshIdolRoad(Config);
        }

        /// <summary>
        /// Picks the given config, or, when it is null, the one saved in ChapterID, then rebuilds
        /// the markers and ends by updating the country name and picture.
        /// </summary>
        void refreshIdolRoad(Item_t_idolroad_chapter config)
        {
            if (config == null)
            {
                config = Config_t_idolroad_chapter.Singleton.GetConfigById((uint)ChapterID);
            }
            // Writing ChapterID persists the choice, so a fresh window reopens on this chapter;
            // for example, a config for chapter 3 stores 3.
            Config = config;
            ChapterID = (int)config.f_ChapterID;
            // Example: 5 finished out of 5 events gives true; 4 out of 5 gives false.
            HasDoneAllEvent = CSingleton<ClientIdol>.Singleton.GetFinishedEventCountByID((uint)ChapterID)
                >= CSingleton<ClientIdol>.Singleton.GetEventCountByID((uint)ChapterID);

            List<Item_t_idolroad_level> levelList = config.SortedLevelList;
            int posCount = cityPosList.Count;
            // Grows the marker list to match cityPosList: the first refresh instantiates all
            // twelve, and later refreshes find them in cityItemList and create none.
            for (int i = 0; i < posCount; i++)
            {
                CityItem cityItem;
                if (cityItemList.Count > i)
                {
                    GameObject go = cityItemList[i].gameObject;
                    cityItem = cityItemList[i];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(BgTexture.gameObject, CityItemPrefab);
                    cityItem = go.GetComponent<CityItem>();
                    cityItemList.Add(cityItem);
                }
            }

            // Only the first marker is initialised, and it receives index 0 together with the
            // sorted levels, every position and every marker.
            cityItemList[0].InitItem(0, levelList, cityPosList, cityItemList);

            refreshCountryIcon();
        }

        /// <summary>
        /// Reads Config for the name and picture, so it must run after Config is assigned.
        /// </summary>
        void refreshCountryIcon()
        {
            CountryName.text = Config.f_ChapterName;

            // On a cache miss the picture loads asynchronously and is shown and cached in the
            // callback; on a hit the stored texture is shown at once.
            if (!CountryAssetDict.ContainsKey(Config.f_Chapter_Res))
            {
                ImageAssetItem asset = new ImageAssetItem("IdolRoad/", Config.f_Chapter_Res);
                asset.Load(() =>
                {
                    CountryTexture.mainTexture = asset.TexObject;
                    CountryAssetDict[Config.f_Chapter_Res] = asset;
                });
            }
            else
            {
                CountryTexture.mainTexture = CountryAssetDict[Config.f_Chapter_Res].TexObject;
            }
        }
    }
}
