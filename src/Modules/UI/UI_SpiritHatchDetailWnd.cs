/*
 * Shows the reward list of one spirit hatch pool, whose id arrives as the window's extra data. On
 * show, the pool's description is filled in, one cell per config row of that pool is built into
 * the grid, and click handlers are then attached to those cells. Each cell's icon and count come
 * from the male or female produce field picked by the player's sex. Clicking a cell looks the row
 * up again by its GameObject and opens either the item info window or the spirit window. The cell
 * map filled by LoadRewards is what AddEventListener and OnItemClick read, so it must be rebuilt
 * before listeners are attached.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_SpiritHatchDetailWnd : UI_PopupWnd
    {
        [SerializeField] private UITextureEx m_Bg;
        [SerializeField] private UILabel m_DescInfo;
        [SerializeField] private GameObject m_Cell;
        [SerializeField] private UIGrid m_Grid;

        /// <summary>
        /// Maps each pool config row to the cell built for it. OnItemClick uses it to go back from
        /// a clicked cell to its row.
        /// </summary>
        private Dictionary<Item_t_spirit_hatch, GameObject> rewardPerviewDic;
        /// <summary>
        /// Read once in InitWndOnAwake and used for reward conversion on every later show.
        /// LoadRewards reads the sex live only to choose its sort fields.
        /// </summary>
        private Sex_Type gender;
        private uint pool_id;
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_hatch_detailwnd;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            rewardPerviewDic = new Dictionary<Item_t_spirit_hatch, GameObject>();
            gender = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_Bg.SetMainTexture("CommonTex", "panel_bg_new_big");

            // Unboxing cast: ExData must hold a boxed uint, or this throws InvalidCastException.
            pool_id = (uint)wndData.ExData;

            LoadInfo();
            LoadRewards();
            // Must come after LoadRewards, because it only hooks the cells already stored in
            // rewardPerviewDic.
            AddEventListener();
        }

        private void LoadInfo()
        {
            // Takes the description of the first constant row whose pool id matches.
            m_DescInfo.text = Config_t_spirit_hatch_constant.Singleton.Array.FirstOrDefault(x => x.f_HatchPoolID == pool_id).f_Pooldescription;
        }

        private void LoadRewards()
        {
            // Clears cells from any earlier show so a reopened window does not stack a second set
            // of rewards. Destroy takes effect at the end of the frame.
            if (m_Grid.transform.childCount != 0)
            {
                foreach (Transform item in m_Grid.transform)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
            }
            rewardPerviewDic.Clear();


            List<Item_t_spirit_hatch> showHatchCoinsList = new List<Item_t_spirit_hatch>();
            // Both branches sort the same way and differ only in whether the female (_F) or male
            // (_M) produce item gives the sort keys. Rows are ordered by produce type descending,
            // so type 1 (spirit) rows come before type 0 (item) rows. Ties are broken by item id,
            // then by count. Example: rows (type 0, id 5), (type 1, id 9) and (type 0, id 3) come
            // out as id 9, then 3, then 5.
            if (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Girl)
            {
                showHatchCoinsList = Config_t_spirit_hatch.Singleton.Array.Where(s => s.f_HatchPoolID == pool_id)
                .OrderByDescending(s => s.f_ProduceType)
                .ThenBy(s => s.ProduceItem_F.ItemID)
                .ThenBy(s => s.ProduceItem_F.ItemCount)
                .ToList();
            }
            else
            {
                showHatchCoinsList = Config_t_spirit_hatch.Singleton.Array.Where(s => s.f_HatchPoolID == pool_id)
                .OrderByDescending(s => s.f_ProduceType)
                .ThenBy(s => s.ProduceItem_M.ItemID)
                .ThenBy(s => s.ProduceItem_M.ItemCount)
                .ToList();
            }

            for (int i = 0; i < showHatchCoinsList.Count; i++)
            {
                // Each cell is a copy of the m_Cell template parented under the grid. It is
                // activated because the template may be inactive.
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Cell);
                go.SetActive(true);
                rewardPerviewDic[showHatchCoinsList[i]] = go;
                LoadSingleReward(go.transform, showHatchCoinsList[i]);
            }

            // Lays out the newly added cells. Setting repositionNow asks the grid to lay out again
            // on its next update.
            m_Grid.Reposition();
            m_Grid.repositionNow = true;
        }

        /// <summary>
        /// Fills one cell from a row: child 0 must be a UILabel and child 1 a UITextureEx. If the
        /// sex gives no reward, or the produce type is neither 0 nor 1, it logs and returns, and
        /// the cell keeps the template's content.
        /// </summary>
        private void LoadSingleReward(Transform trans, Item_t_spirit_hatch item)
        {
            string iconName;
            RewardItemElem reward = ConvertStringToReward(item, gender);
            if (reward == null)
            {
                Debug.Log("Gender Settings Error");
                return;
            }
            // Type 0 takes the icon name from the item config and type 1 takes it from the spirit
            // config's resource field. Both use the reward's item id as the key.
            switch (item.f_ProduceType)
            {
                case 0:
                    iconName = Config_t_item.Singleton.GetConfig(reward.m_nItemID).f_IconName;
                    break;
                case 1:
                    iconName = Config_t_spirit.Singleton.GetConfigById(reward.m_nItemID).f_SpiritResources;
                    break;
                default:
                    Debug.Log("Settings Error");
                    return;
            }

            // A count of 5 shows as "X5".
            trans.GetChild(0).GetComponent<UILabel>().text = "X" + reward.m_nCount.ToString();
            trans.GetChild(1).GetComponent<UITextureEx>().SetMainTexture("ItemIcon", iconName);
        }

        private void AddEventListener()
        {
            foreach (var item in rewardPerviewDic.Values)
            {
                UIEventListener.Get(item).onClick = OnItemClick;
            }
        }

        private void OnItemClick(GameObject go)
        {
            if (rewardPerviewDic.ContainsValue(go))
            {
                // Linear reverse search of the map by value. The ContainsValue check above
                // guarantees a match.
                var key = rewardPerviewDic.Select(s => s).FirstOrDefault(s => s.Value == go).Key;

                RewardItemElem reward = ConvertStringToReward(key, gender);
                if (reward == null)
                {
                    Debug.Log("Gender Settings Error");
                    return;
                }
                // Type 0 builds a client item from the reward's id, count and the m_nMatune value,
                // then shows the item info window. Type 1 opens the spirit window on its
                // evolve-chain view for the spirit's group.
                switch (key.f_ProduceType)
                {
                    case 0:
                        ClientItemData itemdata = ClientItemData.CreateItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
                        UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, itemdata, UIFlag.none);
                        break;
                    case 1:
                        var spirit_group = Config_t_spirit.Singleton.GetConfigById(reward.m_nItemID).f_Group;
                        UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_evolve_chain, UIFlag.ui_spirit_cultivate, false, spirit_group);
                        break;
                    default:
                        Debug.Log("Settings Error");
                        break;

                }
            }
        }

        /// <summary>
        /// Boy uses the male produce field and Girl uses the female one. Both, or any other value,
        /// returns null, which every caller checks before use.
        /// </summary>
        private RewardItemElem ConvertStringToReward(Item_t_spirit_hatch item, Sex_Type gender)
        {
            switch (gender)
            {
                case Sex_Type.Boy:
                    return new RewardItemElem(item.f_ProduceIDM);
                case Sex_Type.Girl:
                    return new RewardItemElem(item.f_ProduceIDF);
                case Sex_Type.Both:
                    break;
            }
            return null;
        }
    }
}
