/*
 * Lets the player choose a bait before fishing. InitWndOnAwake takes the bait table from
 * Config_t_fishing_bait, and each OnShowWnd builds one UI_Cell_FishingBait under m_Grid for every
 * bait that has an item config. Cells report equip clicks back through the IHandler interface, and
 * the window tracks one selected cell in m_CurrFishBait. Starting to fish stores the chosen bait's
 * ID on ClientFish, broadcasts "LocalPlayerGoToFish" with the fishing spot index and closes the
 * window. OnHideWnd destroys the cells and the background, so the next show starts empty.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    public class UI_FishingBaitWnd : UIWndBase, UI_Cell_FishingBait.IHandler
    {
        [SerializeField]
        private UISprite m_BtnClose;
        [SerializeField]
        private UI_Cell_FishingBait m_CellItem;
        [SerializeField]
        private UIGrid m_Grid;
        [SerializeField]
        private UISprite m_BtnStartFishing;
        [SerializeField]
        private UITexture m_Tex_BG;
        /// <summary>
        /// Keyed by bait item ID; InitWndOnAwake replaces it with the config's dictionary.
        /// </summary>
        private Dictionary<uint, Item_t_fishing_bait> m_AllFishingBait = new Dictionary<uint, Item_t_fishing_bait>();
        private Common.ImageAssetItem bgAsset;
        private List<UI_Cell_FishingBait> m_CellFishingBaitList = new List<UI_Cell_FishingBait>();
        private Room.FishingParameter m_FishingPar;
        private UIFlag m_preUIID;
        /// <summary>
        /// The selected cell, or null; at most one cell is marked selected at a time.
        /// </summary>
        private UI_Cell_FishingBait m_CurrFishBait;

        public static void Create(UIFlag m_preUIID, object exData)
        {
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_bait, m_preUIID, false, exData, UIFlag.none);
        }

        private bool IsSelectedFishBait(UI_Cell_FishingBait w)
        {
            return (this.m_CurrFishBait == w);
        }

        private void OnCloseClick(GameObject go)
        {
            this.Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < this.m_CellFishingBaitList.Count; i++)
            {
                this.m_CellFishingBaitList[i].ClearTx();
                UnityEngine.Object.Destroy(this.m_CellFishingBaitList[i].gameObject);
            }
            // Cells are cleared of their textures, destroyed and dropped from the list, so each
            // show adds a fresh set under the grid.
            this.m_CellFishingBaitList.Clear();
            this.m_CurrFishBait = null;
            if (this.bgAsset != null)
            {
                this.bgAsset.Destroy();
                this.bgAsset = null;
            }
        }

        private void OnStartFishingClick(GameObject go)
        {
            if (this.m_CurrFishBait == null)
            {
                // With no bait selected, only a localized tip appears and the window stays open.
                UIMessageMgr.ShowMessageTips(Localization.Get("当前还没装备鱼饵"));
            }
            else
            {
                // Reads the parameter again from ClientFish, replacing what OnShowWnd took from
                // ExData. If it is null, the bait is not stored and nothing is broadcast, but the
                // window still closes.
                this.m_FishingPar = CSingleton<ClientFish>.Singleton.CurFishParame;
                if (this.m_FishingPar != null)
                {
                    CSingleton<ClientFish>.Singleton.FishingFoodID = this.m_CurrFishBait.FishingBait.f_BaitID;
                    Common.Messenger.Messenger<byte>.Broadcast("LocalPlayerGoToFish", this.m_FishingPar.index);
                }
                this.Close();
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if ((wndData != null) && (wndData.ExData != null))
            {
                this.m_preUIID = wndData.PreUIID;
                // The as-cast gives null when ExData is of another type.
                this.m_FishingPar = wndData.ExData as Room.FishingParameter;
            }
            // The background asset is loaded again on each show and released in OnHideWnd.
            this.bgAsset = new Common.ImageAssetItem("UI_BG/", "idol_road_popwnd", true, false);
            this.bgAsset.Load(delegate {
                this.m_Tex_BG.mainTexture = this.bgAsset.TexObject;
            });
            int num = 0;
            foreach (KeyValuePair<uint, Item_t_fishing_bait> pair in this.m_AllFishingBait)
            {
                // A bait whose item ID has no item config gets no cell, only an error log.
                Item_t_item configData = Config_t_item.Singleton.GetConfig(pair.Key);
                if (configData != null)
                {
                    num++;
                    UI_Cell_FishingBait bait = this.m_CellItem.Instantiate(this.m_Grid.transform);
                    bait.InitUI(this, pair.Value, configData);
                    bait.Show = true;
                    // Each cell is named after its bait item ID.
                    bait.name = pair.Key.ToString();
                    this.m_CellFishingBaitList.Add(bait);
                }
                else
                {
                    Debug.LogError("ItemID Dot find:" + pair.Key);
                }
            }
        }

        public void OnClickBuy(UI_Cell_FishingBait w)
        {
        }

        public void OnClickEquip(UI_Cell_FishingBait w)
        {
            if (w != null)
            {
                // Toggles the selection: clicking the selected cell clears it, and clicking
                // another cell selects that one. For example, with A selected, clicking A leaves
                // nothing selected, while clicking B selects B.
                this.m_CurrFishBait = this.IsSelectedFishBait(w) ? null : w;
                for (int i = 0; i < this.m_CellFishingBaitList.Count; i++)
                {
                    bool isSelected = false;
                    isSelected = this.m_CurrFishBait == this.m_CellFishingBaitList[i];
                    // Every cell is reset with its own selected flag, which also clears the
                    // highlight of the previous selection.
                    this.m_CellFishingBaitList[i].Reset(isSelected);
                }
            }
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fishing_bait;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_BtnClose.cachedGameObject).onClick = new UIEventListener.VoidDelegate(this.OnCloseClick);
            UIEventListener.Get(this.m_BtnStartFishing.cachedGameObject).onClick = new UIEventListener.VoidDelegate(this.OnStartFishingClick);
            // Loaded once at awake; OnShowWnd goes through it on every show.
            this.m_AllFishingBait = Config_t_fishing_bait.Singleton.configDic;
        }
    }
}
