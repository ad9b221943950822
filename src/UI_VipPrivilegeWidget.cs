/*
 * Drives a VIP privilege panel that shows, for one selected VIP level at a time, a numbered
 * privilege text, level-up and daily reward items and a purchasable super gift, beside a level
 * comparison table built from config. The selected level is the shared state: the page buttons and
 * Reset(uint) change it, and the parameterless Reset rereads the vip, gift and recharge config for
 * it and redraws every section and button. Claim clicks send requests whose callbacks update local
 * VIP records, show a reward popup and call Reset again, while the buy click charges the recharge
 * ID stored by the last Reset. Table cells are built once; reward cells are pooled, reused by
 * index and hidden when surplus.
 */
using static Common.AppInterface;
using ClientData;
using GameData;
using Modules.UI;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;


public class UI_VipPrivilegeWidget : UI_BaseWidget
{
    [SerializeField]
    private GameObject obj_Power;
    //礼包购买按钮
    [SerializeField]
    GameObject m_Btn_GiftBuy;
    [SerializeField]
    UITextureEx m_topBg;


    [SerializeField]
    private UI_TagManager m_tagManager;
    [SerializeField]
    private UILabel m_superGiftTitle;
    [SerializeField]
    private UIGrid m_giftNormalRewardsParent;
    [SerializeField]
    private UIScrollView m_giftNormalScrollView;


    [SerializeField]
    private UILabel m_giftCurPrice;
    [SerializeField]
    private UILabel m_giftOriPrice;
    [SerializeField]
    private UILabel m_salePercent;
    [SerializeField]
    private GameObject m_SaleObj;

    [SerializeField]
    private UILabel m_privilegeDescription;
    [SerializeField]
    private UILabel m_upgradeRewardsTitle;
    [SerializeField]
    private UIGrid m_upgradeRewardsParent;
    [SerializeField]
    private UILabel m_dailyRewardsTitle;
    [SerializeField]
    private UILabel m_receiveLable;
    [SerializeField]
    private UIGrid m_dailyRewardsParent;

    [SerializeField]
    private UISprite m_btnLevelUpReward;
    
    [SerializeField]
    GameObject m_btnPageDown;
    [SerializeField]
    GameObject m_btnPageUp;

    [SerializeField]
    private UIScrollView m_levelupScrollView;
    [SerializeField]
    private UIScrollView m_dailyScrollView;


    /// <summary>
    /// One cell per config row for the left column, the top level strip and the center rows; each
    /// list is filled only while it is empty, so later Reset calls leave the table untouched.
    /// </summary>
    List<UI_Cell_VipContent> m_ArryLeftItem = new List<UI_Cell_VipContent>();
    List<UI_Cell_TopVipLevel> m_ArryTopItem = new List<UI_Cell_TopVipLevel>();
    List<UI_Cell_CenterRow> m_ArryCenterRowItem = new List<UI_Cell_CenterRow>();
    [SerializeField]
    UITextureEx m_bg;

    [SerializeField]
    UIGrid m_leftGrid;         //左Grid
    [SerializeField]
    GameObject m_leftCell;

    [SerializeField]
    UIGrid m_topGrid;         //顶部Grid
    [SerializeField]
    UIScrollView m_topScroll;   //顶部滑动
    [SerializeField]
    GameObject m_topCell;

    [SerializeField]
    UIScrollView m_centerScroll;
    [SerializeField]
    UIGrid m_centerRowGrid;         //Grid
    [SerializeField]
    GameObject m_centerRowCell;

    [SerializeField]
    UISlider m_Slider_X;        //滑动器

    /// <summary>
    /// Reusable reward cell pools indexed by position; cells beyond the current reward count are
    /// hidden rather than destroyed.
    /// </summary>
    List<GoodsItemCtrl> m_upgradeRewards = new List<GoodsItemCtrl>();
    List<GoodsItemCtrl> m_dailyRewards = new List<GoodsItemCtrl>();
    List<GoodsItemCtrl> m_giftNormalRewards = new List<GoodsItemCtrl>();

