/*
 * Previews the contents of a gift bag that is passed in as a reward string. OnShowWnd parses the
 * string into item data. A coroutine on the shared UI coroutine runner then replaces the grid's
 * item controls with one control per reward. The close button only starts the hide animation, and
 * the window closes when that runner finishes all its actions. Hiding hides the controls and stops
 * the show animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Modules.UI
{
public sealed class UI_GiftBagPreviewWnd : UIWndBase
{
    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UIAnimation.Actions.ActionRunner actionRunner;
    [SerializeField]
    private UIAnimation.Actions.ActionRunner actionHideRunner;

    /// <summary>
    /// Kept across shows. A null ExData reuses the last string; a non-string ExData makes it null,
    /// which leaves the item list empty.
    /// </summary>
    private string giftBagStr;
    private List<GoodsItemCtrl> listRewardItem = new List<GoodsItemCtrl>();
    private List<ClientData.ClientItemData> CurrItemDataList = new List<ClientData.ClientItemData>();

    protected override void SetWndFlag()
    {
        m_UIID = UIFlag.ui_gift_bag_preview;
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        for (int i = 0, count = listRewardItem.Count; i < count; i++)
        {
            listRewardItem[i].Hide();
        }

        actionRunner.Stop();
    }

    public override void InitWndOnAwake()
    {
        base.InitWndOnAwake();
        UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
        // Closing waits for the hide animation: the button runs it, and this event closes the
        // window when it ends.
        actionHideRunner.OnFinishedAllActionsEvent += OnHideFinished;
    }

    private void OnHideFinished()
    {
        Close();
    }

    public override void OnShowWnd(UIWndData wndData)
    {
        base.OnShowWnd(wndData);

        if (wndData != null && wndData.ExData != null)
        {
            giftBagStr = wndData.ExData as string;
        }

        InitData(giftBagStr);

        // The coroutine runs on UICoroutine's runner rather than on this window's own
        // MonoBehaviour.
        UICoroutine.uiCoroutine.StartCoroutine(ShowUI());
    }

    public override void OnReadShow()
    {
        base.OnReadShow();
        // The show animation starts when the window reports it is ready, not in OnShowWnd.
        actionRunner.Run();
    }

    private void InitData(string goodsStr)
    {
        CurrItemDataList.Clear();
        if (goodsStr != null)
        {
            var rewardList = GameHelper.ParseRewards(goodsStr);
            for (int i = 0, count = rewardList.Count; i < count; i++)
            {
                // Each parsed reward becomes item data, with its count cast to uint.
                var itemData = ClientData.ClientItemData.CreateItem(rewardList[i].ItemID, ((uint)rewardList[i].ItemCount));
                CurrItemDataList.Add(itemData);
            }
        }
    }

    /// <summary>
    /// New item controls are added on every show after the old ones are destroyed;
    /// OnHideWnd only hides them.
    /// </summary>
    private System.Collections.IEnumerator ShowUI()
    {
        for (int i = 0, count = listRewardItem.Count; i < count; i++)
        {
            // Unity's overloaded equality treats destroyed objects as null, so this check skips
            // controls whose objects are already gone.
            if (listRewardItem[i] != null)
            {
                NGUITools.Destroy(listRewardItem[i].gameObject);
            }
        }
        listRewardItem.Clear();
        for (int i = 0, count = CurrItemDataList.Count; i < count; i++)
        {
            var goodsCtrl = NGUITools.AddChild(grid.gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
            goodsCtrl.Show(CurrItemDataList[i]);
            goodsCtrl.AddScrollView(scrollView);
            listRewardItem.Add(goodsCtrl);
        }
        grid.Reposition();
        yield return null;
    }

    private void ClickCloseBtn(GameObject go)
    {
        actionHideRunner.Run();
    }
}
}
