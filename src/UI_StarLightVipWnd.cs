/*
 * Shows the star light VIP window, which presents three tiers from the starlight recharge config
 * (rows with f_ID 1, 2 and 3) and lets the player buy tier 2 or tier 3. Both OnShowWnd and each
 * Activity_GetStarAvenueInfo message call OnShowWndAsync. That method loads the background once
 * and refills the time, text and price labels. ClientActivity's Light holds the recharge id
 * already bought, and 0 means none. Light decides which price shows as activated and when both
 * bottom sprites turn gray, and the click handlers use it to block a second purchase. OnHideWnd
 * frees the background, so the next show loads it again.
 */
using UnityEngine;
using Common;
using Common.Messenger;
using Config;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Modules.UI;
using System;
using System.Collections.Generic;
using IEnumerator = System.Collections.IEnumerator;

public class UI_StarLightVipWnd : UIWndBase
{
    [SerializeField]
    private UITexture m_TxBG;
    [SerializeField]
    private GameObject m_BtnClose;

    [SerializeField]
    private UILabel m_LabelTime;

    [SerializeField]
    private UILabel m_LabelNoVipDec;
    [SerializeField]
    private UILabel m_LabelNoVipTitle;
    [SerializeField]
    private UILabel m_LabelNoVipPrice;

    [SerializeField]
    private GameObject m_BtnRechargeVIP;
    [SerializeField]
    private UILabel m_LabelVipDec;
    [SerializeField]
    private UILabel m_LabelVipTitle;
    [SerializeField]
    private UILabel m_LabelVipPrice;
    [SerializeField]
    private UISprite m_SpriteVipBottom;

    [SerializeField]
    private GameObject m_BtnRechargeSuperVIP;
    [SerializeField]
    private UILabel m_LabelSuperVipDec;
    [SerializeField]
    private UILabel m_LabelSuperVipTitle;
    [SerializeField]
    private UILabel m_LabelSuperVipPrice;
    [SerializeField]
    private UISprite m_SpriteSuperVipBottom;
    [SerializeField]
    private Transform m_transRoot;
    /// <summary>
    /// OnShowWnd calls Show on this after the labels are filled.
    /// </summary>
    [SerializeField] private BackAndForthWindow m_anim;
    /// <summary>
    /// Background loader. Null means not loaded: OnShowWndAsync checks for null, and OnHideWnd sets
    /// it back to null.
    /// </summary>
    private ImageAssetItem m_BGElem;

    /// <summary>
    /// Opens the window synchronously through UIManager, passing the ui_star_light and
    /// ui_star_light_vip flags.
    /// </summary>
    public static void Create()
    {
        UIManager.ShowUISync(UIFlag.ui_star_light, UIFlag.ui_star_light_vip);
    }

    protected override void SetWndFlag()
    {
        m_UIID = UIFlag.ui_star_light_vip;
    }
    public override void InitWndOnAwake()
    {
        base.InitWndOnAwake();
        UIEventListener.Get(m_BtnClose).onClick = ClickClose;

        UIEventListener.Get(m_BtnRechargeVIP).onClick = ClickRechargeVIP;

        UIEventListener.Get(m_BtnRechargeSuperVIP).onClick = ClickRechargeSuperVIP;
        m_transRoot.localPosition = new Vector3(0, 720);
        SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_24/Anchor_TL"), ESafeArea.Left);
        SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_24/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Destroys the loaded background and clears the texture reference, so the UITexture keeps
        // no released texture. Because m_BGElem returns to null, the next OnShowWndAsync loads the
        // background again.
        if (m_BGElem != null)
        {
            m_BGElem.Destroy();
            m_BGElem = null;
            m_TxBG.mainTexture = null;
        }
    }
    public override void RegisterMessage()
    {
        base.RegisterMessage();
        // Added here and removed in RemoveMessage with the same handler and key. RemoveListener
        // needs that matching pair to drop the listener.
        Messenger<ActivityStarAvenue>.AddListener(ClientActivity.Activity_GetStarAvenueInfo, Activity_GetStarAvenueInfoRes);
    }

