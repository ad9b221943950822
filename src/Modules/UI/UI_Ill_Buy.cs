/*
 * Runs a quantity dialog for exchanging a handbook mall entry for illustration coins. On show, the
 * mall entry arrives through ExData and the item's name and icon come from the first id in
 * ItemIdArray. The input text is the single place the quantity is held: the buttons rewrite it,
 * and the onChange handler clamps it to 1..999 and sets the total to quantity × the unit price in
 * MaterialItemArray[1]. OK sends the exchange id and the quantity. The exchange reward message
 * opens the reward window with the counts scaled, then closes this dialog.
 */
namespace Modules.UI
{
    using ClientData;
    using System;
    using System.Collections.Generic;
    using Common;
    using Common.Messenger;
    using UnityEngine;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

    public class UI_Ill_Buy : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private UILabel Name;
        [SerializeField]
        private GameObject BtnMin;
        [SerializeField]
        private GameObject BtnMax;
        [SerializeField]
        private GameObject BtnLess;
        [SerializeField]
        private GameObject BtnAdd;
        [SerializeField]
        private GameObject BtnOK;
        [SerializeField]
        private UIInput InputCount;
        [SerializeField]
        private UILabel TotalPrice;
        [SerializeField]
        private GameObject BtnClose;
        [SerializeField]
        private UITexture Icon;
        private ImageAssetItem iconAsset;
        
