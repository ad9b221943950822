/*
 * A quick-decompose window. It lists resolvable items from either the child bag or the main bag,
 * chosen by a bool in the window data, and shows coin and red-gem totals for the selected ones.
 * Rows come from a wrap-content helper that calls OnInitItems for each visible row. Toggling an
 * item broadcasts Str_ResetResolveRewardUI so the totals are recomputed. Resolving goes through a
 * password window when a resolve password is set; otherwise it sends the request directly. The
 * result message then opens the reward popup with the cached totals.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using System;
using Common;
using UnityGMClient;
using ClientData;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_QuickResolve : UIWndBase
    {

        #region Comp
        [SerializeField] private UITexture m_TxBg;
        [SerializeField] private GameObject BtnClose;

        [SerializeField] private UIWrapContentHelper wrapContentHelper;
        [SerializeField] private GameObject CellPrefab;
        [SerializeField] private UILabel Coin;
        [SerializeField] private UILabel RedGem;
        [SerializeField] private GameObject BtnQuickResolve;
        #endregion

        /// <summary>
        /// Broadcast by UI_QuickResolveItem after a selection toggle.
        /// </summary>
        public const string Str_ResetResolveRewardUI = "Str_ResetResolveRewardUI";
        private Dictionary<int, Dictionary<int, float>> cachedTagScroll = new Dictionary<int, Dictionary<int, float>>();
        private List<NGUIAssetItem> m_asset = new List<NGUIAssetItem>();

        private List<UI_QuickResolveRow> quickResolveRow = new List<UI_QuickResolveRow>();
        private List<ClientData.ClientItemData> curItemList = new List<ClientData.ClientItemData>();
        private static bool isChildBag = false;
        /// <summary>
        /// Maps each selected item's SingleID to how many times it appears; it is rebuilt on every
        /// resolve request.
        /// </summary>
        private Dictionary<long, byte> dict = new Dictionary<long, byte>();
        private ImageAssetItem m_AssetBg;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_quickresolve;
        }


        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
            UIEventListener.Get(BtnQuickResolve).onClick = OnQuickResolve;
            wrapContentHelper.onInitItem = OnInitItems;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // True means the list comes from the child bag and the request goes to BabyDecompose.
            isChildBag = (bool)wndData.ExData;
            if (m_AssetBg == null)
            {
                m_AssetBg = new ImageAssetItem("CommonTex/", "panel_bg_new_big");
                m_AssetBg.Load(new Action(() =>
                {
                    m_TxBg.mainTexture = m_AssetBg.TexObject;
                }));
            }
            curItemList.Clear();
            if (isChildBag)
                curItemList = CSingleton<ClientData.ClientBaby>.Singleton.GetCanResolveItemList();
            else
                curItemList = CSingleton<ClientData.ClientItem>.Singleton.GetCanResolveItemList();


            OnShowWndSync();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(Str_ResetResolveRewardUI, ResetResolveRewardUI);
            // Str_OnQuickResolve runs the same request path as the no-password case.
            Messenger.AddListener("Str_OnQuickResolve", QuickResolveHandler);
            Messenger<bool>.AddListener("Str_OnResolveItemResHandle", OnDecomposedMsgReturn);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(Str_ResetResolveRewardUI, ResetResolveRewardUI);
            Messenger.RemoveListener("Str_OnQuickResolve", QuickResolveHandler);
            Messenger<bool>.RemoveListener("Str_OnResolveItemResHandle", OnDecomposedMsgReturn);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            curItemList.Clear();
            for (int i = 0, max = quickResolveRow.Count; i < max; i++)
            {
                quickResolveRow[i].HideAllItem();
            }
            if (m_AssetBg != null)
            {
                m_AssetBg.Destroy();
                m_AssetBg = null;
            }

        }

        /// <summary>
        /// Rows receive the shared list and a start index, so cells edit the same ClientItemData
        /// objects that the totals and request read.
        /// </summary>
        private void OnInitItems(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            quickResolveRow[wrapIndex].InitData(minIndex, maxIndex, curItemList);
        }

        public void OnShowWndSync()
        {
            // Cells are created from the prefab only once; later shows reuse the collected rows.
            if (!wrapContentHelper.WasInitPrefab)
            {
                List<GameObject> goList = wrapContentHelper.PrepareCell(CellPrefab);
                for (int i = 0, count = goList.Count; i < count; i++)
                {
                    UI_QuickResolveRow image = goList[i].GetComponent<UI_QuickResolveRow>();
                    if (image)
                        quickResolveRow.Add(image);
                }
            }

            ResetPanel(true);

            ResetResolveRewardUI();
        }

        private void ResetPanel(bool isResetPanel)
        {
            wrapContentHelper.SetItemRange(curItemList.Count);
            if (isResetPanel)
                wrapContentHelper.ResetPanelAndClildPos();
            else
                wrapContentHelper.ResetChildPositions();

        }

        private uint coin = 0;
        private uint redGem = 0;
        /// <summary>
        /// Only selected items count. A permanent item adds its configured decompose product, and
        /// any other selected item adds 1 coin. Example: selected permanent items with "1,5" and
        /// "6,2" plus one timed item give coin 6 and red gem 2.
        /// </summary>
        void ResetResolveRewardUI()
        {
            coin = 0;
            redGem = 0;
            for (int i = 0, max = curItemList.Count; i < max; i++)
            {
                if (curItemList[i].IsSelect)
                {
                    if (curItemList[i].IsForever)
                    {
                        // The config value is stripped of surrounding quotes and split on commas
                        // into an ID and a count; only IDs 1 (coin) and 6 (red gem) add to the
                        // totals.
                        string[] rewards = curItemList[i].ConfigData.f_DecomposeProductID.Trim('"').Split(',');
                        uint rewardID = UInt32.Parse(rewards[0]);
                        uint rewardCount = UInt32.Parse(rewards[1]);

                        switch (rewardID)
                        {
                            case 1:
                                coin += rewardCount;
                                break;
                            case 6:
                                redGem += rewardCount;
                                break;
                        }
                    }
                    else
                        coin += 1;
                }
            }
            Coin.text = "x"+ coin.ToString();
            RedGem.text = "x"+ redGem.ToString();
        }

        /// <summary>
        /// The reward list is built from the totals last computed by ResetResolveRewardUI; the
        /// result flag is not read. Zero totals are left out, so the popup may get an empty list.
        /// </summary>
        private void OnDecomposedMsgReturn(bool result)
        {
            List<RewardItemElem> reward = new List<RewardItemElem>();
            if (coin > 0)
            {
                RewardItemElem itemReward = new RewardItemElem();
                itemReward.m_nItemID = 1;
                itemReward.m_nCount = coin;
                itemReward.m_nMatune = 0;
                reward.Add(itemReward);
            }

            if (redGem > 0)
            {
                RewardItemElem itemReward = new RewardItemElem();
                itemReward.m_nItemID = 6;
                itemReward.m_nCount = redGem;
                itemReward.m_nMatune = 0;
                reward.Add(itemReward);
            }

            OnCloseClick(null);
            // This window is passed as the popup's previous window.
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, reward);
            Messenger.Broadcast("OnResolveClose");

        }
        private void OnCloseClick(GameObject go)
        {
            CloseHandler(true);
        }
        /// <summary>
        /// Reopens the window recorded as previous after closing. It is also handed to
        /// BabyDecompose as its completion callback.
        /// </summary>
        private void CloseHandler(bool unuse)
        {
            Close();
            UIManager.ShowUISync(PreUIID, null);
        }
        private void OnQuickResolve(GameObject go)
        {
            // With a password set, the selection is checked here. The bag's password panel is then
            // opened in QuickResolve mode instead of sending the request.
            if (CSingleton<ClientItem>.Singleton.HasResolvePwd)
            {
                bool itemNotOverDue = false;
                for (int i = 0, max = curItemList.Count; i < max; i++)
                {
                    if (curItemList[i].IsSelect)
                        itemNotOverDue = true;
                }

                if (curItemList.Count <= 0 || !itemNotOverDue)
                {
                    UIMessageMgr.ShowMessageTips("没有可分解装备");
                    return;
                }

                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_resolve, m_PreUIID, true, ShowResolvePwdType.QuickResolve);
            }
            else
            {
                QuickResolveHandler();
            }

        }
        /// <summary>
        /// Stops with a tip if nothing is selected, and closes the window if any selected item has
        /// expired. Otherwise it sends the SingleID counts with the stored password to the
        /// child-bag or item-bag decompose call.
        /// </summary>
        private void QuickResolveHandler()
        {
            dict.Clear();
            bool isMatureTimeOut = false;
            foreach (var v in curItemList)
            {
                if (v.IsSelect)
                {
                    // Any selected item that has expired decides the expiry check.
                    if (CSingleton<ClientItem>.Singleton.IsTimeOverdue(v.MatureTimestamp))
                        isMatureTimeOut = true;
                    if (dict.ContainsKey(v.SingleID))
                    {
                        var oldValue = dict[v.SingleID];
                        oldValue++;
                        dict[v.SingleID] = oldValue;
                    }
                    else
                        dict[v.SingleID] = 1;
                }
            }

            string resolvePwd = CSingleton<ClientItem>.Singleton.ResolvePwd;
            if(dict.Count == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有可分解装备"));
                return;
            }
            if (isMatureTimeOut)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("部分时装已过期，请重新操作"));
                OnCloseClick(null);               
                return;
            }
            if (isChildBag)
            {
                CSingleton<ClientData.ClientBaby>.Singleton.BabyDecompose(dict, resolvePwd, CloseHandler);
            }
            else
                CSingleton<ClientItem>.Singleton.ResolveItem(dict, resolvePwd);
        }
    }
}
