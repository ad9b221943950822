/*
 * Provides a quantity dialog for exchanging materials for an item from the spirit shop. Create
 * opens it with a SpiritBuyHelp as window data, OnShowWnd keeps that info, and ShowInfo fills in
 * the icons, name and cost for a count of 1. The add, reduce and typed-entry handlers keep the
 * count within 1..99 and within the shop's total and weekly exchange limits. Each of them rewrites
 * the input and the cost label as CurNum times price. Confirming checks the player's material
 * count, sends the exchange request and closes. The buy-result message reports spending to
 * analytics and opens a reward window, and icon assets loaded here are released when the window
 * hides.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Analysis;

namespace Modules.UI
{
    /// <summary>
    /// Data handed to the quick-buy window: the shop config row, an item ID, and a count that is
    /// written as is into the count label.
    /// </summary>
    public class SpiritBuyHelp
    {
        public uint itemID;
        public uint showCount;
        public Item_t_spirit_shop config;
    }
    public class UI_SpiritShop_QuickBuyWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private UITextureEx m_Tex_BG;
        [SerializeField]
        private UITextureEx m_TexIcon_BG;
        [SerializeField]
        private GameObject m_Btn_Close;
        [SerializeField]
        private GameObject m_Btn_Sure;
        [SerializeField]
        private GameObject m_Btn_Cancel;
        [SerializeField]
        private UITexture m_Tex_Icon;
        [SerializeField]
        private UILabel m_Label_Name;
        [SerializeField]
        private UIInput m_Input;
        [SerializeField]
        private GameObject m_Btn_Add;
        [SerializeField]
        private GameObject m_Btn_Redice;
        [SerializeField]
        private UITextureEx m_Icon_Cost;
        [SerializeField]
        private UILabel m_Label_Cost;
        [SerializeField]
        private UITexture m_CoinIcon_Item;
        [SerializeField]
        private UILabel m_LabelShow_Count;


        /// <summary>
        /// Loaded icon of the reward item. It is destroyed before a reload and on hide so each
        /// texture is released.
        /// </summary>
        private ImageAssetItem imageAsset;
        private ImageAssetItem coinAsset;
        private uint curNum;
        private SpiritBuyHelp curInfo;
        private ClientData.CurrencyItem currency;
        private uint currencyID;
        /// <summary>
        /// Material count needed for one exchange, read from the config in ShowInfo. Every cost
        /// label is CurNum multiplied by this value, for example a count of 3 at price 5 shows 15.
        /// </summary>
        private uint price;



        private uint CurNum
        {
            get { return curNum; }
            // Clamps every assignment to 1..99, so 150 becomes 99 and 0 becomes 1. Writes go
            // through CurNum to stay in range, while the limit checks and the request read the
            // curNum field directly.
            set
            {
                if (value > 99)
                {
                    curNum = 99;
                    return;
                }
                if (value < 1)
                {
                    curNum = 1;
                    return;
                }
                curNum = value;
            }
        }

        public static void Create(SpiritBuyHelp info)
        {
            // The info travels as the window's extra data and is read back in OnShowWnd.
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_spirit, Modules.UI.UIFlag.ui_spiritshop_quick_exchange, Modules.UI.UIFlag.none,
                false, info, Modules.UI.UIFlag.none);
        }

        protected override Modules.UI.UIFlag UIFlag
        {
            get
            {
                return Modules.UI.UIFlag.ui_spiritshop_quick_exchange;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_Btn_Close).onClick = OnClickReturn;
            UIEventListener.Get(m_Btn_Add).onClick = OnClickAdd;
            UIEventListener.Get(m_Btn_Redice).onClick = OnClickRedice;
            UIEventListener.Get(m_Btn_Cancel).onClick = OnClickCancel;
            UIEventListener.Get(m_Btn_Sure).onClick = OnClickSure;
            EventDelegate.Add(m_Input.onSubmit, OnClickSubmit);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // A show without data keeps the info from the previous show. With no info at all,
            // nothing is filled in.
            if (wndData != null)
            {
                curInfo = (SpiritBuyHelp)wndData.ExData;
            }

            if (curInfo == null)
            {
                return;
            }

            ShowInfo();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<List<HomeItemInfo>>.AddListener("str_OnBuyItemRes", OnUpdateItem);
            Messenger.AddListener("OnPurchaseShopItemRes", OnPurchaseShopItemRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<List<HomeItemInfo>>.RemoveListener("str_OnBuyItemRes", OnUpdateItem);
            Messenger.RemoveListener("OnPurchaseShopItemRes", OnPurchaseShopItemRes);
        }

        private void ShowInfo()
        {
            // Each show starts over at a count of 1 rather than keeping the last count.
            CurNum = 1;
            m_Tex_BG.SetMainTexture("CommonTex", "panel_bg_new", true, false, false);
            m_TexIcon_BG.SetMainTexture("CommonTex/", "bg_icon_pink", true, false, false);
            price = curInfo.config.MaterialData.Count;

            string tempIconName = Config_t_item.Singleton.GetConfig(curInfo.config.MaterialData.ItemID).f_IconName;
            m_Icon_Cost.SetMainTexture("ItemIcon/", tempIconName, true, false, false);
            m_LabelShow_Count.text = curInfo.showCount.ToString();
            m_Input.value = CurNum.ToString();
            m_Label_Cost.text = (CurNum * price).ToString();

            var itemdata = Config_t_item.Singleton.GetConfig(curInfo.config.RewardItemData.ItemID);

            // The previous icon asset is destroyed before a new one is created, so reopening does
            // not leave the old texture loaded.
            if (imageAsset != null)
            {
                imageAsset.Destroy();
                imageAsset = null;
            }
            m_Label_Name.text = itemdata.f_Name;

            imageAsset = new ImageAssetItem("ItemIcon/", itemdata.f_IconName, true, false);

            // The icon loads asynchronously, and the texture is assigned only when loading
            // finishes.
            imageAsset.Load(() =>
            {
                m_Tex_Icon.mainTexture = imageAsset.TexObject;
            });
        }

        private void OnClickReturn(GameObject go)
        {
            this.Close();
        }

        private void OnClickAdd(GameObject go)
        {
            // A limit of 0 skips its check. Otherwise the count rises only while exchanges remain
            // after the current count: with a limit of 10, 7 already used and a count of 3, the
            // remainder is 0 and the click does nothing.
            if (curInfo.config.f_LimitedTimes != 0)
            {
                if (curInfo.config.f_LimitedTimes - curInfo.config.m_totalExchangeCount - curNum <= 0) return;
            }
            if (curInfo.config.f_WeekLimitedTimes != 0)
            {
                if (curInfo.config.f_WeekLimitedTimes - curInfo.config.m_weekExchangeCount - curNum <= 0)
                    return;
            }
            // Past 99 the setter keeps the count at 99.
            CurNum++;
            m_Input.value = CurNum.ToString();
            m_Label_Cost.text = (CurNum * price).ToString();
        }

        private void OnClickRedice(GameObject go)
        {
            // The count never drops below 1 here, matching the setter's lower bound.
            if (CurNum <= 1)
            {
                return;
            }
            m_Input.value = (--CurNum).ToString();
            m_Label_Cost.text = (CurNum * price).ToString();
        }
        private void OnClickCancel(GameObject go)
        {
            Close();
        }

        private void OnClickSure(GameObject go)
        {
            // Compares the player's total of the material against the full cost before sending. If
            // the player has too little, a message is shown and the window stays open.
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(curInfo.config.MaterialData.ItemID) < price * CurNum)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("道具不足"), null, null);
                return;
            }
            // The window closes right after sending, without waiting for a reply.
            CSingleton<ClientSpirit>.Singleton.SendSpriteShopExchangeItem(curInfo.config.f_ExchangeID, curNum);
            Close();
        }

        private void OnClickSubmit()
        {
            // Spaces are removed before parsing. An empty entry shows a tip, and text that does
            // not parse as an unsigned number is ignored, leaving the input as typed.
            string cur = m_Input.value.Replace(" ", "");
            if (string.IsNullOrEmpty(cur))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请输入正确的数量"));
                return;
            }
            uint c = 0;

            if (uint.TryParse(cur, out c))
            {
                // Clamped to 1..99 before the limit checks, so an entry over the limit is refused
                // with a tip and the previous count is put back in the count and the input.
                uint lastNum = CurNum;
                CurNum = c;
                if (curInfo.config.f_LimitedTimes != 0)
                {
                    // Example: a limit of 10 with 7 already exchanged leaves 3, so an entry of 5
                    // is refused.
                    if (curInfo.config.f_LimitedTimes - curInfo.config.m_totalExchangeCount < curNum)
                    {
                        CurNum = lastNum;
                        m_Input.value = CurNum.ToString();
                        m_Label_Cost.text = (CurNum * price).ToString();
                        UIMessageMgr.ShowMessageTips(Localization.Get("您的剩余购买次数不足"));
                        return;
                    }
                }
                if (curInfo.config.f_WeekLimitedTimes != 0)
                {
                    if (curInfo.config.f_WeekLimitedTimes - curInfo.config.m_weekExchangeCount < curNum)
                    {
                        CurNum = lastNum;
                        m_Input.value = CurNum.ToString();
                        m_Label_Cost.text = (CurNum * price).ToString();
                        UIMessageMgr.ShowMessageTips(Localization.Get("您的剩余购买次数不足"));
                        return;
                    }
                }

                // An accepted entry is rewritten from CurNum, so an entry of 150 shows as 99.
                m_Input.value = CurNum.ToString();
                m_Label_Cost.text = (CurNum * price).ToString();
            }
        }

        private void OnUpdateItem(List<HomeItemInfo> info)
        {
            // Each purchase waiting in the shared stats list is reported as currency spending. The
            // list is then cleared so no purchase is reported twice.
            for (int i = 0; i < GameHelper.buyGoodsDataForStats.Count; i++)
            {
                AnalysisManager.FireBaseVirtual(AnalysisEventType.SPEND_VIRTUAL_SURRENCY, GameHelper.buyGoodsDataForStats[i].costCount, "3", GameHelper.buyGoodsDataForStats[i].buyItemIDs.ToString() ?? "");
            }
            GameHelper.buyGoodsDataForStats.Clear();

            Messenger.Broadcast("OnItemUpdate");

            
            List<RewardItemElem> list = new List<RewardItemElem>();
            for (int i = 0; i < info.Count; i++)
            {
                // Each bought item becomes a reward entry with its ID and count, and m_nMatune is
                // set to -1 for every entry.
                RewardItemElem reward = new RewardItemElem();
                reward.m_nItemID = info[i].m_nHomeItem;
                reward.m_nCount = info[i].m_nItemNumber;
                reward.m_nMatune = -1;
                list.Add(reward);
            }

            // The reward window opens before this window closes.
            UI_ItemRewardWnd.Create(list, Modules.UI.UIFlag.none);
            Close();
        }

        private void OnPurchaseShopItemRes()
        {
            Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Each asset is released and its texture cleared only if it is set, so a second hide
            // does nothing more.
            if (imageAsset != null)
            {
                imageAsset.Destroy();
                imageAsset = null;
                m_Tex_Icon.mainTexture = null;
            }
            if (coinAsset != null)
            {
                coinAsset.Destroy();
                coinAsset = null;
                m_CoinIcon_Item.mainTexture = null;
            }
        }
    }
}