        int buyCount = 1;
        /// <summary>
        /// The mall entry from the last show that carried ExData. It is kept across shows that
        /// carry none.
        /// </summary>
        Item_t_Illustratedhandbook_Mall config;
        protected override UIFlag UIFlag
        {
            get
            {
                return Modules.UI.UIFlag.ui_illbuy;
            }
        }
        /// <summary>
        /// Registers InputValueChanged on the input's onChange, so the button handlers' writes to
        /// the input are checked there too.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.BtnClose).onClick = new UIEventListener.VoidDelegate(this.OnCloseClick);
            UIEventListener.Get(this.BtnMin).onClick = new UIEventListener.VoidDelegate(this.OnMinClick);
            UIEventListener.Get(this.BtnMax).onClick = new UIEventListener.VoidDelegate(this.OnMaxClick);
            UIEventListener.Get(this.BtnLess).onClick = new UIEventListener.VoidDelegate(this.OnLessClick);
            UIEventListener.Get(this.BtnAdd).onClick = new UIEventListener.VoidDelegate(this.OnAddClick);
            UIEventListener.Get(this.BtnOK).onClick = new UIEventListener.VoidDelegate(this.OnOKClick);
            EventDelegate.Add(this.InputCount.onChange, InputValueChanged);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null)
            {
                if (wndData.ExData != null)
                {
                    config = (Item_t_Illustratedhandbook_Mall)wndData.ExData;
                }
            }
            // The first element of ItemIdArray is parsed as the item id. If that id is not in
            // configDic, Name keeps its old text and iitem stays null.
            uint id = uint.Parse(config.ItemIdArray[0]);
            Item_t_item iitem = null;
            if (Config_t_item.Singleton.configDic.ContainsKey(id))
            {
                iitem = Config_t_item.Singleton.configDic[id];
                Name.text = iitem.f_Name;
            }
            // The icon loads when no asset item is held; OnHideWnd destroys the asset and clears the
            // reference, so each show loads the icon again.
            if (this.iconAsset == null)
            {
                this.iconAsset = new ImageAssetItem("ItemIcon/", iitem.f_IconName, true);
                this.iconAsset.Load(delegate
                {
                      Icon.mainTexture = this.iconAsset.TexObject;
                });
            }
            // Each show starts from one unit, whatever quantity was left from the previous show.
            InputCount.value = "1";
        }
        /// <summary>
        /// Clamps the typed quantity and prices it. With a unit price of 20: "5" gives 100, "0" is
        /// rewritten to "1" and gives 20, and "1500" becomes "999" and gives 19980. Text that does
        /// not parse is reset to "1" without the total being set in that pass.
        /// </summary>
        void InputValueChanged()
        {
            int.Parse(config.ItemIdArray[1]);
            int mtCount = int.Parse(config.MaterialItemArray[1]);
            int bCount = 0;
            if (int.TryParse(InputCount.value, out bCount))
            {
                if (bCount < 1)
                {
                    bCount = 1;
                    InputCount.value = "1";
                }
                else if (bCount > 999)
                {
                    bCount = 999;
                    InputCount.value = "999";
                }
                TotalPrice.text = (bCount * mtCount).ToString();
            }
            else
            {
                bCount = 1;
                InputCount.value = "1";
            }
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (this.iconAsset != null)
            {
                this.iconAsset.Destroy();
                this.Icon.mainTexture = null;
                this.iconAsset = null;
            }

        }
        private void OnCloseClick(UnityEngine.GameObject go)
        {
            Close();
        }

        private void OnMinClick(UnityEngine.GameObject go)
        {
            InputCount.value = "1";
        }

        /// <summary>
        /// Computes how many units the owned coins cover by integer division: 95 coins at 20 each
        /// gives 4. The result goes into the input, where InputValueChanged applies its range.
        /// </summary>
        private void OnMaxClick(UnityEngine.GameObject go)
        {
            uint haveCount = CSingleton<ClientItem>.Singleton.GetItemAllCountByType(Config_t_consume.eConsumeItemType.IllustrationCion);
            var mtCount = uint.Parse(config.MaterialItemArray[1]);
            var buycount = haveCount / mtCount;
            InputCount.value = buycount.ToString();
        }

        /// <summary>
        /// Writes the current value minus one. InputValueChanged enforces the range, so going below
        /// 1 is turned back to "1".
        /// </summary>
        private void OnLessClick(UnityEngine.GameObject go)
        {
            int count = int.Parse(InputCount.value);
            InputCount.value = (count - 1).ToString();
        }

        /// <summary>
        /// Writes the current value plus one; InputValueChanged caps the result at 999.
        /// </summary>
        private void OnAddClick(UnityEngine.GameObject go)
        {
            int count = int.Parse(InputCount.value);
            InputCount.value = (count + 1).ToString();
        }

        private void OnOKClick(UnityEngine.GameObject go)
        {
            // The quantity is parsed as a ushort. The 1..999 clamp keeps it inside that range.
            CSingleton<ClientItem>.Singleton.HandBookMallExchange(config.f_ExchangeID, ushort.Parse(InputCount.value));
        }
        #region 监听消息
        /// <summary>
        /// Subscribes to the exchange reward message. RemoveMessage unsubscribes the same name and
        /// handler.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint,ushort>.AddListener("Str_HandBookMallExchangeReward", MallExchangeRewardHandle);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint, ushort>.RemoveListener("Str_HandBookMallExchangeReward", MallExchangeRewardHandle);
        }
        /// <summary>
        /// Looks up the mall entry by exchange id and parses its reward string. Each reward count
        /// is multiplied by the number exchanged, so 2 items with a count of 3 show 6.
        /// </summary>
        private void MallExchangeRewardHandle(uint exchangeID,ushort count)
        {
            List<RewardItemElem> viewRewardItems = new List<RewardItemElem>();
            List<GameHelper.RewardItem> rewardItems = GameHelper.ParseRewards(Config_t_Illustratedhandbook_Mall.Singleton.IllMallDict[exchangeID].f_ItemID);
            for (int i = 0; i < rewardItems.Count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.m_nItemID = rewardItems[i].ItemID;
                item.m_nCount = Convert.ToUInt32(rewardItems[i].ItemCount * count);
                item.m_nMatune = -1;
                viewRewardItems.Add(item);
            }
            // Shows the reward window opened from this window, then closes the dialog.
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_item_reward, UIID, viewRewardItems, Modules.UI.UIFlag.none);
            Close();
        }
        #endregion 监听消息
    }
}