    [SerializeField]
    GameObject root_SuperReward;
    [SerializeField]
    GameObject btn_DailyReward_Receive;
    [SerializeField]
    GameObject root_Buy;
    [SerializeField]
    GameObject root_Receive;

    Vector2 initOffset = Vector2.zero;
    /// <summary>
    /// True until the first non-zero tab is chosen; SwitchTag clears it so the top strip is
    /// auto-scrolled only once.
    /// </summary>
    bool isInitOffset = true;

    private void Awake()
    {
        // Tab changes go to SwitchTag; button handlers are assigned with '=' so each replaces any
        // earlier onClick on those objects.
        m_tagManager.onChooseHandle += m_tagManager_onChooseHandle;

        UIEventListener.Get(m_btnLevelUpReward.gameObject).onClick = OnClickReceiveUpgradeRewards;
        UIEventListener.Get(m_btnPageDown).onClick = OnClickPageDown;
        UIEventListener.Get(m_btnPageUp).onClick = OnClickPageUp;
        UIEventListener.Get(m_Btn_GiftBuy).onClick = OnClickGiftBuy;
        UIEventListener.Get(btn_DailyReward_Receive).onClick = OnClickReceiveDailyVipReward;

    }

    /// <summary>
    /// Cell for the single super gift item, created lazily by UpdateSuperGiftRewards and reused
    /// afterwards.
    /// </summary>
    GoodsItemCtrl m_superReward;

    void Start()
    {
        // Background textures are loaded once when the widget starts.
        m_bg.SetMainTexture("UI_BG/", "bg_chargeGem", true, false, false);
        m_topBg.SetMainTexture("Activity/Bg/", "bg_vipTop", true, false, false);
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    /// <param name="go"></param>
    void OnClickGiftBuy(GameObject go)
    {
        // Uses the recharge ID stored by ResetGiftButtonInfo, so it charges for the gift of
        // whichever level the last Reset drew.
        CSingleton<ClientVIP>.Singleton.Charge(m_SelcetGiftChargeID);
    }
    private void OnClickReceiveUpgradeRewards(GameObject go)
    {
        ClientVIP.CanGetVIPLevelUpReward result;
        string errorMsg;
        // The local check runs first; only when it passes is a request sent, under a wait
        // indicator that OnLevelUpRewardReturn hides. Otherwise the reason text from ClientVIP is
        // shown and nothing is sent.
        if (CSingleton<ClientVIP>.Singleton.CanGetLevelUpReward((byte)SelectedLevel, out result, out errorMsg))
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsgGetVIPLevelUpReward((byte)SelectedLevel, this.OnLevelUpRewardReturn);
        }
        else
        {
            UIMessageMgr.ShowMessageTips(errorMsg);
        }
    }

