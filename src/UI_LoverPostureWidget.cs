/*
 * Shows one couple-posture card. Reset checks whether the player owns the action for the card's
 * item. An owned card shows its remaining time and a Use or Stop button depending on whether it is
 * in use; an unowned card shows the mall price and Buy. Use and Stop send a state change for the
 * owned action's id; Buy opens the purchase confirmation with the card data. The loaded icon asset
 * is released in OnDisable.
 */
using Common;
using UnityEngine;
using ClientData;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;

public class UI_LoverPostureWidget : UI_BaseWidget
{
    [SerializeField] UISprite m_spriteBG;
    [SerializeField] UILabel m_labelName;
    [SerializeField] UITexture m_textureIcon;
    [SerializeField] UILabel m_labelTime;
    [SerializeField] UILabel m_labelPrice;
    [SerializeField] GameObject m_btnBuy;
    [SerializeField] GameObject m_btnUse;
    [SerializeField] GameObject m_btnStop;
    [SerializeField] GameObject m_objUsing;

    ImageAssetItem m_iconAsset;
    Item_t_animation_card m_data;
    /// <summary>
    /// Null when the action is not owned; Use and Stop are shown only when it is non-null as of the
    /// last Reset.
    /// </summary>
    CoupleAction m_coupleAction;

    void Start()
    {
        UIEventListener.Get(m_btnBuy).onClick = OnClickBuy;
        UIEventListener.Get(m_btnUse).onClick = OnClickUse;
        UIEventListener.Get(m_btnStop).onClick = OnClickStop;
    }

    void OnClickBuy(GameObject go)
    {
        UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_confirm_buy_posture, UIFlag.ui_select_couple_posture, false, m_data);
    }

    void OnClickUse(GameObject go)
    {
        CSingleton<ClientCouple>.Singleton.ChangeCoupleActionState(m_coupleAction.m_nID, true);
    }

    void OnClickStop(GameObject go)
    {
        CSingleton<ClientCouple>.Singleton.ChangeCoupleActionState(m_coupleAction.m_nID, false);
    }

    public UI_LoverPostureWidget Instantiate(Transform parent)
    {
        return this.Instantiate<UI_LoverPostureWidget>(parent);
    }

    public void Reset(Item_t_animation_card data)
    {
        m_data = data;
        m_coupleAction = CSingleton<ClientCouple>.Singleton.GetCoupleAction(data.f_item);
        var info = Config_t_item.Singleton.GetConfig(data.f_item);
        var owned = m_coupleAction != null;
        var inuse = owned && m_coupleAction.m_bUsed;
        // The background sprite marks owned and unowned cards apart.
        m_spriteBG.spriteName = owned ? "new/ItemBG_1" : "new/ItemBG_2";
        m_labelName.text = info.f_Name;

        // The asset handed to the callback is kept so OnDisable can destroy it.
        GameHelper.LoadItemIcon(info, delegate (Texture2D tex, ImageAssetItem asset)
        {
            m_textureIcon.mainTexture = tex;
            m_iconAsset = asset;
        });

        m_labelTime.gameObject.SetActive(owned);
        m_labelPrice.gameObject.SetActive(!owned);

        if (owned)
        {
            // Remaining time is expiry minus server time, shown in the largest whole unit: 1.2
            // days shows 1 day, 5.5 hours shows 5 hours, and 40 minutes shows 40 minutes. An
            // expired action gives zero or a negative number in the minutes format.
            var span = CommonFunc.ConvertIntDateTime(m_coupleAction.m_nExpiredTime) - CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            var days = (int)span.TotalDays;
            var hours = (int)span.TotalHours;
            var minutes = (int)span.TotalMinutes;
            if (days > 0)
            {
                m_labelTime.text = string.Format(Localization.Get("{0}天"), days);
            }
            else if (hours > 0)
            {
                m_labelTime.text = string.Format(Localization.Get("{0}小时"), hours);
            }
            else
            {
                m_labelTime.text = string.Format(Localization.Get("{0}分钟"), minutes);
            }
        }
        else
        {
            var item = CSingleton<ClientMall>.Singleton.GetGoodsByID(data.f_id);
            // If the mall has no goods for the card id, the price shows 0.
            var price = item != null ? item.HighestPrices.OriginalPrice : 0;
            m_labelPrice.text = price.ToString();
        }

        // Exactly one of Buy, Use or Stop is visible; the "using" marker appears together with
        // Stop.
        m_btnBuy.SetActive(!owned);
        m_btnUse.SetActive(owned && !inuse);
        m_btnStop.SetActive(owned && inuse);
        m_objUsing.SetActive(owned && inuse);
    }

    void OnDisable()
    {
        if (m_iconAsset != null)
        {
            m_iconAsset.Destroy();
            m_iconAsset = null;
        }
    }
}
