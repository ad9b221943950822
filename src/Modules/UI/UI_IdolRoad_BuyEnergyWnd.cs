/*
 * Popup for buying idol energy, showing the idol level, the purchases left today, the price per
 * purchase and the energy item, with a count that can be stepped or typed. The price and daily cap
 * come from the idol-level config looked up once on awake. The panel redraws on show and whenever
 * the energy-refresh message fires. Confirming checks the count against the remaining purchases
 * and the player's holdings before sending the buy request.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolRoad_BuyEnergyWnd : UI_PopupWnd
    {
        [SerializeField] private UITexture BgTexture;
        [SerializeField] private UILabel TopTipLabel;
        [SerializeField] private UI_Idol_GoodItemBase From;
        [SerializeField] private UI_Idol_GoodItemBase To;
        [SerializeField] private UILabel BuyCountLabel;
        [SerializeField] private GameObject BtnAdd;
        [SerializeField] private GameObject BtnLess;
        [SerializeField] private UIInput InputCount;

        private ImageAssetItem BgAsset;
        /// <summary>
        /// Looked up once in InitWndOnAwake from the idol level at that moment.
        /// </summary>
        private Item_t_idollevel mIdolLevelConfig;
        /// <summary>
        /// Daily purchase cap copied from the level config in RefreshUI; OnClickBtnOk measures the
        /// remaining purchases against it.
        /// </summary>
        private uint BuyMaxCount;
        /// <summary>
        /// Price of one purchase, as an item id and count, parsed in RefreshUI and used for the
        /// cost check.
        /// </summary>
        private GameHelper.RewardItem reward;

        /// <summary>
        /// Count kept as text in InputCount. The getter parses it as a byte, so the input must hold
        /// a number from 0 to 255. The setter raises anything below 1 to 1 before writing it back.
        /// </summary>
        public byte BuyCount
        {
            get { return byte.Parse(InputCount.value); }
            set
            {
                if (value > 255)
                    value = 255;
                if (value < 1)
                    value = 1;

                InputCount.value = value.ToString();
            }
        }

        #region define

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_buyenergy;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(BtnLess).onClick = OnLessClick;
            UIEventListener.Get(BtnAdd).onClick = OnAddClick;

            if (BgAsset == null)
            {
                BgAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }

            ushort idolLevel = CSingleton<ClientIdol>.Singleton.roleInfo.idolLevel;
            mIdolLevelConfig = Config_t_idollevel.Singleton.GetConfig(idolLevel);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Each show starts the count at 1 before redrawing.
            BuyCount = 1;
            RefreshUI();
        }

        public void RefreshUI()
        {
            // With no config for the level, nothing on the panel is filled in.
            if (mIdolLevelConfig != null)
            {
                BuyMaxCount = mIdolLevelConfig.f_IdolEnergy_BuyCount;
                //购买需要的货币
                reward = GameHelper.ParseReward(mIdolLevelConfig.f_IdolEnergy_BuyPrice);
                //购买的体力
                uint idolEnergyConsumeItemID = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IdolEnergy);
                //已购次数
                uint buyCount = CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nBuyNum;
                
                // Remaining purchases are the cap minus the count already bought today; for
                // example, a cap of 5 with 2 bought shows 3.
                TopTipLabel.text = string.Format(Localization.Get("[000000]我的偶像等级：[ff0000]{0}级[-]\n\n今日还可购买：[ff0000]{1}次[-][-]"), 
                    CSingleton<ClientIdol>.Singleton.roleInfo.idolLevel, BuyMaxCount - buyCount);
                
                From.ShowItem(reward, true, false, false, false);
                // The target side shows one unit of the energy consumable item.
                To.ShowItem(idolEnergyConsumeItemID, 1, -1, true, false, false, false);
            }
        }

        private void OnDestroy()
        {
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener(ClientIdol.Str_OnRefreshIdolEnergyHandle, RefreshUI);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener(ClientIdol.Str_OnRefreshIdolEnergyHandle, RefreshUI);
        }
        #endregion

        void OnLessClick(GameObject go)
        {
            int curCount = int.Parse(InputCount.value);
            // Stepping down from 1 gives 0, which the setter raises back to 1.
            BuyCount = (byte)(curCount - 1);
        }

        void OnAddClick(GameObject go)
        {
            int curCount = int.Parse(InputCount.value);
            BuyCount = (byte)(curCount + 1);
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            if (BuyCount == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("购买数量不能小于1"));
                return;
            }

            uint nBuyNum = CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nBuyNum;
            // Example: a cap of 5, 2 bought today and 4 requested gives 4 > 3, so the purchase is
            // refused.
            if (BuyCount > BuyMaxCount - nBuyNum)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("超出可购买数量"));
                return;
            }

            
            // Holdings of the price item: ids 1, 2 and 3 read role currencies, and any other id
            // counts inventory items.
            uint costCount = 0;
            //风度点
            if (reward.ItemID == 1u)
            {
                costCount = CSingleton<ClientPlayer>.Singleton.RoleInfo.GoldCount;
            }
            //魅力
            else if (reward.ItemID == 2u)
            {
                costCount = CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount;
            }
            //PP券
            else if (reward.ItemID == 3u)
            {
                costCount = CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount;
            }
            //物品id
            else
            {
                costCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(reward.ItemID);
            }
            // Total cost is the count times the per-purchase price; for example, 3 purchases at 20
            // each need at least 60.
            if (costCount < BuyCount * reward.ItemCount)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("货币不足"));
                return;
            }

            // Only the count is sent; the panel redraws when the energy-refresh message arrives.
            CSingleton<ClientIdol>.Singleton.SendMsgBuyIdolEnergy(BuyCount);
        }
    }
}
