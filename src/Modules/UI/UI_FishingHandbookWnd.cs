/*
 * Lists the fishing handbook and lets the player claim the reward of each lit entry. Awake asks
 * ClientFish for the aquarium info. The "str_OnAquariumUpdateInfo" broadcast then builds one cell
 * per handbook config row. A cell click checks myHandbookDir and sends a claim request only for an
 * entry that is lit but not yet claimed. The reply shows the rewards of the cell that was last
 * clicked and refreshes it. The background texture loads on show and is released on hide.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FishingHandbookWnd : Modules.UI.UIWndBase, UI_Cell_FishingHandBook.IHandler
    {
        [SerializeField] private UISprite m_BtnClose;
        [SerializeField] private UIGrid m_grid;
        [SerializeField] private UI_Cell_FishingHandBook m_FishingHandBookTemplate;
        [SerializeField]
        private UITexture m_Tex_BG;
        /// <summary>
        /// Non-null means loading or loaded. OnHideWnd clears it, so the next show loads it again.
        /// </summary>
        private ImageAssetItem BGAsset;
        /// <summary>
        /// The last clicked cell, set even when no request is sent. OnLightHandbookRes reads it to
        /// know which rewards to show.
        /// </summary>
        private UI_Cell_FishingHandBook curCellClieck = null;
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_handbook, UIFlag.none, false, null);
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fishing_handbook;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();


            UIEventListener.Get(m_BtnClose.cachedGameObject).onClick = OnCloseClick;
            // The reply arrives later as "str_OnAquariumUpdateInfo", which builds the grid in
            // OnUpdateAquariumInfo.
            CSingleton<ClientFish>.Singleton.GetSelfAquariumInfo();
        }

        public override void OnShowWnd(Modules.UI.UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (BGAsset == null)
            {
                BGAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd", true);
                BGAsset.Load(() =>
                {
                    m_Tex_BG.mainTexture = BGAsset.TexObject;
                });
            }
        }

        void OnUpdateAquariumInfo()
        {
            List<Item_t_fishing_handbook> handbook = Config_t_fishing_handbook.Singleton.AllFishingHandBook;
            for (int i = 0; i < handbook.Count; i++)
            {
                Item_t_fishing_handbook data = handbook[i];
                UI_Cell_FishingHandBook w = m_FishingHandBookTemplate.Instantiate(m_grid.transform);
                // Passing this as the handler makes clicks on the cell call OnClickCell.
                w.Init(this, data, data.f_FishID);

                w.name = data.f_FishID.ToString();
                w.Show = true;

            }
            // Called once after all cells are added, so the grid lays them out a single time.
            m_grid.Reposition();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener("str_OnFishHandBookRes", OnLightHandbookRes);
            Common.Messenger.Messenger.AddListener("str_OnAquariumUpdateInfo", OnUpdateAquariumInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("str_OnFishHandBookRes", OnLightHandbookRes);
            Common.Messenger.Messenger.RemoveListener("str_OnAquariumUpdateInfo", OnUpdateAquariumInfo);
        }

        private void OnCloseClick(GameObject go)
        {
            Close();
        }


        /// <summary>
        /// A fish id missing from myHandbookDir means not lit. A value of true means already
        /// claimed, and false means a claim request is sent.
        /// </summary>
        public void OnClickCell(UI_Cell_FishingHandBook w)
        {
            curCellClieck = w;
            if (w != null && w.HandBook != null)
            {
                Dictionary<uint, bool> dir = CSingleton<ClientFish>.Singleton.myHandbookDir;
                if (dir.ContainsKey(w.FishID))
                {
                    bool isGet = false;
                    dir.TryGetValue(w.FishID, out isGet);
                    if (isGet)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("已领取过该图鉴奖励"));
                        return;
                    }
                    else
                    {
                        GameMsg_C2S_FishHandbook gMc = new GameMsg_C2S_FishHandbook();
                        gMc.m_nFishType = w.FishID;
                        CSingleton<ClientFish>.Singleton.SendFishHandBook(gMc);
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("该图鉴暂未点亮"));

                }

            }
        }

        private void OnLightHandbookRes()
        {
            if (curCellClieck != null)
            {
                // The reward string is parsed into items, each with its count cast to uint and
                // m_nMatune set to 0, as the item reward window expects.
                List<GameHelper.RewardItem> tempItem = GameHelper.ParseRewards(curCellClieck.HandBook.f_Reward);
                List<RewardItemElem> rewardlist = new List<RewardItemElem>();

                for (int i = 0; i<tempItem.Count; i++)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.m_nCount = (uint)tempItem[i].ItemCount;
                    item.m_nItemID = tempItem[i].ItemID;
                    item.m_nMatune = 0;
                    rewardlist.Add(item);
                }
                UIManager.ShowUISync(UIFlag.ui_item_reward, rewardlist);
                curCellClieck.UpdateInfo(false);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (BGAsset != null)
            {
                BGAsset.Destroy();
                BGAsset = null;
                m_Tex_BG.mainTexture = null;
            }
        }
    }
}
