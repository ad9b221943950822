/*
 * Renders one recharge option from a recharge config: gem icon, diamond amount, price, a daily
 * extra bonus and a first-purchase bonus. Tapping it starts a charge for that config's ID.
 * Reset(config) stores the config and redraws. The parameterless Reset only redraws from the
 * stored config, so a config must be set first.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

public class UI_RechargeItemWidget : UI_BaseWidget
{
    [SerializeField]
    private UILabel m_labelGem;
    [SerializeField]
    private UILabel m_labelPrice;
    [SerializeField]
    private UILabel m_labelFirstGift;
    [SerializeField]
    private GameObject m_objFirstGift;
    [SerializeField]
    private GameObject m_objFirstSign;
    [SerializeField]
    private UISprite m_spriteIcon;
    [SerializeField]
    private UILabel m_labelExtraGem;

    private Item_t_Recharge m_config;
    public Item_t_Recharge Config { get { return m_config; } }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickRechargeBtn;
    }

    private void OnClickRechargeBtn(GameObject go)
    {
        Charge();
    }

    private void Charge()
    {
        // Only the config's ID is sent, and ClientVIP carries out the purchase.
        CSingleton<ClientVIP>.Singleton.Charge(Config.f_ID);
    }

    public UI_RechargeItemWidget Instantiate(Transform parent)
    {
        return Instantiate<UI_RechargeItemWidget>(parent);
    }

    public void Reset(Item_t_Recharge config)
    {
        m_config = config;
        Reset();
    }

    public void Reset()
    {
        // Icon tiers are capped at 4. A recharge level of 6 gives Mathf.Min(4f, 6) = 4 and the
        // sprite "gem_4", while level 2 gives "gem_2".
        m_spriteIcon.spriteName = string.Format("gem_{0}", Mathf.Min(4f, m_config.f_RechargeLv));
        m_spriteIcon.MakePixelPerfect();
        m_labelGem.text = string.Format(Localization.Get("{0}钻石"), m_config.f_RechargeDiamonds);
        m_labelPrice.text = m_config.f_ShowPrice;

        // 每日额外赠送
        bool dailyExtra = m_config.f_DailyRechargeExtraDiamonds != 0;
        // The label's parent is toggled so the whole daily-bonus group hides when the daily extra
        // is 0.
        m_labelExtraGem.transform.parent.gameObject.SetActive(dailyExtra);
        if (dailyExtra)
            m_labelExtraGem.text = m_config.f_DailyRechargeExtraDiamonds.ToString();

        // 首次赠送
        bool dianka = m_config.f_GsType == 2;
        // Configs with f_GsType 2 use a single DianKaHasCharged flag. All other configs ask
        // ClientVIP whether this particular config is being charged for the first time.
        bool firstGift = dianka ? !CSingleton<ClientVIP>.Singleton.DianKaHasCharged : CSingleton<ClientVIP>.Singleton.ThisIsFirstCharge(m_config);
        m_objFirstGift.SetActive(firstGift);
        m_objFirstSign.SetActive(firstGift);
        if (firstGift)
        {
            // The bonus amount follows the same branch: f_dianka for type 2, otherwise
            // f_FirstRechargeExtraDiamonds.
            uint gem = dianka ? m_config.f_dianka : m_config.f_FirstRechargeExtraDiamonds;
            m_labelFirstGift.text = gem.ToString();
        }
    }
}
