/*
 * Shows the special gift shop for the activity that ClientActivity reports through
 * SpecialGiftActivityID. Reset builds or reuses one gift panel per matching row of
 * Config_t_activity_recharge_shopping1, named by its f_ID so a buy click can find it. It fills
 * each panel's title, rewards, remaining purchases, time and price. While the window shows, a
 * repeating invoke refreshes all registered time labels. A buy-finished message rebuilds the
 * panels and shows the rewards, and a time-refresh message closes the window once the activity is
 * no longer open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Utility;
using ClientData;
using Common;
using Common.Messenger;

namespace Modules.UI
{
public class UI_SpecialGiftWnd : UI_AutoSortDepthWnd
{
    public static void Create()
    {
        UIManager.ShowUISync(Modules.UI.UIFlag.ui_special_gift);
    }

    protected override UIFlag UIFlag
    {
        get
        {
            return UIFlag.ui_special_gift;
        }
    }

    [SerializeField]
    Transform m_transRoot;
    [SerializeField]
    GameObject m_btnClose;
    [SerializeField]
    UITexture m_textureBg;
    [SerializeField]
    GameObject m_objGift;
    [SerializeField]
    UIGrid m_grid;

    [SerializeField]
    BackAndForthWindow m_anim;

    /// <summary>
    /// Every image this window loads, the background and the item icons, kept so OnHideWnd can
    /// destroy them.
    /// </summary>
    List<ImageAssetItem> m_imageAssets;
    /// <summary>
    /// Left-time labels of all gift panels; RefreshLeftTime writes the same text to each.
    /// </summary>
    List<UILabel> m_timeLabels;

    public override void InitWndOnAwake()
    {
        base.InitWndOnAwake();
        UIEventListener.Get(m_btnClose).onClick = OnClickClose;

        // 背景设置
        m_imageAssets = new List<ImageAssetItem>();
        ImageAssetItem bgAsset = new ImageAssetItem("Activity/Bg/", "bg_special_gift", false, false);
        m_imageAssets.Add(bgAsset);
        bgAsset.Load(() =>
        {
            m_textureBg.mainTexture = bgAsset.TexObject;
        });
        m_timeLabels = new List<UILabel>();
        m_transRoot.localPosition = new Vector3(0, 720, 0);

        SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TL"), ESafeArea.Left);
        SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
    }



    public override void RegisterMessage()
    {
        // The buy-finished message carries the charged recharge ID. The time-refresh message may
        // close the window.
        Messenger<uint>.AddListener(ClientActivity.Activity_OnBuySpecialGiftFinished, OnFinishedBuyGift);
        Messenger.AddListener("Str_RefreshSpecialGiftTime", RefreshSpecialGiftActive);
    }


    public override void RemoveMessage()
    {
        Messenger<uint>.RemoveListener(ClientActivity.Activity_OnBuySpecialGiftFinished, OnFinishedBuyGift);
        Messenger.RemoveListener("Str_RefreshSpecialGiftTime", RefreshSpecialGiftActive);
    }


    #region 按钮事件
    void OnClickClose(GameObject go)
    {
        Hide();
    }
    #endregion

    /// <summary>
    /// Returns to PreUIID through UIManager.ShowUISync, passing this window's UIID.
    /// </summary>
    void Hide()
    {
        UIManager.ShowUISync(PreUIID, UIFlag.none, true, null, UIID);
    }

    public override void OnShowWnd(UIWndData wndData)
    {
        base.OnShowWnd(wndData);

        m_anim.Show();
        Reset();
        // IsInvoking prevents stacking a second 0.3 second repeat when the window is shown again
        // before OnHideWnd cancels it. The first refresh runs at once.
        if (!IsInvoking("RefreshLeftTime"))
            InvokeRepeating("RefreshLeftTime", 0, 0.3f);
    }

    /// <summary>
    /// 刷新剩余时间
    /// </summary>
    /// <returns></returns>
    bool RefreshLeftTime()
    {
        int allSecond;
        string leftTimeString;
        //三个区域时间一样，只判断一次
        bool notEnded = ClientData.ClientActivity.Singleton.SpecialGiftNotEnded(out allSecond, out leftTimeString);
        for (int i = 0; i < m_timeLabels.Count; i++)
            m_timeLabels[i].text = notEnded ? leftTimeString : Localization.Get("剩余时间无");
        return notEnded;
    }

    /// <summary>
    /// 重置显示
    /// </summary>
    void Reset()
    {
        Item_t_activity_recharge_shopping1[] configs = Config_t_activity_recharge_shopping1.Singleton.Array;
        // Only rows whose f_ActivityID equals the current activity become panels. The grid is
        // repositioned once after all of them are set.
        for (int i = 0; i < configs.Length; i++)
        {
            uint activityID = ClientData.ClientActivity.Singleton.SpecialGiftActivityID;
            if (activityID == configs[i].f_ActivityID)
            {
                Item_t_activity_recharge_shopping1 config = configs[i];
                ResetGift(config);
            }
        }
        m_grid.Reposition();
    }

    static string GetGiftBgName(Item_t_activity_recharge_shopping1 config)
    {
        // IDs above 3 share one background: f_ID 2 gives gift2, and f_ID 7 gives gift3.
        uint realBgID = config.f_ID;
        if (realBgID > 3)
            realBgID = 3;//超过3之后只有一个背景ui8003
        return "gift" + realBgID;
    }

    void ResetGift(Item_t_activity_recharge_shopping1 config)
    {
        // The panel's name is its f_ID as text. Reset uses it as the lookup key for reuse, and
        // OnClickBuyGift parses it back from the buy button's parent.
        string giftName = ((int)config.f_ID).ToString();
        Transform giftTransform = m_grid.transform.Find(giftName);
        if (!giftTransform)
        {
            giftTransform = NGUITools.AddChild(m_grid.gameObject, m_objGift).transform;
            giftTransform.name = giftName;
        }
        giftTransform.gameObject.SetActive(true);

        UISprite spBg = giftTransform.Find("Background").GetComponent<UISprite>();
        UILabel labelTitle = giftTransform.Find("_@Title").GetComponent<UILabel>();
        UILabel labelLeftCount = giftTransform.Find("_@LeftCount").GetComponent<UILabel>();
        UILabel labelLeftTime = giftTransform.Find("_@LeftTime").GetComponent<UILabel>();
        GameObject objBtnBuy = giftTransform.Find("BtnBuy").gameObject;
        UIGrid gridItem = giftTransform.Find("Scroll/Items").GetComponent<UIGrid>();

        GameObject objCannotBuy = giftTransform.Find("CannotBuy").gameObject;
        GameObject objItem = giftTransform.Find("Item").gameObject;

        // 标题
        spBg.spriteName = GetGiftBgName(config);
        labelTitle.text = config.f_Title;
        // 奖励列表
        ResetRewards(config, objItem, gridItem);

        // 黄色字体的剩余次数，次数为0时不显示
        bool hasLimitCount = (config.f_PurchaseTimes != 0);
        bool canBuy = true;
        labelLeftCount.gameObject.SetActive(hasLimitCount);

        if (hasLimitCount)
        {
            // The uint difference is cast to int. So 5 allowed and 2 bought gives 3, while 2
            // allowed and 3 bought wraps and reads as -1 in an unchecked context. The leftCount >
            // 0 test rejects both zero and negative values.
            uint hadBuyCount = ClientData.ClientActivity.Singleton.GetSpecialGiftChargeCount(config.f_ID);
            int leftCount = (int)(config.f_PurchaseTimes - hadBuyCount);
            labelLeftCount.text = string.Format(Localization.Get("剩余次数[00ff78]{0}[-]"), leftCount);
            canBuy &= leftCount > 0;
        }

        // The label is registered once so the repeating refresh updates it. RefreshLeftTime then
        // runs directly, so buying also requires time left.
        if (!m_timeLabels.Contains(labelLeftTime))
            m_timeLabels.Add(labelLeftTime);
        bool leftTimeEnough = RefreshLeftTime();
        canBuy &= leftTimeEnough;

        objCannotBuy.SetActive(!canBuy);
        objBtnBuy.SetActive(canBuy);
        // The price goes on whichever of the buy button or the cannot-buy marker is active. The
        // click handler is attached only when buying is allowed.
        UILabel labelPrice;
        if (canBuy)
        {
            UIEventListener.Get(objBtnBuy).onClick = OnClickBuyGift;
            labelPrice = objBtnBuy.transform.Find("_@Label").GetComponent<UILabel>();
        }
        else
        {
            labelPrice = objCannotBuy.transform.Find("_@Label").GetComponent<UILabel>();
        }

        uint chargeID = config.f_RechargeID;
        Item_t_Recharge rechargeConfig = System.Array.Find(Config_t_Recharge.Singleton.Array, (c) => c.f_ID == chargeID);//配置表中肯定能找到，否则配置错误了
        labelPrice.text = rechargeConfig.f_ShowPrice;

    }



    void ResetRewards(Item_t_activity_recharge_shopping1 config, GameObject obj, UIGrid grid)
    {
        List<GameHelper.RewardItem> rewardItems = GameHelper.ParseRewards(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? config.f_RewardM : config.f_RewardF);
        // Reward rows are children of the panel's item grid, named by index and reused across
        // resets. New rows are cloned from the panel's Item object.
        for (int i = 0; i < rewardItems.Count; i++)
        {
            GameHelper.RewardItem rewardItem = rewardItems[i];
            ClientItemData itemConfig = ClientItemData.CreateItem(rewardItem.ItemID, (uint)rewardItem.ItemCount, (int)rewardItem.HoldTime);

            string itemName = i.ToString();
            Transform itemTransform = grid.transform.Find(itemName);
            if (!itemTransform)
            {
                itemTransform = NGUITools.AddChild(grid.gameObject, obj).transform;
                itemTransform.name = itemName;
                itemTransform.gameObject.SetActive(true);
            }

            UITexture texIcon = itemTransform.Find("Icon").GetComponent<UITexture>();
            UILabel labelName = itemTransform.Find("Name/_@Label").GetComponent<UILabel>();
            UILabel labelCount = itemTransform.Find("_@Count").GetComponent<UILabel>();

            // An icon is requested only while the texture is empty, so a reused row keeps its
            // icon. Each loaded asset joins m_imageAssets so it is released on hide.
            if (!texIcon.mainTexture)
            {
                GameHelper.LoadItemIcon(itemConfig.ConfigData, (textureObj, asset) =>
                {
                    texIcon.mainTexture = textureObj;
                    m_imageAssets.Add(asset);
                });
            }

            labelName.text = itemConfig.ConfigData.f_Name;
            labelCount.text = "x" + itemConfig.Count.ToString();

            // The lambda captures this row's itemConfig, so each click opens the info for its own
            // reward.
            UIEventListener.Get(itemTransform.gameObject).onClick = (go) =>
            {
                UI_ItemInfoWnd.Create(itemConfig);
            };
        }
        grid.Reposition();
    }

    /// <summary>
    /// 点击购买，自身面板保持不关闭
    /// </summary>
    /// <param name="go"></param>
    void OnClickBuyGift(GameObject go)
    {
        uint itemID;
        // The buy button sits directly under its gift panel, whose name is the f_ID. If the name
        // does not parse, nothing is sent.
        if (uint.TryParse(go.transform.parent.name, out itemID))
        {
            ClientActivity.Singleton.BuySpecialGift(itemID);
        }
    }

    /// <summary>
    /// 当礼包购买完成，弹出奖励界面
    /// </summary>
    /// <param name="chargeID"></param>
    void OnFinishedBuyGift(uint chargeID)
    {
        // Reset runs first so counts and buttons reflect the purchase. The config is then matched
        // on both the current activity and the charged recharge ID to pick the reward list by sex.
        Reset();
        Item_t_activity_recharge_shopping1 config = System.Array.Find(Config_t_activity_recharge_shopping1.Singleton.Array, (c) => { return c.f_ActivityID == ClientData.ClientActivity.Singleton.SpecialGiftActivityID && c.f_RechargeID == chargeID; });
        //弹出奖励界面
        UI_ItemRewardWnd.Create(GameHelper.ParseRewardItems(global::ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? config.f_RewardM : config.f_RewardF));
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Destroys every loaded image, clears the label list and stops the repeating refresh
        // started in OnShowWnd.
        if (m_imageAssets != null)
        {
            for (int i = 0; i < m_imageAssets.Count; i++)
                m_imageAssets[i].Destroy();
            m_imageAssets = null;
        }
        if (m_timeLabels != null)
        {
            m_timeLabels.Clear();
            m_timeLabels = null;
        }
        CancelInvoke("RefreshLeftTime");
    }



    void RefreshSpecialGiftActive()
    {
        // Uses the close button's path once ClientActivity reports the activity closed.
        if (!ClientData.ClientActivity.Singleton.SpecialGiftIsOpen)
        {
            OnClickClose(null);
        }
    }
}
}
