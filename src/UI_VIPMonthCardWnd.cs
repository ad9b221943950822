/*
 * Drives the month-card window for three rewards: the Shijin card, the Gem card, and a Double
 * reward that needs both cards. Start sets the backgrounds and wires the buttons. Reset reads
 * activity and claim flags from ClientVIP and derives each CardState. It then sets buttons,
 * prices, reward icons and tips from the config tables. Buy buttons start a charge by recharge ID,
 * and receive buttons send reward IDs 1, 2 or 3 to ClientVIP, whose callback reruns Reset and
 * shows what was granted. The show-reward buttons fill a pooled popup list, which a click on its
 * backdrop hides.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Data;
using DataCenter;
using ObviLia.Asset_Extend;
using LitJson;
using Logic;
using Modules.ActivityLogic;
using Modules.UI;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Common;
using System.Linq;
using UnityGMClient;
using UnityGMClient.Network;

public class UI_VIPMonthCardWnd : UI_BaseWidget
{
    [SerializeField] private UILabel m_labelShijinState;
    [SerializeField] private GameObject m_btnShijinBuy;
    [SerializeField] private GameObject m_btnShijinReceive;
    [SerializeField] private GameObject m_btnShijinReceived;
    [SerializeField] private UILabel m_labelBtnShijinBuy;
    [SerializeField] private UILabel m_labelShijinTip;
    [SerializeField] private GameObject m_btnShowShijinRewards;
    [SerializeField] private UITextureEx m_shuijingItemBg;
    [SerializeField] private UILabel m_shuijingItemCount;
    [SerializeField] private GameObject m_shuijingSaleObj;
    [SerializeField] private UILabel m_shuijingSalePrice;
    [SerializeField] private UILabel m_shuijingCurPrice;
    [SerializeField] private GameObject m_shuijingOriPriceObj;
    [SerializeField] private UILabel m_labelGemState;
    [SerializeField] private GameObject m_btnGemBuy;
    [SerializeField] private GameObject m_btnGemReceive;
    [SerializeField] private GameObject m_btnGemReceived;
    [SerializeField] private UILabel m_labelBtnGemBuy;
    [SerializeField] private UILabel m_labelGemTip;
    [SerializeField] private GameObject m_btnShowGemRewards;
    [SerializeField] private UITextureEx m_zhizunItemBg;
    [SerializeField] private UILabel m_zhizunItemCount;
    [SerializeField] private UILabel m_zhizunPrice;
    [SerializeField] private GameObject m_btnDoubleReceive;
    [SerializeField] private GameObject m_btnDoubleReceived;
    [SerializeField] private GameObject m_btnShowDoubleRewards;
    [SerializeField] private UI_VipCardCell m_CellRewards;
    [SerializeField] private UIGrid m_CellGrid;
    [SerializeField] private GameObject m_btnRewardsBG;
    [SerializeField] private Transform m_rewardRoot;
    [SerializeField] private UITable m_tableRewards;
    [SerializeField] private UILabel m_labelTip;
    [SerializeField] private UIScrollView m_scrollRewards;
    [SerializeField] private UITextureEx m_Bg;
    [SerializeField] private UITextureEx m_RewardBg;
    [SerializeField] private UITextureEx m_BgRole;

    /// <summary>
    /// Pool of popup reward views. ShowRewards grows it on demand and reuses it on later openings;
    /// views past the current reward count are hidden, not destroyed.
    /// </summary>
    private List<GoodsItemCtrl> m_rewardsCache = new List<GoodsItemCtrl>();

    /// <summary>
    /// Recomputed on every Reset from the activity and claim flags; an inactive card is Unactived
    /// whatever its claim flag says.
    /// </summary>
    private CardState m_stateShijin;    //已经激活/未激活，可领取/已领取
    private CardState m_stateGem;
    private CardState m_stateDouble;

    /// <summary>
    /// Set at the start of Reset and read by the parameterless ShowDoubleRewards, so that method
    /// picks the right reward column only after Reset has run.
    /// </summary>
    private bool isBoy = false;//用来判断是否男性

    /// <summary>
    /// 绑定监听事件
    /// </summary>
    void Start()
    {
        // Textures load by name from fixed folders; the click listeners below are bound once here.
        m_Bg.SetMainTexture("Activity/Bg/", "bg_vipcard", true, false, false);
        m_RewardBg.SetMainTexture("Activity/Bg/", "bg_card_nocolor", true, false, false);
        m_BgRole.SetMainTexture("UI_BG/", "bg_card_role", true, false, false);
        UIEventListener.Get(m_btnShijinBuy).onClick = OnClickShijinBuy;
        UIEventListener.Get(m_btnShijinReceive).onClick = OnClickShijinReceiveReward;
        UIEventListener.Get(m_btnGemBuy).onClick = OnClickGemBuy;
        UIEventListener.Get(m_btnGemReceive).onClick = OnClickGemReceiveReward;
        UIEventListener.Get(m_btnDoubleReceive).onClick = OnClickDoubleReceiveReward;
        UIEventListener.Get(m_btnShowShijinRewards).onClick = ShowShijinRewards;
        UIEventListener.Get(m_btnShowGemRewards).onClick = ShowGemRewards;
        UIEventListener.Get(m_btnShowDoubleRewards).onClick = ShowDoubleRewards;
        UIEventListener.Get(m_btnRewardsBG).onClick = HideRewards;
    }

    ///加载双月卡奖励
    void ShowDoubleRewards(GameObject go)
    {
        // Reward row ID 3 belongs to the Double reward, which is active only while both cards are
        // held.
        ShowRewards(3, "3", m_stateDouble);
    }

    void HideRewards(GameObject go)
    {
        // Hides the same backdrop object that ShowRewards activates, closing the popup.
        m_btnRewardsBG.gameObject.SetActive(false);
    }
    /// <summary>
    /// 加载钻月卡奖励
    /// </summary>
    /// <param name="go"></param>
    void ShowGemRewards(GameObject go)
    {
        ShowRewards(2, "2", m_stateGem);
    }

    /// <summary>
    /// 加载水晶月卡奖励
    /// </summary>
    /// <param name="go"></param>
    void ShowShijinRewards(GameObject go)
    {
        ShowRewards(1, "1", m_stateShijin);
    }


    /// <summary>
    /// Looks up the reward row by ID and parses its male or female daily reward string by the
    /// player's current sex. Views are reused from m_rewardsCache by index. With 3 rewards and 5
    /// cached views, views 0 to 2 are refreshed and views 3 and 4 are hidden. With 5 rewards and 3
    /// cached views, two new views are created under the table and added to the cache.
    /// </summary>
    void ShowRewards(int id,string posTransName,CardState state)
    {
        // Array.Find yields null when no row has this ID, and the next line dereferences the
        // result, so reward IDs 1 to 3 must each exist in the reward table.
        Item_t_activity_card_reward t_activity_card_reward = Array.Find(Config_t_activity_card_reward.Singleton.Array, c => c.f_ID == id);
        var rewardsGive = GameHelper.ParseRewards(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? t_activity_card_reward.f_DailyRewardM : t_activity_card_reward.f_DailyRewardF);
        m_btnRewardsBG.gameObject.SetActive(true);
        for (int i = 0; i < rewardsGive.Count; i++)
        {
            GoodsItemCtrl rw;
            if (i < m_rewardsCache.Count)
                rw = m_rewardsCache[i];
            else
            {
                rw = GoodsItemCtrl.Create(m_tableRewards.gameObject);
                // Binding to the scroll view happens only when a view is created, so each cached
                // view is bound exactly once.
                rw.AddScrollView(m_scrollRewards);
                m_rewardsCache.Add(rw);
            }
            rw.Show(rewardsGive[i], false, false, true);
        }
        for (int i = rewardsGive.Count; i < m_rewardsCache.Count; i++)
            m_rewardsCache[i].Hide();
        // Lays out the table once, after every view has been shown or hidden.
        m_tableRewards.Reposition();
    }

    ///购买水晶
    void OnClickShijinBuy(GameObject go)
    {
        // GetShuijinRechargeID picks the first-purchase or renewal recharge ID from whether the
        // card is held, so the charge matches the current price that Reset displays.
        ClientVIP.Singleton.Charge(GetShuijinRechargeID());
    }

    /// <summary>
    /// 领取月卡奖励
    /// </summary>
    /// <param name="ids">月卡ID</param>
    void GetMonthCardReward(byte[] ids)
    {
        // The callback receives the reward IDs that were granted. Reset runs first, so the buttons
        // reflect the new claim flags before the reward window opens. An empty list counts as
        // failure: only a message box appears, and VIPCardEvent is not raised.
        ClientVIP.Singleton.GetMonthCardReward(ids, receivedRewards =>
        {
            //刷新月卡数据
            Reset();
            if (receivedRewards.Count > 0)
            {//弹出奖励窗口
                var items = new List<RewardItemElem>();
                for (int i = 0; i < receivedRewards.Count; i++)
                {
                    // Each granted ID's items are appended to the same list, so claiming several
                    // IDs produces one combined reward window.
                    byte vipCardId = receivedRewards[i];
                    var reward = Array.Find(Config_t_activity_card_reward.Singleton.Array, c => c.f_ID == vipCardId);
                    GameHelper.ParseRewardItems(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? reward.f_DailyRewardM : reward.f_DailyRewardF, ref items);
                }
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, items, UIFlag.none);
                // Raised with false only after a non-empty grant.
                ClientVIP.Singleton.VIPCardEvent?.Invoke(false);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("未知原因，领取失败。"), null, null);
            }

        });
    }
    void OnClickShijinReceiveReward(GameObject go)
    {
        // Reward ID 1 is the Shijin card's daily reward.
        GetMonthCardReward(new byte[] { 1 });
    }




    void OnClickGemBuy(GameObject go)
    {
        // The Gem card is card ID 3 in the card table, while its reward row and claim ID are 2;
        // card IDs and reward IDs are numbered separately.
        var config = Array.Find(Config_t_activity_card.Singleton.Array, i => i.f_CardID == 3);
        ClientVIP.Singleton.Charge(config.f_RechargeID);
    }
    void OnClickGemReceiveReward(GameObject go)
    {
        GetMonthCardReward(new byte[] { 2 });
    }

    void OnClickDoubleReceiveReward(GameObject go)
    {
        GetMonthCardReward(new byte[] { 3 });
    }

    /// <summary>
    /// Rebuilds the window's state from ClientVIP and the config tables, and runs again after every
    /// claim. Labels and button visibility are overwritten on each run, while the Double reward
    /// grid is filled only on the first run.
    /// </summary>
    public void Reset()
    {
        isBoy = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;

        float shijinLeftDays;
        float gemLeftDays;
        // Card 1 reports its days left as a float; card 3 is displayed as permanent, so its day
        // count is not shown.
        bool isShijingActived = ClientVIP.Singleton.GetMonthCardInfo(1, out shijinLeftDays);
        bool isGemActived = ClientVIP.Singleton.GetMonthCardInfo(3, out gemLeftDays);
        // The Double reward counts as active only when both card 1 and card 3 are active.
        bool isDoubleActived = isShijingActived && isGemActived;
        // Claim flags use reward IDs 1, 2 and 3 (Shijin, Gem, Double), unlike the card IDs 1 and 3
        // above.
        bool shijinRewardReceived = ClientVIP.Singleton.MonthCardRewardReceived(1);
        bool gemRewardReceived = ClientVIP.Singleton.MonthCardRewardReceived(2);
        bool doubleRewardReceived = ClientVIP.Singleton.MonthCardRewardReceived(3);

        //设置卡片激活状态
        if (!isShijingActived)
            m_stateShijin = CardState.Unactived;
        else if (!shijinRewardReceived)
            m_stateShijin = CardState.NotReceived;
        else
            m_stateShijin = CardState.Received;
        // Same precedence as for the Shijin card: only an active card distinguishes NotReceived
        // from Received.
        if (!isGemActived)
            m_stateGem = CardState.Unactived;
        else if (!gemRewardReceived)
            m_stateGem = CardState.NotReceived;
        else
            m_stateGem = CardState.Received;
        if (!isDoubleActived)
            m_stateDouble = CardState.Unactived;
        else if (!doubleRewardReceived)
            m_stateDouble = CardState.NotReceived;
        else
            m_stateDouble = CardState.Received;

        // Days left are rounded up, so 2.3 shows as 3 and 0.2 shows as 1.
        m_labelShijinState.text = isShijingActived ? string.Format(Localization.Get("[FFFFFFFF]剩余[FFFFFFFF]{0}[-]日"), Math.Ceiling(shijinLeftDays)) : Localization.Get("[FFFFFFFF]未激活");
        m_labelGemState.text = isGemActived ? Localization.Get("[FFFFFFFF]时效：永久[-]") : Localization.Get("[FFFFFFFF]未激活");
        bool unActived = m_stateGem == CardState.Unactived;

        m_btnGemBuy.SetActive(unActived);
        // Each receive/received pair is mutually exclusive, and both buttons stay hidden while the
        // card or the Double reward is inactive.
        m_btnShijinReceive.SetActive(isShijingActived && !shijinRewardReceived);
        m_btnShijinReceived.SetActive(isShijingActived && shijinRewardReceived);
        m_btnGemReceive.SetActive(isGemActived && !gemRewardReceived);
        m_btnGemReceived.SetActive(isGemActived && gemRewardReceived);
        m_btnDoubleReceive.SetActive(isDoubleActived && !doubleRewardReceived);
        m_btnDoubleReceived.SetActive(isDoubleActived && doubleRewardReceived);

        Item_t_activity_card shijinConfig = Array.Find(Config_t_activity_card.Singleton.Array, i => i.f_CardID == 1);
        // The base price comes from the card's own recharge row. The current price comes from
        // GetShuijinRechargeID, which switches to the second card-1 row once the card is held.
        Item_t_Recharge shijinRecharge = Array.Find(Config_t_Recharge.Singleton.Array, i => i.f_ID == shijinConfig.f_RechargeID);
        Item_t_Recharge shijinSaleRecharge = Array.Find(Config_t_Recharge.Singleton.Array, i => i.f_ID == GetShuijinRechargeID());
        // Reward rows are matched by f_Cards parsed as an integer, so every row's f_Cards must be
        // a plain number or int.Parse throws.
        Item_t_activity_card_reward shijinReward = Array.Find(Config_t_activity_card_reward.Singleton.Array, i => int.Parse(i.f_Cards) == shijinConfig.f_CardID);

        Item_t_activity_card gemConfig = Array.Find(Config_t_activity_card.Singleton.Array, i => i.f_CardID == 3);
        Item_t_Recharge gemRecharge = Array.Find(Config_t_Recharge.Singleton.Array, i => i.f_ID == gemConfig.f_RechargeID);
        Item_t_activity_card_reward gemReward = Array.Find(Config_t_activity_card_reward.Singleton.Array, i => int.Parse(i.f_Cards) == gemConfig.f_CardID);

        m_labelBtnShijinBuy.text = isShijingActived ? Localization.Get("续费") : Localization.Get("充值");
        // Before activation, only the plain price is shown. Once the card is active, the sale
        // block shows the base price as the original price and the renewal price as the current
        // one.
        m_shuijingOriPriceObj.SetActive(!isShijingActived);
        m_shuijingOriPriceObj.transform.GetComponent<UILabel>().text = shijinRecharge.f_ShowPrice;
        m_shuijingSaleObj.SetActive(isShijingActived);
        m_shuijingSalePrice.text = string.Format(Localization.Get("原价{0}"), shijinRecharge.f_ShowPrice);
        m_shuijingCurPrice.text = string.Format(Localization.Get("现价{0}"), shijinSaleRecharge.f_ShowPrice);

        m_zhizunPrice.text = gemRecharge.f_ShowPrice;

        // The icon comes from the item that ParseReward returns for the sex-specific daily reward
        // string.
        Item_t_item shuijingItemIcon = Config_t_item.Singleton.GetConfig(GameHelper.ParseReward(isBoy ? shijinReward.f_DailyRewardM : shijinReward.f_DailyRewardF).ItemID);
        m_shuijingItemBg.SetMainTexture("ItemIcon/", shuijingItemIcon.f_IconName, true, false, false);
        m_shuijingItemCount.text = string.Format("x{0}", GameHelper.ParseReward(shijinReward.f_DailyRewardF).ItemCount);

        m_labelBtnGemBuy.text = isGemActived ? Localization.Get("续费") : Localization.Get("购买");
        if (isGemActived)
            m_btnGemBuy.SetActive(false);

        Item_t_item gemItemIcon = Config_t_item.Singleton.GetConfig(GameHelper.ParseReward(isBoy ? gemReward.f_DailyRewardM : gemReward.f_DailyRewardF).ItemID);
        m_zhizunItemBg.SetMainTexture("ItemIcon/", gemItemIcon.f_IconName, true, false, false);
        m_zhizunItemCount.text = string.Format("x{0}", GameHelper.ParseReward(gemReward.f_DailyRewardF).ItemCount);

        // Tips are read from reward rows 1 and 2, following the claim IDs rather than the card
        // IDs.
        var shuijingTip = Array.Find(Config_t_activity_card_reward.Singleton.Array,c=>c.f_ID== 1).f_UiTips;
        var zhizunTip = Array.Find(Config_t_activity_card_reward.Singleton.Array, c => c.f_ID == 2).f_UiTips;

        m_labelShijinTip.text = shuijingTip;
        m_labelGemTip.text = zhizunTip;

        // Fills the Double reward grid using the isBoy value set at the top of this method.
        ShowDoubleRewards();
    }

    /// <summary>
    /// 获取要显示的水晶月卡价格
    /// </summary>
    /// <returns></returns>
    uint GetShuijinRechargeID()
    {
        // Expects at least two card rows with card ID 1, in table order. The first is charged when
        // no card is held, and the second is charged as a renewal once one is.
        float leftDays;
        bool hasCard = ClientVIP.Singleton.GetMonthCardInfo(1, out leftDays);
        var configs = Array.FindAll(Config_t_activity_card.Singleton.Array, i => i.f_CardID == 1);
        if (!hasCard)
            return configs[0].f_RechargeID;
        return configs[1].f_RechargeID;
    }

    void ShowDoubleRewards()
    {
        // Any existing child means an earlier call already filled the grid, so later calls leave
        // it unchanged.
        if (m_CellGrid.GetChildList().Count > 0)
        {
            return;
        }
        var cardReward = Config_t_activity_card_reward.Singleton.Array.FirstOrDefault(c => c.f_ID == 3);
        var rewards = GameHelper.ParseRewards(isBoy ? cardReward.f_DailyRewardM : cardReward.f_DailyRewardF);
        for (int i = 0; i < rewards.Count; i++)
        {
            // Each reward gets a new cell cloned from the m_CellRewards template under the grid.
            var node = m_CellRewards.Instantiate(m_CellGrid.transform);
            node.InitInfo(rewards[i]);
            node.Show = true;
        }
    }


    /// <summary>
    /// 月卡状态
    /// </summary>
    private enum CardState
    {
        Unactived = 0,  //没有激活
        NotReceived = 1,    //没有领取奖励
        Received = 2        //已经领取过奖励
    }
}
