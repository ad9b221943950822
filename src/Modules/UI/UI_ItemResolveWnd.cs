using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The window that resolves one item of the bag (or the baby's bag, when it opened it): it
    /// shows the item and what it resolves into, as the quick resolve counts it (a lasting item
    /// its decompose product, one that expires a coin); OK resolves it, behind the resolve
    /// password when one is set, and the reward is shown.
    /// </summary>
    public class UI_ItemResolveWnd : UI_PopupWnd
    {
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelReward;

        private ClientItemData m_Item;
        private RewardItemElem m_Reward;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_item_resolve;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener(ClientItem.Str_OnResolveItemResHandle, OnResolved);
            Messenger.AddListener(UI_Bag_ResolvePwd.Str_OnResolveItemByPwd, Resolve);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener(ClientItem.Str_OnResolveItemResHandle, OnResolved);
            Messenger.RemoveListener(UI_Bag_ResolvePwd.Str_OnResolveItemByPwd, Resolve);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_Item = (ClientItemData)wndData.ExData;
            m_Reward = new RewardItemElem { m_nItemID = 1, m_nCount = 1 };
            if (m_Item.IsForever)
            {
                string[] product = m_Item.ConfigData.f_DecomposeProductID.Trim('"').Split(',');
                m_Reward.m_nItemID = uint.Parse(product[0]);
                m_Reward.m_nCount = uint.Parse(product[1]);
            }
            m_LabelName.text = m_Item.ColorName;
            m_LabelReward.text = "x" + m_Reward.m_nCount;
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            if (CSingleton<ClientItem>.Singleton.HasResolvePwd)
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag_resolve, UIID, false, ShowResolvePwdType.Resolve);
            else
                Resolve();
        }

        private void Resolve()
        {
            Dictionary<long, byte> items = new Dictionary<long, byte> { { m_Item.SingleID, 1 } };
            string pwd = CSingleton<ClientItem>.Singleton.ResolvePwd;
            if (PreUIID == UIFlag.ui_baby_bag)
                CSingleton<ClientBaby>.Singleton.BabyDecompose(items, pwd, OnResolved);
            else
                CSingleton<ClientItem>.Singleton.ResolveItem(items, pwd);
        }

        private void OnResolved(bool result)
        {
            CloseWnd();
            if (result)
                UIManager.ShowUISync(UIFlag.ui_item_reward, PreUIID, new List<RewardItemElem> { m_Reward });
            Messenger.Broadcast("OnResolveClose");
        }
    }
}
