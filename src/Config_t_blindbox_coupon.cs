/*
 * Indexes blind box coupon rows by coupon ID and checks whether a coupon applies to a purchase.
 * CanUse requires a known coupon, a matching currency type and a date strictly inside the coupon's
 * window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_blindbox_coupon : ScriptableObject
{
    private Dictionary<uint, Item_t_blindbox_coupon> m_configDic = null;

    public Item_t_blindbox_coupon[] Array = null;

    public Dictionary<uint, Item_t_blindbox_coupon> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_blindbox_coupon>();
                foreach (var v in Array)
                {
                    m_configDic[v.f_CouponID] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_blindbox_coupon GetConfig(uint key)
    {
        if (configDic.ContainsKey(key) == true)
        {
            return configDic[key];
        }

        return null;
    }

    /// <summary>
    /// 优惠券可否使用
    /// </summary>
    /// <returns></returns>
    public bool CanUse(DateTime currDate, UInt16 currencyType, UInt32 couponId)
    {
        Item_t_blindbox_coupon config = null;

        // An unknown coupon ID is refused before any date parsing.
        if (!configDic.TryGetValue(couponId, out config))
        {
            return false;
        }

        DateTime beginDate;
        // A date that fails to parse is left at DateTime.MinValue. A bad begin date lets any later
        // date through, and a bad end date rejects every date.
        DateTime.TryParse(config.f_BeginDate, out beginDate);
        DateTime endDate;
        DateTime.TryParse(config.f_EndDate, out endDate);

        if (currencyType != config.f_Currency)
        {
            return false;
        }

        // Both bounds are exclusive: a current date equal to either the begin date or the end date
        // is rejected.
        if (currDate <= beginDate
            || currDate >= endDate)
        {
            return false;
        }

        return true;
    }

    public static Config_t_blindbox_coupon Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_blindbox_coupon.u");
            item.Load(() =>
            {
                Config_t_blindbox_coupon.Singleton = item.AssetObj as Config_t_blindbox_coupon;
            });
        }

}
