/*
 * Previews an automatic item exchange. The player's convertible items are listed in one grid, and
 * what they turn into under the item exchange config is listed in another. An optional
 * caller-supplied action can run on confirm. OnShowWnd gathers the held list, ConversionObject
 * derives the converted list from it, and AddRewardItem spawns one GoodsItemCtrl per entry into
 * each grid.
 */
using UnityGMClient;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Modules.UI
{
    public class UI_AutoExChangeItem : UI_AutoSortDepthWnd
    {
        [SerializeField] GameObject ButtonAction;
        [SerializeField] UIGrid UIGrid1;
        [SerializeField] UIGrid UIGrid2;
        [SerializeField] UIScrollView View1;
        [SerializeField] UIScrollView View2;

        protected override Modules.UI.UIFlag UIFlag
        {
            get
            {
                return Modules.UI.UIFlag.ui_bag_AutoExChangeItem;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The confirm handler is only wired when the caller passes ExData; it runs that action
            // first and then closes the window.
            if (wndData.ExData != null)
            {
                var act = wndData.ExData as System.Action;
                UIEventListener.Get(ButtonAction).onClick = (o) =>
                {
                    act();
                    Close();
                };
            }
            List<RewardItemElem> newItemElems = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ListOfItemsThatCanBeConverted;

            List<RewardItemElem> oldItemElems = ConversionObject(newItemElems);

            // The first argument (the held items) fills UIGrid1 and View1; the second (the
            // converted results) fills UIGrid2 and View2.
            AddRewardItem(newItemElems, oldItemElems);
        }

        private void AddRewardItem(List<RewardItemElem> oldItemElems, List<RewardItemElem> newItemElems)
        {
            foreach (var item in oldItemElems)
            {
                var go1 = NGUITools.AddChild(UIGrid1.gameObject, GoodsItemCtrl.prefab);
                var goodsItem = go1.GetComponent<GoodsItemCtrl>();
                ClientData.ClientItemData cData = ClientData.ClientItemData.CreateItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
                goodsItem.Show(cData, false);
                goodsItem.AddScrollView(View1);
                go1.AddComponent<UIDragScrollView>().scrollView = View2;
            }
            // Set after the loop so the grid lays out all the added children together on its next
            // update.
            UIGrid1.repositionNow = true;
            foreach (var item in newItemElems)
            {
                var go2 = NGUITools.AddChild(UIGrid2.gameObject, GoodsItemCtrl.prefab);
                var goodsItem = go2.GetComponent<GoodsItemCtrl>();
                ClientData.ClientItemData cData = ClientData.ClientItemData.CreateItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
                goodsItem.Show(cData, false);
                goodsItem.AddScrollView(View2);
                go2.AddComponent<UIDragScrollView>().scrollView = View1;
            }
            UIGrid2.repositionNow = true;
        }

        private List<RewardItemElem> ConversionObject(List<RewardItemElem> oldItemElems)
        {
            // Keeps config rows whose f_ItemID is held, in config order rather than input order.
            // Each result is built from the comma-separated f_ExchangeItem: the first and third
            // fields are copied, and the second is multiplied by the held count, so 500 with 3
            // held gives 1500. Find takes the first held entry with that ID. int.Parse throws on a
            // non-numeric second field, and fewer than three fields throws on indexing.
            var result = Config_t_ItemExchange.Singleton.Array.Where(x => oldItemElems.Any(t => t.m_nItemID == x.f_ItemID))
                .Select(s => new RewardItemElem($"{s.f_ExchangeItem.Split(',')[0]},{int.Parse(s.f_ExchangeItem.Split(',')[1]) * oldItemElems.Find(x => x.m_nItemID == s.f_ItemID).m_nCount},{s.f_ExchangeItem.Split(',')[2]}")).ToList();
            return result;
        }
    }
}
