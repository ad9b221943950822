/*
 * A recharge entry for an activity that pairs a recharge config with an activity config holding a
 * remaining purchase count and a discount. Reset fills the icon, diamond and price fields the same
 * way as the plain recharge entry. It then shows the purchase count and discount from the activity
 * config. When the count is 0 or less, the entry is dimmed and its collider turned off, so it can
 * no longer be tapped. Tapping charges by the recharge config's ID.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;


public class UI_RechargeItemWidget_CN_activity : UI_BaseWidget
{
    [SerializeField]
    private UILabel m_labelGem;
    [SerializeField]
    private UILabel m_labelPrice;
    [SerializeField]
    private UILabel m_labelFirstGift;
    [SerializeField]
    private GameObject m_objFirstSign;
    [SerializeField]
    private UILabel m_labelFirstSign;
    [SerializeField]
    private UISprite m_spriteIcon;
    [SerializeField]
    private UILabel m_labelExtraGem;

    private Item_t_Recharge m_config;
    public Item_t_Recharge Config { get { return m_config; } }
    /// <summary>
    /// Supplies f_Buyfrequency and f_Discount, and is only set through Reset.
    /// </summary>
    private Item_t_Recharge_CN_activity m_config_Official;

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
        CSingleton<ClientVIP>.Singleton.Charge(Config.f_ID);
    }

    public UI_RechargeItemWidget_CN_activity Instantiate(Transform parent)
    {
        return Instantiate<UI_RechargeItemWidget_CN_activity>(parent);
    }

    public void Reset(Item_t_Recharge config, Item_t_Recharge_CN_activity config2)
    {
        m_config = config;
        m_config_Official = config2;
        
        m_spriteIcon.spriteName = string.Format("gem_{0}", Mathf.Min(4f, m_config.f_RechargeLv));
        m_spriteIcon.MakePixelPerfect();
        m_labelGem.text = string.Format(Localization.Get("{0}钻石"), m_config.f_RechargeDiamonds);
        m_labelPrice.text = m_config.f_ShowPrice;

        //购买次数额外赠送
        if(m_config_Official.f_Buyfrequency >0)
        {
            m_labelExtraGem.transform.parent.gameObject.SetActive(true);
            // The amount shown still comes from the recharge config's daily extra, not from the
            // activity config.
            m_labelExtraGem.text = m_config.f_DailyRechargeExtraDiamonds.ToString();
        }else
        {
            m_labelExtraGem.transform.parent.gameObject.SetActive(false);
            // Turning off the BoxCollider stops NGUI click events, so OnClickRechargeBtn cannot
            // fire for a used-up entry. The black tint marks it visually. The other branch does
            // not turn the collider back on or restore the colour.
            UIEventListener.Get(gameObject).GetComponent<BoxCollider>().enabled = false;
            base.GetComponent<UIWidget>().color = Color.black;
        }

        // 首次赠送
        m_labelFirstGift.text = m_config_Official.f_Buyfrequency.ToString()+"次";
        m_labelFirstSign.text = m_config_Official.f_Discount.ToString()+"折";
        // A discount of 10 means full price, so the sign hides. A discount of 8 shows "8折" with
        // the sign visible.
        if (m_config_Official.f_Discount != 10)
        {
            m_objFirstSign.SetActive(true);
        }else
        {
            m_objFirstSign.SetActive(false);
        }
        
    }
}
