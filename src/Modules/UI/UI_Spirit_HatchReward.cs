/*
 * Shows one reward cell per hatch config row for a sprite hatch pool and handles claim replies.
 * OnShowWnd asks ClientActivity for pool info, and the reply arrives through the messenger in
 * GetHatchPoolInfo. GetHatchPoolInfo stores hatchPool and poolID, shows the count and calls Load
 * to rebuild the grid. Load reads both fields, so it only runs after they are set. A claim reply
 * reaches ShowReward, which shows the items, asks for pool info again and broadcasts the claimed
 * index.
 */
namespace Modules.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using ClientData;
    using Common.Messenger;
    using global::System.Linq;
    using UnityGMClient;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// 精灵奖励界面
    /// </summary>
    public class UI_Spirit_HatchReward : UI_PopupWnd
    {
        [SerializeField] private UITextureEx m_Bg;
        [SerializeField] private UILabel m_Description;
        [SerializeField] private UILabel m_HatchCount;

        [SerializeField] private UISprite m_ProgressYellowBar;
        [SerializeField] private UIGrid m_RewardGrid;
        [SerializeField] private GameObject m_cell;
        Item_t_activity item;
        /// <summary>
        /// Key into hatchPool.m_mapSpriteHatch, always taken from the first hatch config row in
        /// GetHatchPoolInfo.
        /// </summary>
        private uint poolID;
        
        public ActivitySpriteHatchPool hatchPool;
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_hatch_rewardwnd;
        }
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<ActivitySpriteHatchPool>.AddListener("Str_GetHatchPoolInfoRes", GetHatchPoolInfo);
            Messenger<byte, List<RewardItemElem>>.AddListener("Str_GetHatchPoolRewardRes", ShowReward);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ActivitySpriteHatchPool>.RemoveListener("Str_GetHatchPoolInfoRes", GetHatchPoolInfo);
            Messenger<byte, List<RewardItemElem>>.RemoveListener("Str_GetHatchPoolRewardRes", ShowReward);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_Bg.SetMainTexture("CommonTex", "panel_bg_new");
            item = Config_t_activity.Singleton.GetConfig(59);
            // The reply comes back later as Str_GetHatchPoolInfoRes, so the grid is filled in
            // GetHatchPoolInfo and not here.
            CSingleton<ClientActivity>.Singleton.GetActivitySpriteHatchPool();
        }

        public static void OpenWnd()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_rewardwnd, UIFlag.none);
        }

        /// <param name="receivedRewardIndexList">已经领取过的奖励index列表</param>
        void Load(List<byte> receivedRewardIndexList)
        {
            m_Description.text = item.f_Detail;
            // Cells from an earlier Load are destroyed, so a refresh still ends with one cell per
            // config row.
            if (m_RewardGrid.transform.childCount != 0)
            {
                foreach(Transform child in m_RewardGrid.transform)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            
            foreach (Item_t_activity_welfare_spirithatch cfg in Config_t_activity_welfare_spirithatch.Singleton.Array)
            {
                UInt16 currentCount = hatchPool.m_mapSpriteHatch[poolID];
                Debug.Log(receivedRewardIndexList);
                // A row can be claimed once the count reaches its threshold and its index is not
                // in the received list. For example, f_HatchNum 10 with count 12 and index 3
                // absent gives true, and count 9 gives false.
                bool isAvailable = cfg.f_HatchNum <= currentCount && !receivedRewardIndexList.Contains((byte) cfg.f_Index);
                GameObject cell = NGUITools.AddChild(m_RewardGrid.gameObject, m_cell);
                cell.GetComponent<UI_Cell_SpiritHatchRewardCell>()
                    .LoadReward(cfg, currentCount, isAvailable);
            }
            m_RewardGrid.Reposition();
            // Destroy only takes effect at the end of the frame, so the Reposition call above
            // still sees the old cells. Setting repositionNow makes the grid lay out again on a
            // later update.
            m_RewardGrid.repositionNow = true;
        }

        private void GetHatchPoolInfo(ActivitySpriteHatchPool pool)
        {
            // An empty map is replaced with a local pool that holds count 0 for the first config
            // row's pool and has no received indices. This keeps the poolID lookup and Load
            // working before any hatch.
            if (pool.m_mapSpriteHatch.Count == 0)
            {
                ActivitySpriteHatchPool data = new ActivitySpriteHatchPool();
                Dictionary<uint, UInt16> map = new Dictionary<uint, UInt16>();
                map.Add(Config_t_activity_welfare_spirithatch.Singleton.Array[0].f_HatchPoolID, 0);
                data.m_mapSpriteHatch = map;
                data.m_setRecord = new List<byte>();
                hatchPool = data;
            }
            else
            {
                hatchPool = pool;
            }
            poolID = Config_t_activity_welfare_spirithatch.Singleton.Array[0].f_HatchPoolID;
            m_HatchCount.text = hatchPool.m_mapSpriteHatch[poolID].ToString();
            Load(hatchPool.m_setRecord);
        }

        void ShowReward(byte index, List<RewardItemElem> list)
        {
            // For rows with reward type 1, each item id is a spirit id and is swapped for that
            // spirit config's f_SpiritShowItem before the reward window shows it.
            if (Config_t_activity_welfare_spirithatch.Singleton.Array.FirstOrDefault(x => x.f_Index == index).f_RewardType == 1)
            {
                foreach (RewardItemElem itemElem in list)
                {
                    itemElem.m_nItemID =
                        Config_t_spirit.Singleton.GetConfigById(itemElem.m_nItemID).f_SpiritShowItem;
                }
            }
            
            UI_ItemRewardWnd.Create(list);
            CSingleton<ClientActivity>.Singleton.RefreshActivityHatchPoolInfo();
            Messenger<byte>.Broadcast("Str_ReceiveReward", index);
        }
    }
}