    private void OnLevelUpRewardReturn(GameMsg_S2C_VIPLevelUpRewardResult r)
    {
        UIMessageMgr.ShowMsgWait(false, "");
        // A zero message code is treated as success.
        if (r.m_nMsgCode == 0)
        {
            byte selectedLevel = (byte)SelectedLevel;
            // The claimed level is added to the client's record list only once, so a repeated
            // success does not create a duplicate entry.
            if (!CSingleton<ClientVIP>.Singleton.VIPInfo.m_listRecord.Contains(selectedLevel))
            {
                CSingleton<ClientVIP>.Singleton.VIPInfo.m_listRecord.Add(selectedLevel);
            }

            var reward = this.SelectedLevelInfo;
            // The popup lists the selected level's level-up rewards, picking the male or female
            // column by the role's sex, the same choice Reset makes.
            var _rewardStr = GameHelper.ParseRewardItems(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? reward.f_VIPRewardM : reward.f_VIPRewardF);
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_vip, _rewardStr);
        }
        else
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("未知原因，领取失败。"));
        }
        // Runs on success and failure alike so the claim button and label are redrawn from current
        // state.
        Reset();
    }
    private void OnClickPageDown(GameObject go)
    {
        // SelectedLevel is at least 1 here, so the smallest argument is 0, which the setter wraps
        // to the maximum level; from the maximum, paging up passes max plus one, which wraps to 1.
        Reset(SelectedLevel - 1);
    }
    private void OnClickPageUp(GameObject go)
    {
        Reset(SelectedLevel + 1);
    }

    private void OnClickReceiveDailyVipReward(GameObject go)
    {
        // The wait indicator is hidden again in OnRewardReturn.
        UIMessageMgr.ShowMsgWait(true, "");
        ClientHandle.SendMsgGetVIPDailyReward(this.OnRewardReturn);
    }

    void m_tagManager_onChooseHandle(int index)
    {
        SwitchTag(index);
    }

    void SwitchTag(int index)
    {

        // Tab 0 does nothing; any other tab may scroll the top level strip, but only on its first
        // selection.
        switch (index)
        {
            case 0:
                break;
            default:

                uint cutIndex = 0;
                if (isInitOffset)
                {
                    isInitOffset = false;
                    // Num is the number of '|'-separated parts in the first content row's
                    // f_VIPSubstance string and bounds the scroll target near the end of the
                    // strip.
                    uint Num = (uint)Config_t_vipcontent.Singleton.Array[0].f_VIPSubstance.Split('|').Length;
                    float posX;
                    // Levels 1 and 2 use a fixed offset; higher levels scroll so the target cell
                    // sits two cells from the left edge, with the target limited to Num - 2. For
                    // example, with a cell width of 100, level 6 and Num 12, cutIndex is 6 and
                    // posX is 400.
                    if (SelectedLevel <= 2)
                    {
                        posX = 18.3f;
                    }
                    else
                    {
                        if (SelectedLevel > Num - 2)
                        {
                            cutIndex = Num - 2;
                        }
                        else {
                            cutIndex = SelectedLevel;
                        }
                        posX = m_topGrid.cellWidth * (cutIndex - 2);
                    }

                    // The panel moves left by posX while its clip offset moves right by the same
                    // amount, the usual NGUI way to scroll content while the visible window stays
                    // put.
                    m_topScroll.panel.transform.localPosition = new Vector3(-posX, m_topScroll.panel.transform.localPosition.y);
                    m_topScroll.panel.clipOffset = new Vector2(posX, m_topScroll.panel.clipOffset.y);
                }
                break;
        }
    }


    public void Reset(uint selectedLevel)
    {
        // Setting through the property wraps the level into range before anything is drawn.
        this.SelectedLevel = selectedLevel;
        Reset();

        // The three table builders do work only on their first call, while their cell lists are
        // still empty.
        InitVipContentLeftInfo();
        InitVipContentTopInfo();
        InitCenterRowCell();
    }

    void InitVipContentLeftInfo()
    {
        int ConfigCount = Config_t_vipcontent.Singleton.Array.Length;
        Item_t_vipcontent[] item = Config_t_vipcontent.Singleton.Array;

        // Cells are built once, one per content config row, each given its row index starting at
        // 0.
        if (m_ArryLeftItem.Count == 0)
        {
            for (uint i = 0; i < ConfigCount; i++)
            {
                UI_Cell_VipContent c = GameObject.Instantiate(m_leftCell.gameObject, m_leftGrid.transform).GetComponent<UI_Cell_VipContent>();
                c.gameObject.SetActive(true);
                m_ArryLeftItem.Add(c);
                c.Show(item[i], i);
            }
        }
    }

    void InitVipContentTopInfo()
    {
        // The first vip config row is dropped and the remaining rows are numbered from 1 when
        // shown, so cell i displays config row i + 1.
        List<Item_t_vip> topArry = Config_t_vip.Singleton.Array.ToList();
        topArry.RemoveAt(0);
        if (m_ArryTopItem.Count == 0)
        {
            for (int i = 0; i < topArry.Count; i++)
            {
                UI_Cell_TopVipLevel c = GameObject.Instantiate(m_topCell.gameObject, m_topGrid.transform).GetComponent<UI_Cell_TopVipLevel>();
                c.gameObject.SetActive(true);
                m_ArryTopItem.Add(c);
                c.Show(topArry[i], (ushort)(i + 1));
            }
            // Reposition lays out the newly instantiated cells in the grid.
            m_topGrid.Reposition();
        }
    }
    void InitCenterRowCell()
    {
        List<Item_t_vipcontent> topArry = Config_t_vipcontent.Singleton.Array.ToList();
        if (m_ArryCenterRowItem.Count == 0)
        {
            for (int i = 0; i < topArry.Count; i++)
            {
                UI_Cell_CenterRow c = GameObject.Instantiate(m_centerRowCell.gameObject, m_centerRowGrid.transform).GetComponent<UI_Cell_CenterRow>();
                m_ArryCenterRowItem.Add(c);
                c.Show(topArry[i], (uint)i);
                c.gameObject.SetActive(true);
            }
            m_centerRowGrid.Reposition();
        }
    }

    public void Reset()
    {
        // Rebuilds every section for SelectedLevel under a wait indicator that is cleared at the
        // end.
        UIMessageMgr.ShowMsgWait(true, "");
        // The daily claim button is shown only when the selected level equals the player's own VIP
        // level.
        btn_DailyReward_Receive.SetActive(SelectedLevel == CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);

        m_privilegeDescription.text = VipPrivilegeDescription;
        m_upgradeRewardsTitle.text = string.Format(Localization.Get("VIP{0} 升级奖励物品"), SelectedLevel);
        m_dailyRewardsTitle.text = string.Format(Localization.Get("VIP{0} 每日奖励"), SelectedLevel);
        m_superGiftTitle.text = string.Format(Localization.Get("VIP{0} 超级礼包"), SelectedLevel);

        var vipInfo = SelectedLevelInfo;
        // True selects the male reward columns; every other sex value selects the female ones.
        var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
        var _upgradeRewardsStr = GameHelper.ParseRewardItems(sex ? vipInfo.f_VIPRewardM : vipInfo.f_VIPRewardF);
        var _dailyRewardsStr = GameHelper.ParseRewardItems(sex ? vipInfo.f_DailyRewardM : vipInfo.f_DailyRewardF);


        // Parsed reward entries become item data arrays of the same length, index for index.
        ClientItemData[] upgradeRewards = new ClientItemData[_upgradeRewardsStr.Count];
        ClientItemData[] dailyRewards = new ClientItemData[_dailyRewardsStr.Count];

        for (int i = 0; i < _upgradeRewardsStr.Count; i++)
        {
            upgradeRewards[i] = ClientItemData.CreateItem(_upgradeRewardsStr[i].m_nItemID, _upgradeRewardsStr[i].m_nCount);
        }

        for (int i = 0; i < _dailyRewardsStr.Count; i++)
        {
            dailyRewards[i] = ClientItemData.CreateItem(_dailyRewardsStr[i].m_nItemID, _dailyRewardsStr[i].m_nCount);
        }
        var giftInfo = SelectedGiftInfo;

        // The super gift is a single item parsed from the stress column, while the basic column
        // may hold several items.
        var superGift = sex ? giftInfo.f_GiftStressMan : giftInfo.f_GiftStressWoman;

        var _normalGiftStr = GameHelper.ParseRewardItems(sex ? giftInfo.f_GiftBasicMan : giftInfo.f_GiftBasicWoman);
        var _superGiftStr = GameHelper.ParseRewardItem(superGift);


        ClientItemData[] normalGiftRewards = new ClientItemData[_normalGiftStr.Count];
        ClientItemData intogift = new ClientItemData();
        intogift = ClientItemData.CreateItem(_superGiftStr.m_nItemID, _superGiftStr.m_nCount);

        for (int i = 0; i < _normalGiftStr.Count; i++)
        {
            normalGiftRewards[i] = ClientItemData.CreateItem(_normalGiftStr[i].m_nItemID, _normalGiftStr[i].m_nCount);
        }
        // Upgrade rewards are drawn before daily ones; each call also sets its own claim button,
        // and either call returns early on an empty list, leaving that section as it was.
        UpdateRewards(upgradeRewards, false);
        UpdateRewards(dailyRewards, true);

        // The gift section then sets the buy or receive roots, and ResetGiftButtonInfo stores the
        // recharge ID used by the buy button.
        UpdateSuperGiftRewards(normalGiftRewards, intogift);
        ResetGiftButtonInfo();
        UIMessageMgr.ShowMsgWait(false, "");
    }

    /// <summary>
    /// 重置购买礼包按钮状态
    /// </summary>
    private void ResetGiftButtonInfo()
    {
        // The sale badge is shown only when f_GiftOpen is nonzero.
        if (SelectedGiftInfo.f_GiftOpen == 0)
        {
            m_SaleObj.SetActive(false);
        }
        else
        {
            m_SaleObj.SetActive(true);
        }
        // The recharge row is found by matching its f_ID to the gift's f_GiftRechage, so the
        // stored ID equals that value whenever a row matches.
        var _config = Config_t_Recharge.Singleton.Array.FirstOrDefault(c => c.f_ID == SelectedGiftInfo.f_GiftRechage);
        m_SelcetGiftChargeID = _config.f_ID;
        m_giftCurPrice.text = _config.f_ShowPrice;
        // The original price is the gift config text, while the current price is the recharge
        // row's display price.
        m_giftOriPrice.text = SelectedGiftInfo.f_GiftPrice;
        // For example, a discount value of 30 shows as 30%.
        m_salePercent.text = String.Format("{0}%", SelectedGiftInfo.f_GiftDiscount);
    }

    void UpdateSuperGiftRewards(ClientItemData[] normalRewards, ClientItemData superReward)
    {
        // Nothing is redrawn when the super item is null or the basic list is empty, including the
        // buy and receive roots.
        if (superReward == null || normalRewards.Length < 1)
        {
            return;
        }
        var go = m_giftNormalRewards;
        if (m_superReward == null)
        {
            // Created on first use under root_SuperReward with a fixed local position and a 0.76
            // scale, then reused on later calls.
            m_superReward = GoodsItemCtrl.Create(root_SuperReward.gameObject);
            m_superReward.gameObject.transform.localPosition = new Vector3(-123, 108, 0);
            m_superReward.SetScale(0.76f);
        }
        m_superReward.Show(superReward, false, false, true, false, 0, false, false, GoodsItemCtrl.goodItemStyle.VIP_Privilege);

        for (int i = 0; i < normalRewards.Length; i++)
        {
            var reward = normalRewards[i];
            // Cells are reused by index; a missing one is created, tied to the gift scroll view so
            // it drags with it, and appended to the pool.
            var item = i < go.Count ? go[i] : null;
            if (item == null)
            {
                item = GoodsItemCtrl.Create(m_giftNormalRewardsParent.gameObject);
                item.AddScrollView(m_giftNormalScrollView);
                go.Add(item);
            }
            item.Show(reward, false, false, true, false, 0, false, false, GoodsItemCtrl.goodItemStyle.VIP_Privilege);
            item.SetScale(0.65f);
        }
        // Leftover cells from a level with more items are hidden, e.g. moving from 5 items to 3
        // hides cells 3 and 4.
        for (int i = normalRewards.Length; i < go.Count; i++)
        {
            go[i].Hide();
        }
        // All reward scroll views snap back to their start so a newly drawn level does not open
        // mid-scroll.
        m_dailyScrollView.ResetPosition();
        m_levelupScrollView.ResetPosition();
        m_giftNormalRewardsParent.Reposition();
        SetSuperGiftBuyBtnState();
    }
    void UpdateRewards(ClientItemData[] rewards, bool isDaily)
    {
        if (rewards == null || rewards.Length < 1)
        {
            return;
        }

        // The flag picks both the grid and the pool, so daily and upgrade cells never mix.
        var container = isDaily ? m_dailyRewardsParent : m_upgradeRewardsParent;
        var containerList = isDaily ? m_dailyRewards : m_upgradeRewards;

        bool received;
        // Claim state is read once before the loop and used only for the upgrade button below.
        bool canReceive = CanReceive(isDaily, out received);

        for (int i = 0; i < rewards.Length; i++)
        {
            var reward = rewards[i];
            var item = i < containerList.Count ? containerList[i] : null;
            if (item == null)
            {
                item = GoodsItemCtrl.Create(container.gameObject);
                item.AddScrollView(isDaily ? m_dailyScrollView : m_levelupScrollView);
                containerList.Add(item);
            }
            item.Show(reward, false, false, true, false, 0, false, false, GoodsItemCtrl.goodItemStyle.VIP_Privilege);
            item.SetScale(0.65f);
        }

        if (!isDaily)
        {
            // A non-claimable button loses its collider, so it ignores clicks, and is tinted
            // black.
            m_btnLevelUpReward.GetComponent<BoxCollider>().enabled = canReceive;
            m_btnLevelUpReward.color = canReceive ? Color.white : new Color(0, 0, 0, 1);

            // The label shows the claimed or the claim text; when the player's VIP level is below
            // the selected level this is overwritten with the not-reached text and a grey outline.
            m_receiveLable.text = received ? Localization.Get("已领取") : Localization.Get("领 取");
            m_receiveLable.color = (received ? new Color32(255, 255, 255, 255) : new Color32(255, 255, 255, 255));
            m_receiveLable.effectColor = (received ? new Color32(93, 93, 93, 255) : new Color32(69, 180, 233, 255));
            //还没达成满足领取条件
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel < SelectedLevel)
            {
                m_receiveLable.text = Localization.Get("未达成");
                m_receiveLable.color = new Color32(255, 255, 255, 255);
                m_receiveLable.effectColor = new Color32(93, 93, 93, 255);
            }
        }
        else
        {
            //领取按钮状态
            SetDailyRewardBtnState();
        }

        // Cells beyond this level's reward count are hidden, as in the gift section.
        for (int i = rewards.Length; i < containerList.Count; i++)
        {
            containerList[i].Hide();
        }
        m_dailyScrollView.ResetPosition();
        m_levelupScrollView.ResetPosition();

        container.Reposition();
    }

    /// <summary>
    /// Wraps the two ClientVIP checks for the selected level; received is true only when the result
    /// is HaveReceived, so a level blocked for another reason yields false for both.
    /// </summary>
    bool CanReceive(bool isDaily, out bool received)
    {
        bool canReceive;
        if (isDaily)
        {
            ClientVIP.CanGetVipDailyReward result;
            string errorMsg;
            int totalGet;
            canReceive = CSingleton<ClientVIP>.Singleton.CanGetDailyReward((ushort)SelectedLevel, out totalGet, out result, out errorMsg);
            received = result == ClientVIP.CanGetVipDailyReward.HaveReceived;
        }
        else
        {
            ClientVIP.CanGetVIPLevelUpReward result;
            string errorMsg;
            canReceive = CSingleton<ClientVIP>.Singleton.CanGetLevelUpReward((ushort)SelectedLevel, out result, out errorMsg);
            received = result == ClientVIP.CanGetVIPLevelUpReward.HaveReceived;
        }
        return canReceive;
    }

    /// <summary>
    /// Builds the privilege text for the selected level, one line per privilege that applies.
    /// </summary>
    string VipPrivilegeDescription
    {
        get
        {
            // num numbers the lines in the order they are added, so skipped privileges leave no
            // gaps: if f_PhotoNum is 0 and f_EnergyBuyNum is 3, the energy line is numbered 1.
            int num = 1;
            Item_t_vip item_t_vip = this.SelectedLevelInfo;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (item_t_vip.f_PhotoNum > 0u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：可使用的相册格子数：[42FC64]{1}[-]"), num++, item_t_vip.f_PhotoNum));
            }
            if (item_t_vip.f_EnergyBuyNum > 0u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：体力的每日购买次数：[42FC64]{1}[-]"), num++, item_t_vip.f_EnergyBuyNum));
            }
            if (item_t_vip.f_RandomTaskNum > 0u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：随机任务的每日重置次数：[42FC64]{1}[-]"), num++, item_t_vip.f_RandomTaskNum));
            }
            // This line appears only when both the gold and experience bonuses are positive.
            if (item_t_vip.f_GoldGain > 0u && item_t_vip.f_EXPGain > 0u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}: 舞蹈大厅，与您共舞的所有人，经验奖励+{1}%、金币奖励+{2}%"), num++, item_t_vip.f_EXPGain.ToString(), item_t_vip.f_GoldGain.ToString()));
            }
            if (item_t_vip.f_FashionCollocationNum > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：可使用的时装搭配位：[42FC64]{1}[-]"), num++, item_t_vip.f_FashionCollocationNum));
            }
            if (item_t_vip.f_BuildingNumOfDance > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：舞团基地的建设次数：[42FC64]{1}[-]"), num++, item_t_vip.f_BuildingNumOfDance));
            }
            if (item_t_vip.f_CultureNumOfDanceTree > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：舞团神树的培育次数：[42FC64]{1}[-]"), num++, item_t_vip.f_CultureNumOfDanceTree));
            }
            if (item_t_vip.f_CleanNumOfDanceHotSpring > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：舞团温泉的清洁次数：[42FC64]{1}[-]"), num++, item_t_vip.f_CleanNumOfDanceHotSpring));
            }
            if (item_t_vip.f_RefreshNumOfWishPoolExchange > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：许愿池商店的刷新次数：[42FC64]{1}[-]"), num++, item_t_vip.f_RefreshNumOfWishPoolExchange));
            }
            if (item_t_vip.f_RefreshNumOfSpiritExchange > 0)
            {
                // The shown count adds the free refresh count to the regular one, e.g. 2 plus 1
                // shows 3.
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：精灵孵化商店的刷新次数：[42FC64]{1}[-]"), num++, item_t_vip.f_RefreshNumOfSpiritExchange + item_t_vip.f_RefreshNumOfSpiritExchange_Free));
            }
            // Every level above 1 gets a line saying it includes the previous level; at level 1
            // previousLevel is 0 and the line is skipped.
            int previousLevel = (int)(this.SelectedLevel - 1u);
            if (previousLevel > 0)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：含有VIP{1}的全部内容"), num++, previousLevel));
            }
            // These extra lines depend on fixed level numbers rather than config fields.
            if (this.SelectedLevel == 5u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：解锁新的大喇叭效果"), num++));
            }
            if (this.SelectedLevel == 1u || this.SelectedLevel == 4u || this.SelectedLevel == 7u || this.SelectedLevel == 10u || this.SelectedLevel == 11u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：解锁新的进房动作（详见个人信息界面的“美化”功能）"), num++));
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：解锁新的选美特效（详见个人信息界面的“美化”功能）"), num++));
            }
            // The anti-kick line needs the level's f_VIP to be strictly greater than the system
            // config threshold.
            if (item_t_vip.f_VIP > Config_t_system_config.Singleton.VipLevelAntiKick)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：舞蹈大厅，不会被低于您VIP等级的玩家踢出房间"), num++));
            }
            if (item_t_vip.f_InvitationTickets > 0u)
            {
                stringBuilder.AppendLine(string.Format(Localization.Get("特权{0}：环球之旅，购买入场券后，在入场券的有效期内，每天可获得的邀请券数量：[42FC64]{1}[-]"), num++, item_t_vip.f_InvitationTickets));
            }
            return stringBuilder.ToString();
        }
    }
    //VIP等级不会是0，只会最低是VIP1
    uint m_selectedLevel;

    /// <summary>
    /// 当前表中选中的VIP等级[1,MaxVipLevel]，未选中时默认玩家等级，若玩家等级为0则为1。
    /// </summary>
    uint SelectedLevel
    {
        get
        {
            // An out-of-range stored level, such as the initial 0, is replaced by the player's VIP
            // level, or 1 when that is 0; the assignment goes through the setter, so a player
            // level above the maximum becomes 1.
            if (m_selectedLevel < 1 || m_selectedLevel > ClientVIP.MaxVIPLevel)
            {
                var vipLevel = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
                SelectedLevel = (uint)(vipLevel >= 1 ? vipLevel : 1);
            }
            return m_selectedLevel;
        }
        set
        {
            // Values wrap rather than clamp: above the maximum becomes 1 and below 1 becomes the
            // maximum, which lets the page buttons cycle.
            var Num = ClientVIP.MaxVIPLevel;
            if (value > Num)
            {
                m_selectedLevel = 1;
            }
            else if (value < 1)
            {
                m_selectedLevel = Num;
            }
            else
            {
                m_selectedLevel = value;
            }
        }
    }

    /// <summary>
    /// 当前选中的VIPLevel
    /// </summary>
    Item_t_vip SelectedLevelInfo
    {
        get
        {
            // Looked up on every access, so it always follows the current SelectedLevel.
            return Config_t_vip.Singleton.GetConfig(SelectedLevel);
        }
    }

    /// <summary>
    /// 当前选中等级超级礼包基本情况
    /// </summary>
    Item_t_VIPgift SelectedGiftInfo
    {
        get
        {
            // The gift config is looked up by the same level number as the vip config.
            return Config_t_VIPgift.Singleton.GetConfig(SelectedLevel);
        }
    }

    /// <summary>
    /// Written by ResetGiftButtonInfo and read by OnClickGiftBuy.
    /// </summary>
    uint m_SelcetGiftChargeID;//当前要支付的充值ID

    /// <summary>
    /// 设置VIP每天领取奖励按钮的状态
    /// </summary>
    private void SetDailyRewardBtnState()
    {
        int Received;
        ClientVIP.CanGetVipDailyReward r1;
        string s1;
        // Unlike CanReceive, this asks about the level in VIPInfo.m_nLevel rather than the
        // selected level, and the label shows the claimed text whenever claiming is not allowed.
        bool dailyReward = CSingleton<ClientVIP>.Singleton.CanGetDailyReward(CSingleton<ClientVIP>.Singleton.VIPInfo.m_nLevel, out Received, out r1, out s1);
        btn_DailyReward_Receive.GetComponent<BoxCollider>().enabled = dailyReward;
        btn_DailyReward_Receive.GetComponent<UISprite>().color = dailyReward ? Color.white : new Color(0, 0, 0, 1);

        // The label is taken from the button's first child.
        UILabel btndaily = btn_DailyReward_Receive.transform.GetChild(0).GetComponent<UILabel>();
        btndaily.text = dailyReward ? Localization.Get("领 取") : Localization.Get("已领取");
        btndaily.color = (dailyReward ? new Color32(255, 255, 255, 255) : new Color32(255, 255, 255, 255));
        btndaily.effectColor = (dailyReward ? new Color32(69, 180, 233, 255) : new Color32(93, 93, 93, 255));
    }

    void OnRewardReturn(GameMsg_S2C_GetVIPDailyRewardResult r)
    {
        UIMessageMgr.ShowMsgWait(false, "");
        if (r.m_nMsgCode == 0)
        {
            // The server's last reward time is stored locally before Reset redraws the daily
            // button.
            CSingleton<ClientVIP>.Singleton.VIPInfo.m_nRewardTime = r.m_nLastRewardTime;

            // The popup uses the player's current VIP level, the only level at which the daily
            // button is visible.
            var reward = Config_t_vip.Singleton.GetConfig(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
            var _rewardStr = GameHelper.ParseRewardItems(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? reward.f_DailyRewardM : reward.f_DailyRewardF);
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_vip, _rewardStr);
        }
        else
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("未知原因，领取失败。"));
        }
        // Redraws on both outcomes.
        Reset();
    }

    public void SetSuperGiftBuyBtnState()
    {
        var curVipLevel = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;

        // Gifts are offered only up to the player's own level; a level found in m_listCharge shows
        // the receive root instead of the buy root, and higher levels hide both.
        if (SelectedLevel <= curVipLevel)
        {
            var Received = CSingleton<ClientVIP>.Singleton.VIPInfo.m_listCharge.Exists(x => x == (byte)SelectedLevel);
            root_Buy.SetActive(!Received);
            root_Receive.SetActive(Received);
        }
        else
        {
            root_Buy.SetActive(false);
            root_Receive.SetActive(false);
        }
    }


}
