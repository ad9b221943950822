/*
 * Shows the feeding popup for one spirit. Each serialized item cell gets a fixed feed item ID, and
 * from a cell the player can buy that item or feed it to the spirit. OnShowWnd takes the spirit's
 * string ID from the extra data, then InitData pushes the IDs into the cells. UseFood sends the
 * feeding request behind a wait indicator that the succeed and fail listeners clear, and a success
 * refreshes the cells.
 */
using System.Collections.Generic;
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    //喂食精灵界面
    public sealed class UI_SpiritFeedWnd : UI_PopupWnd
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_feed;
        }

        [SerializeField]
        private UI_Cell_FeedItem[] items;

        /// <summary>
        /// Set on every show from the window's extra data. UseFood reads spiritStrID from it, so
        /// the window must be shown with a SpiritFeedingExData.
        /// </summary>
        private SpiritFeedingExData exData;
        private List<uint> feedItemIds;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(ClientData.ClientSpirit.str_OnSpiritFeedingSucceed, OnFeedingSucceed);
            Messenger<uint>.AddListener(ClientData.ClientSpirit.str_OnSpiritFeedingFail, OnFeedingFail);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientData.ClientSpirit.str_OnSpiritFeedingSucceed, OnFeedingSucceed);
            Messenger<uint>.RemoveListener(ClientData.ClientSpirit.str_OnSpiritFeedingFail, OnFeedingFail);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            exData = wndData.ExData as SpiritFeedingExData;
            InitData();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0, length = items.Length; i < length; i++)
            {
                items[i].OnHide();
            }
        }

        public class SpiritFeedingExData
        {
            public bool isFold = false;
            public string spiritStrID;
        }

        private void InitData()
        {
            // The ID list is built once and reused on later shows and refreshes. Cell i gets
            // feedItemIds[i], so items must hold at most three cells or the indexer throws.
            if (feedItemIds == null)
            {
                feedItemIds = new List<uint>();
                //等级糖
                feedItemIds.Add(301);
                //饥饿度降低
                feedItemIds.Add(302);
                //亲密度糖
                feedItemIds.Add(303);
            }
            for (int i = 0, length = items.Length; i < length; i++)
            {
                items[i].OnShow(feedItemIds[i], this);
            }
        }

        private void OnClickClose(GameObject go)
        {
            CloseWnd();
        }

        public void BuyFood(uint itemID)
        {
            // The feed window is hidden and its UIID is passed as the origin of the quick-buy
            // window, which opens for a single unit of the item.
            UIManager.HideUIWnd(this.UIID);
            var exData = new UI_QuickBuyWnd.QuickBuyExData();
            exData.buyID = itemID;
            exData.buyCount = 1;
            //清除返回标记
            UIManager.ShowUISync(UIFlag.ui_quick_buy, this.UIID, exData);
        }

        public void UseFood(uint itemID)
        {
            UIMessageMgr.ShowMsgWait(true);
            ClientData.ClientSpirit.Instance.SendMsgFeeding(exData.spiritStrID, itemID);
        }

        private void OnFeedingSucceed()
        {
            UIMessageMgr.ShowMsgWait(false);
            InitData();
        }

        private void OnFeedingFail(uint resType)
        {
            UIMessageMgr.ShowMsgWait(false);
            // The failure code's decimal text is used as the localization key for the message.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()));
        }
    }
}
