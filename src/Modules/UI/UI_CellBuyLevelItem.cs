/*
 * One row of the starlight level purchase list: it shows an icon, a price, a currency and the
 * level reward, and handles the buy click. Show stores the config row and the purchase cap,
 * computes isCanBuy, then draws the buy state, icon and currency. RefreshUI re-reads
 * ClientActivity to recompute both flags and redraws only the buy state. ClickBuy checks the flags
 * and the currency, works out how many levels the purchase will really add, and asks for
 * confirmation before sending the request. Show must run before RefreshUI or ClickBuy, because
 * both read m_config and m_MaxBuyLevel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using Common;
using GM.Data;
using ClientData;
using UnityGMClient.Network;
using Modules.UI;

namespace Modules.UI
{
    /// <summary>
    /// 购买星光等级视图
    /// </summary>
	class UI_CellBuyLevelItem : MonoBehaviour
	{
		#region Data
        [SerializeField]
        private UISprite m_SpriteIcon;
        [SerializeField]
        private UISprite m_SpriteCurrencyType;
        [SerializeField]
        private UILabel m_LabelPrice;
        [SerializeField]
        private UILabel m_LabelBuy;
        [SerializeField]
        private UISprite m_BtnBuy;
        [SerializeField]
        private UILabel m_LabelBuyReward;

        /// <summary>
        /// True while the purchase cap passed to Show is above ClientActivity.CurrBuyLevel; Show
        /// and RefreshUI recompute it.
        /// </summary>
        private bool isCanBuy = true;
        /// <summary>
        /// True when the current starlight level equals the number of rows in the level config, so
        /// the table length serves as the top level.
        /// </summary>
        private bool isMaxLevel = true;
        private Item_t_activity_starlight_buylevel m_config;
        /// <summary>
        /// Set only by SetCurrencyType; a type outside 1 to 3 leaves the earlier value in place.
        /// </summary>
        private MallCurrencyType m_CurrencyType;
        private uint m_MaxBuyLevel;
        /// <summary>
        /// Number of levels the current purchase is expected to add; ClickBuy computes it and
        /// copies it to ClientActivity.CurrLevelUpCount.
        /// </summary>
        private uint m_LevelUp;

		#endregion

		#region Private Function
		public void Awake()
		{
            UIEventListener.Get(m_BtnBuy.cachedGameObject).onClick = ClickBuy;
            isMaxLevel = ClientActivity.Singleton.Level == Config_t_activity_starlight_level.Singleton.Array.Count();
		}

        public void Show(Item_t_activity_starlight_buylevel config,uint maxBuyLevel)
        {
            m_config = config;
            m_MaxBuyLevel = maxBuyLevel;
            isCanBuy = maxBuyLevel > ClientActivity.Singleton.CurrBuyLevel ? true : false;
            SetBuyState(config);
            SetIcon(config.f_Index);
            SetCurrencyType(config.f_CurrencyType);
        }

        /// <summary>
        /// An index outside 1 to 3 leaves whatever sprite was already set.
        /// </summary>
        public void SetIcon(uint index)
        {
            if (index == 1)
            {
                m_SpriteIcon.spriteName = "buylevel1";
            }
            else if (index == 2)
            {
                m_SpriteIcon.spriteName = "buylevel2";
            }
            else if (index == 3)
            {
                m_SpriteIcon.spriteName = "buylevel3";
            }
        }

        public void SetCurrencyType(uint type)
        {
            if (type == 1)
            {
                m_CurrencyType = ClientData.MallCurrencyType.MallCurrencyType_Gem;
                m_SpriteCurrencyType.spriteName = "new/gem";
            }
            else if (type == 2)
            {
                m_CurrencyType = ClientData.MallCurrencyType.MallCurrencyType_Pt;
                m_SpriteCurrencyType.spriteName = "new/pt";
            }
            else if (type == 3)
            {
                m_CurrencyType = ClientData.MallCurrencyType.MallCurrencyType_Gold;
                m_SpriteCurrencyType.spriteName = "new/gold";
            }
        }

        public void SetBuyState(Item_t_activity_starlight_buylevel config)
        {
            // The button looks active only when both flags allow a purchase. The price and reward
            // labels are filled in either way.
            m_BtnBuy.spriteName = isCanBuy && !isMaxLevel ? "activation_button" : "gray_button";
            m_LabelPrice.text = config.f_CurrencyValue.ToString();
            m_LabelBuyReward.text = string.Format(Localization.Get("星光等级+{0}"),config.f_LevelUp);
        }

        /// <summary>
        /// Changes only the button sprite and labels; the icon and currency from Show are left as
        /// they are.
        /// </summary>
        public void RefreshUI()
        {
            isCanBuy = m_MaxBuyLevel > ClientActivity.Singleton.CurrBuyLevel ? true : false;
            isMaxLevel = ClientActivity.Singleton.Level == Config_t_activity_starlight_level.Singleton.Array.Count();
            SetBuyState(m_config);
        }

        public void ClickBuy(GameObject go)
        {
            // The purchase cap is checked before the level cap, so when both are reached the
            // purchase-cap tip is shown.
            if (!isCanBuy)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的星光等级购买已达上限！"));
                return;
            }
            if (isMaxLevel)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的星光等级已达上限！"));
                return;
            }
            // If the currency check fails, no confirmation dialog opens; what the player sees in
            // that case is decided inside ClientPlayer.
            if (!ClientPlayer.Singleton.CheckCurrencyEnoughAndTurnBuy(m_CurrencyType, m_config.f_CurrencyValue))
            {
                return;
            }
            //星光等级+当前购买的等级
            uint maxLevelUp = ClientActivity.Singleton.Level + m_config.f_LevelUp;
            //最大星光等级
            int maxLevel = Config_t_activity_starlight_level.Singleton.Array.Count();
            // The level-cap case takes priority, so the purchase cap is not applied here. Example:
            // Level 48, f_LevelUp 5 and 50 config rows give 53 > 50, so m_LevelUp = 2.
            if (maxLevelUp > maxLevel)
            {
                m_LevelUp = (uint)(maxLevel - ClientActivity.Singleton.Level);
                UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("购买后，星光等级最多只能增加{0}级，是否继续?"), m_LevelUp), () =>
                {
                    // Only the row index is sent, cast to byte; the level count shown in the
                    // dialog is not part of the request.
                    ClientActivity.Singleton.SendMsg_ActivityStarAvenueBuyLevel((byte)(m_config.f_Index));
                });
            }
            else
            {
                //星光通行证等级  + 当前购买的等级
                uint realBuyLevel = m_config.f_LevelUp + ClientActivity.Singleton.CurrBuyLevel;
                //最大购买等级
                if (m_MaxBuyLevel < realBuyLevel)
                {
                    // Example: cap 10, CurrBuyLevel 8, f_LevelUp 5 give realBuyLevel 13 > 10, so
                    // m_LevelUp = 10 - 8 = 2.
                    m_LevelUp = m_MaxBuyLevel - ClientActivity.Singleton.CurrBuyLevel;
                    UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("购买后，星光等级最多只能增加{0}级，是否继续?"), m_LevelUp), () =>
                    {
                        ClientActivity.Singleton.SendMsg_ActivityStarAvenueBuyLevel((byte)m_config.f_Index);
                    });
                }
                else
                {
                    m_LevelUp = m_config.f_LevelUp;
                    UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("购买后，星光等级增加{0}级，是否继续?"), m_LevelUp), () =>
                    {
                        ClientActivity.Singleton.SendMsg_ActivityStarAvenueBuyLevel((byte)m_config.f_Index);
                    });
                }
            }
            // Runs as soon as the dialog opens, before the player confirms or cancels.
            ClientActivity.Singleton.CurrLevelUpCount = m_LevelUp;
        }
		#endregion
	}
}
