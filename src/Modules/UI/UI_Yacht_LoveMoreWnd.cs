/*
 * Lets the player set the gem and gold amounts put up when starting a party game, with limits and
 * defaults read from the first Config_t_partyroom row. SetGemCount and SetGoldCount clamp every
 * change, whether it comes from the +10 buttons, typed input or show-time setup. Each change also
 * hides the second confirm button and clears isClickOK. OnStartGameClick checks the game count,
 * the ticked boxes, the player's currency and the room's player count. The first passing click
 * reveals the confirm button, and only a further passing click, with no amount change in between,
 * sends the start request and closes the window.
 */
using ClientData;
using GM.LogicEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Yacht_LoveMoreWnd : UIWndBase
    {
        #region 序列化
        [SerializeField] private GameObject m_StartBtn;//开始游戏
        [SerializeField] private GameObject m_CloseBtn;//关闭
        [SerializeField] private GameObject m_SecondaryOKBtn;


        [SerializeField] UICheckBox m_CheckBoxAddGem;
        [SerializeField] UICheckBox m_CheckBoxAddGold;
        [SerializeField] UIInput m_Add_GemInput;
        [SerializeField] UIInput m_Add_GoldInput;
        [SerializeField] GameObject m_Add_AddGemBtn;
        [SerializeField] GameObject m_Add_AddGoldBtn;

        [SerializeField] private UILabel m_LeftTimesTips;
        #endregion


        //变量
        uint setGemCount = 0;
        /// <summary>
        /// The chosen gold amount, alongside setGemCount above; written only by the reset in
        /// OnShowWnd and by SetGoldCount, which clamps it.
        /// </summary>
        uint setGoldCount = 0;

        /// <summary>
        /// Minimum amounts from f_GameRewards; a value above 0 also locks the matching check box
        /// on. They keep their value between shows until the config is parsed again.
        /// </summary>
        uint defaultGemCount = 0;
        uint defaultGoldCount = 0;

        bool isClickOK = false;

        /// <summary>
        /// Upper limits from f_GameRewardsLimit and f_GameTimes; a currency missing from that list
        /// keeps its earlier value, which is 0 on the first show.
        /// </summary>
        uint maxGameTimes = 0;
        uint maxGemCount = 0;
        uint maxGoldCount = 0;
        #region 生命周期

        /// <summary>
        /// 设置窗口标识
        /// 继承UIWndBase必须重写此方法
        /// 调用时机:Awake()方法里被自动调用
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_party_lovemore;
        }

        /// <summary>
        /// 初始化类, 初始化方法, 仅进行一次初始化
        /// Awake方法会在Init方法调用之前被调用
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;
            UIEventListener.Get(m_StartBtn).onClick = OnStartGameClick;

            UIEventListener.Get(m_Add_AddGemBtn).onClick = OnClickAddOneGem;
            UIEventListener.Get(m_Add_AddGoldBtn).onClick = OnClickAddOneGold;

            EventDelegate.Add(m_Add_GemInput.onSubmit, OnAddGemSubmit);
            EventDelegate.Add(m_Add_GoldInput.onSubmit, OnAddGoldSubmit);

            m_SecondaryOKBtn.SetActive(false);
        }

        /// <summary>
        /// 此方法会在Awake方法之前, Init方法会在awake方法之后调用
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            setGemCount = 0;
            setGoldCount = 0;
            isClickOK = false;
            // Only the first row of the config table is read.
            List<CurrencyItem> items = GameHelper.ParseCurrencyItem(Config_t_partyroom.Singleton.Array[0].f_GameRewardsLimit);
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].currencyType == MallCurrencyType.MallCurrencyType_Gem)
                {
                    maxGemCount = items[i].count;
                }
                else if (items[i].currencyType == MallCurrencyType.MallCurrencyType_Gold)
                {
                    maxGoldCount = items[i].count;
                }
            }

            // These calls run before the defaults are parsed, so they use whatever defaults were
            // left from the previous show; the loop below then sets the amounts again.
            SetGemCount(setGemCount);
            SetGoldCount(setGoldCount);

            items = GameHelper.ParseCurrencyItem(Config_t_partyroom.Singleton.Array[0].f_GameRewards);
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].currencyType == MallCurrencyType.MallCurrencyType_Gem)
                {
                    defaultGemCount = items[i].count;
                    if (defaultGemCount > 0)
                    {
                        (m_CheckBoxAddGem.GetComponent<BoxCollider>()).enabled = false;
                        // With its collider disabled, the box no longer receives clicks, so a
                        // nonzero default gem amount cannot be unticked.
                        m_CheckBoxAddGem.value = true;

                        SetGemCount(defaultGemCount);
                    }
                }
                else if (items[i].currencyType == MallCurrencyType.MallCurrencyType_Gold)
                {
                    defaultGoldCount = items[i].count;
                    if (defaultGoldCount > 0)
                    {
                        (m_CheckBoxAddGold.GetComponent<BoxCollider>()).enabled = false;
                        m_CheckBoxAddGold.value = true;

                        SetGoldCount(defaultGoldCount);
                    }
                }
            }

            maxGameTimes = Config_t_partyroom.Singleton.Array[0].f_GameTimes;
            // The same GameTimes value is compared with maxGameTimes in OnStartGameClick to block
            // starts.
            this.m_LeftTimesTips.text = string.Format(Localization.Get("剩余游戏次数：{0}/{1}"), UnityGMClient.Network.Utility.CSingleton<ClientData.ClientParty>.Singleton.GameTimes.ToString(), maxGameTimes);
        }

        private void SetGemCount(uint count)
        {
            // The cap is applied first and the default floor second, so the default wins if it
            // exceeds the cap. With a cap of 100 and a default of 20, an input of 150 becomes 100
            // and an input of 5 becomes 20.
            if (count > maxGemCount)
            {
                count = maxGemCount;
            }

            setGemCount = count;

            if (setGemCount < defaultGemCount)
            {
                setGemCount = defaultGemCount;
            }

            m_Add_GemInput.value = setGemCount.ToString();

            // Any change to the amount hides the confirm button, so the player must confirm again.
            HideSeconderTips();
        }

        private void SetGoldCount(uint count)
        {
            if (count > maxGoldCount)
            {
                count = maxGoldCount;
            }

            setGoldCount = count;

            if (setGoldCount < defaultGoldCount)
            {
                setGoldCount = defaultGoldCount;
            }

            m_Add_GoldInput.value = setGoldCount.ToString();

            HideSeconderTips();
        }

        private void OnStartGameClick(GameObject go)
        {
            // When the games are used up, the window closes after the message.
            if(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientParty>.Singleton.GameTimes >= maxGameTimes)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您今日游戏次数已用完"));
                Close();
                return;
            }
            if ((m_CheckBoxAddGem.value && setGemCount < defaultGemCount) || (m_CheckBoxAddGold.value && setGoldCount < defaultGoldCount))
            {
                return;
            }

            // At least one currency must be ticked; otherwise the click does nothing.
            if (m_CheckBoxAddGem.value == false && m_CheckBoxAddGold.value == false)
            {
                return;
            }

            // A zero amount skips the currency check.
            if (m_CheckBoxAddGem.value && setGemCount != 0 && !UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_Gem, setGemCount))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"));
                return;
            }
            if (m_CheckBoxAddGold.value && setGoldCount != 0 && !UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_Gold, setGoldCount))
            {
                ///金币不足
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"));
                return;
            }

            if(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientRoom>.Singleton.CurrRoomInfo.AllPlayer.Count < ClientParty.BeginPartyPlayerCount)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("房间人数少于{0}人，不能开启游戏哟!"), ClientParty.BeginPartyPlayerCount));
                return;
            }

            // Every click that passes the checks shows the confirm button; the request is sent
            // only if an earlier passing click already set isClickOK.
            m_SecondaryOKBtn.SetActive(true);

            if (isClickOK)
            {
                // An unticked currency is sent as 0, whatever its amount.
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientParty>.Singleton.SendMsgPartyGameStart(m_CheckBoxAddGem.value == false ? 0 : setGemCount
                    , m_CheckBoxAddGold.value == false ? 0 : setGoldCount);
                Close();
            }

            isClickOK = true;

        }

        private void OnClickAddOneGem(GameObject go)
        {
            // Each click adds 10 before clamping, so with a cap of 100 a value of 95 goes to 100.
            SetGemCount(setGemCount + 10);
        }
        private void OnClickAddOneGold(GameObject go)
        {
            SetGoldCount(setGoldCount + 10);
        }
        private void HideSeconderTips()
        {
            if (m_SecondaryOKBtn.activeSelf)
            {
                m_SecondaryOKBtn.SetActive(false);
            }

            isClickOK = false;
        }

        private void OnAddGemSubmit()
        {
            if (string.IsNullOrEmpty(m_Add_GemInput.value))
            {
                SetGemCount(0);
                return;
            }
            uint count;
            // Empty, non-numeric, negative or too-large text fails to parse as uint and becomes 0,
            // which SetGemCount then raises to the default.
            if (!uint.TryParse(m_Add_GemInput.value, out count))
            {
                count = 0;
            }
            SetGemCount(count);
        }

        private void OnAddGoldSubmit()
        {
            if (string.IsNullOrEmpty(m_Add_GoldInput.value))
            {
                SetGoldCount(0);
                return;
            }
            uint count;
            if (!uint.TryParse(m_Add_GoldInput.value, out count))
            {
                count = 0;
            }
            SetGoldCount(count);
        }

        private void OnCloseClick(GameObject go)
        {
            Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        #endregion

        #region 成员方法
        #endregion
    }
}
