/*
 * Shows one tier of the egg welfare activity: a title with the number of eggs the tier needs, a
 * row of reward cells, and a receive button or a finished icon. LoadInfo stores the tier's config
 * and reads the reward string that matches the player's sex. It fills a pooled set of
 * UI_Cell_Egg_Reward_Item cells, then calls SetBtnState to choose between the claimed and
 * unclaimed looks. Clicking receive sends the tier's index to ClientActivity, so LoadInfo has to
 * run before any click.
 */
using Modules.UI;
using Common;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_Egg_Welfare : MonoBehaviour
    {
        [SerializeField]
        private UILabel lbl_Title;
        [SerializeField]
        private GameObject btn_Receive;
        [SerializeField]
        private GameObject btn_Buy;
        [SerializeField]
        private GameObject icon_Finished;
        [SerializeField]
        private GameObject cell_Item;
        [SerializeField]
        private UIGrid m_Grid;
        [SerializeField]
        private UIScrollView m_Scrollview;

        /// <summary>
        /// Reward cell pool reused across LoadInfo calls. It grows when a tier has more rewards
        /// than cells and never shrinks; cells past the current reward count stay hidden.
        /// </summary>
        private List<UI_Cell_Egg_Reward_Item> listCellRewards = new List<UI_Cell_Egg_Reward_Item>();

        private GameObject obj;
        /// <summary>
        /// Looks up the GameObject on first access and returns the cached reference after that.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = base.gameObject;
                }
                return obj;
            }
        }

        private UISprite sprReceive;
        private UILabel lblReceive;
        /// <summary>
        /// Set by LoadInfo and read by the click handler and SetBtnState, so both depend on
        /// LoadInfo having run.
        /// </summary>
        Item_t_activity_welfare_egg config;

        void Awake()
        {
            // Caches the receive button's sprite and label so SetBtnState can restyle them without
            // searching again on each load.
            sprReceive = btn_Receive.GetComponent<UISprite>();
            lblReceive = btn_Receive.GetComponentInChildren<UILabel>();
            UIEventListener.Get(btn_Receive).onClick = OnClickBtnReveive;
            btn_Buy.SetActive(false);
        }

        void OnClickBtnReveive(GameObject go)
        {
            // Sends the tier's f_Index narrowed to a byte; the receive button stays clickable even
            // when the egg count is short.
            CSingleton<ClientActivity>.Singleton.SendMsgReceiveEggWelfare((byte)config.f_Index);
        }

        void OnClickBtnBuy(GameObject go)
        {
            UI_QuickBuyWnd.QuickBuyExData qb = new UI_QuickBuyWnd.QuickBuyExData();
            qb.buyID = config.f_ItemID; //商品ID
            qb.buyCount = 1;
            qb.fromType = UI_QuickBuyWnd.QuickBuyExData.eFromType.EggWelfare;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, qb);
        }

        public void LoadInfo(Item_t_activity_welfare_egg info, uint currentCount, List<ushort> records)
        {
            config = info;
            gameObject.SetActive(true);
            m_Grid.repositionNow = true;
            lbl_Title.text = string.Format(Localization.Get("使用{0}个彩蛋可以领取以下奖励！"), info.f_UseNum);

            //奖励物品
            var str = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == ClientData.Sex_Type.MAN ? info.f_RewardMale : info.f_RewardFemale;
            // Each '|' separated entry becomes one reward cell, so "a|b" fills cells 0 and 1.
            string[] item = str.Split('|');//id_数量|id_数量|
            // Hides every pooled cell first, so a tier with fewer rewards than the last one leaves
            // no old cells showing.
            for (int i = 0, imax = listCellRewards.Count; i < imax; ++i)
            {
                listCellRewards[i].Hide();
            }

            for (int i = 0, imax = item.Length; i < imax; ++i)
            {
                RewardItemElem model = new RewardItemElem(item[i]); //物品ID数量过期时间
                
                // Reuses cell i when it exists; otherwise clones cell_Item under the grid and adds
                // it to the pool, keeping pool index equal to reward index.
                if (listCellRewards.Count > i)
                {
                    listCellRewards[i].Load(model);
                }
                else
                {
                    UI_Cell_Egg_Reward_Item m_item = NGUITools.AddChild(m_Grid.gameObject, cell_Item).GetComponent<UI_Cell_Egg_Reward_Item>();
                    m_item.Load(model);
                    listCellRewards.Add(m_item);
                }
            }
            cachedGameObject.SetActive(true);
            // Repositions only after all cells are active, so the grid lays out the final set.
            m_Grid.Reposition();
            SetBtnState(currentCount, info.f_UseNum, records);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }
        private void SetBtnState(uint current,uint aim,List<ushort> records)
        {

            // A tier counts as claimed when records holds its use number cast to ushort, so
            // records are matched by use count, not by f_Index.
            if (records.Contains((ushort)config.f_UseNum))//已领取
            {
                icon_Finished.SetActive(true);
                btn_Receive.SetActive(false);
            }
            else
            {
                icon_Finished.SetActive(false);
                btn_Receive.SetActive(true);
                // The button stays visible either way; with current 5 and aim 10 it turns black
                // with no outline, and at 10 or more it turns white with an outline.
                sprReceive.color = current >= aim ? Color.white: Color.black;
                lblReceive.effectStyle = current >= aim ? UILabel.Effect.Outline8 : UILabel.Effect.None;
            }
               
        }
    }
}