    public override void RemoveMessage()
    {
        base.RemoveMessage();
        Messenger<ActivityStarAvenue>.RemoveListener(ClientActivity.Activity_GetStarAvenueInfo, Activity_GetStarAvenueInfoRes);
    }
    /// <summary>
    /// The payload is not used. The window rereads the config and ClientActivity instead.
    /// </summary>
    public void Activity_GetStarAvenueInfoRes(ActivityStarAvenue res)
    {
        OnShowWndAsync();
    }
    public override void OnShowWnd(UIWndData wndData)
    {
        base.OnShowWnd(wndData);
        // Labels are filled before the show animation starts.
        OnShowWndAsync();
        m_anim.Show();

    }
    private void OnShowWndAsync()
    {
        if (m_BGElem == null)
        {
            m_BGElem = new ImageAssetItem("UI_BG/", "BG_StarLightVIP", false);
            // The texture is assigned in the load callback, so it can appear after the labels are
            // already set.
            m_BGElem.Load(() =>
            {
                m_TxBG.mainTexture = m_BGElem.TexObject;
            });
        }
        Item_t_activity cfg = null;
        // Activity config key 45 supplies the time label, which joins f_Detail and f_StartTime
        // with no separator. If the key is missing, the label keeps its previous text.
        Config_t_activity.Singleton.configDic.TryGetValue(45,out cfg);
        if (cfg != null)
        {
            m_LabelTime.text = string.Format("{0}{1}", cfg.f_Detail, cfg.f_StartTime);
        }
        // Array.Find returns null when no row has the id, so rows 1, 2 and 3 must exist or the
        // property reads below throw.
        var configNoVIP = Array.Find(Config_t_activity_starlight_recharge.Singleton.Array, i => i.f_ID == 1);
        m_LabelNoVipDec.text = configNoVIP.f_Content;
        m_LabelNoVipTitle.text = configNoVIP.f_Title;
        m_LabelNoVipPrice.text = Localization.Get("无需激活");

        Item_t_activity_starlight_recharge m_VIPConfig = Array.Find(Config_t_activity_starlight_recharge.Singleton.Array, i => i.f_ID == 2);
        m_LabelVipDec.text = m_VIPConfig.f_Content;
        m_LabelVipTitle.text = m_VIPConfig.f_Title;
        // The price comes from the recharge table row whose f_ID equals the tier's f_RechargeID.
        // That same id is what Light is compared against.
        Item_t_Recharge m_VIPPayCfg = Array.Find<Item_t_Recharge>(Config_t_Recharge.Singleton.Array, i => i.f_ID == m_VIPConfig.f_RechargeID);
        m_LabelVipPrice.text = string.Format(Localization.Get("{0}激活"), m_VIPPayCfg.f_ShowPrice);


        Item_t_activity_starlight_recharge m_SuperVIPConfig = Array.Find(Config_t_activity_starlight_recharge.Singleton.Array, i => i.f_ID == 3);
        m_LabelSuperVipDec.text = m_SuperVIPConfig.f_Content;
        m_LabelSuperVipTitle.text = m_SuperVIPConfig.f_Title;
        Item_t_Recharge m_SuperVIPPayCfg = Array.Find<Item_t_Recharge>(Config_t_Recharge.Singleton.Array, i => i.f_ID == m_SuperVIPConfig.f_RechargeID);
        m_LabelSuperVipPrice.text = string.Format(Localization.Get("{0}激活"), m_SuperVIPPayCfg.f_ShowPrice);

        // Example: if Light equals tier 3's recharge id, only the super VIP price shows the
        // activated text, but both bottom sprites become gray_button. A nonzero Light that matches
        // neither id leaves the labels unchanged.
        if (CSingleton<ClientActivity>.Singleton.Light != 0)
        {
            if (m_VIPPayCfg.f_ID == CSingleton<ClientActivity>.Singleton.Light)
            {
                m_LabelVipPrice.text = Localization.Get("已经激活");
                m_SpriteVipBottom.spriteName = "gray_button";
                m_SpriteSuperVipBottom.spriteName = "gray_button";
            }
            else if (m_SuperVIPPayCfg.f_ID == CSingleton<ClientActivity>.Singleton.Light)
            {
                m_LabelSuperVipPrice.text = Localization.Get("已经激活");
                m_SpriteSuperVipBottom.spriteName = "gray_button";
                m_SpriteVipBottom.spriteName = "gray_button";
            }
        }
    }
    public void ClickClose(GameObject go)
    {
        Close();
    }
    /// <summary>
    /// Three outcomes depending on Light. If it is 0, an OK/Cancel box opens; OK charges tier 2's
    /// recharge id and Cancel does nothing. If Light equals that id, one tip is shown. Any other
    /// nonzero value means another tier was bought, and a different tip is shown.
    /// </summary>
    public void ClickRechargeVIP(GameObject go)
    {
        Item_t_activity_starlight_recharge config = Array.Find(Config_t_activity_starlight_recharge.Singleton.Array, i => i.f_ID == 2);
        if (CSingleton<ClientActivity>.Singleton.Light == 0)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("活动内两种方案只能选择一种购买哦"), () =>
            {
                CSingleton<ClientVIP>.Singleton.Charge(config.f_RechargeID);
            }, null);
        }
        else if (CSingleton<ClientActivity>.Singleton.Light == config.f_RechargeID)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("您已经充值过了"));
        }
        else
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("活动内所有档位只能充值一个"));
        }
    }

    /// <summary>
    /// Uses the same three-way check as ClickRechargeVIP, applied to the tier with f_ID 3.
    /// </summary>
    public void ClickRechargeSuperVIP(GameObject go)
    {
        Item_t_activity_starlight_recharge config = Array.Find(Config_t_activity_starlight_recharge.Singleton.Array, i => i.f_ID == 3);
        if (CSingleton<ClientActivity>.Singleton.Light == 0)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("活动内两种方案只能选择一种购买哦"), () =>
            {
                CSingleton<ClientVIP>.Singleton.Charge(config.f_RechargeID);
            }, null);
        }
        else if(CSingleton<ClientActivity>.Singleton.Light == config.f_RechargeID)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("您已经充值过了"));
        }
        else
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("活动内所有档位只能充值一个"));
        }
    }
}
