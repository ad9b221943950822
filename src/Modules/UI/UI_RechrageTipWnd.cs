/*
 * Shows a prompt when the player lacks gems, stating how many they have and how many are still
 * needed, and suggests one recharge tier. The gem numbers arrive as a CurGemInfo through ExData.
 * The getRechageId property chooses the tier from the recharge config and caches it in rechargeId.
 * The charge button pays for that tier, the other button opens the VIP recharge page, and every
 * button closes the window.
 */
using System.Linq;
using ClientData;
using Config;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_RechrageTipWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject m_BtnCharge;
        [SerializeField]
        private GameObject m_BtnOther;
        [SerializeField]
        private GameObject m_Close;

        [SerializeField]
        private UILabel m_Content;
        [SerializeField]
        private UILabel m_ChargeLabel;

        [SerializeField]
        private UITextureEx bg_new;

        protected ClientData.CurGemInfo chargeInfo;
        private uint rechargeId;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_rechrage_tips;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            bg_new.SetMainTexture("CommonTex", "panel_bg_new", true, false, false);
            UIEventListener.Get(m_BtnCharge).onClick = ClickCharge;
            UIEventListener.Get(m_BtnOther).onClick = ClickOther;
            UIEventListener.Get(m_Close).onClick = ClickCancel;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            chargeInfo = (CurGemInfo)wndData.ExData;
            OnShowWndEx();
        }

        protected virtual void OnShowWndEx()
        {
            // The label shows the suggested tier's price only when a tier ID was found. Otherwise
            // it keeps its previous text.
            m_Content.text = string.Format(Localization.Get("您所剩钻石{0}个，还需要{1}个钻石可以进行购买。\n以下为您推荐合适充值档位"), chargeInfo.hasGemCount, chargeInfo.needGemCount);
            uint curRechargeId = getRechageId;
            if (curRechargeId != 0)
            {
                Item_t_Recharge config = Config_t_Recharge.Singleton.Array.FirstOrDefault((c) => { return c.f_ID == curRechargeId; });
                string ChargeText = string.Format(Localization.Get("充值{0}"), config.f_ShowPrice);
                m_ChargeLabel.text = ChargeText;
            }          
        }

        /// <summary>
        /// Keeps tiers with f_GsType 1 that give at least the needed diamonds, narrows them to IDs
        /// 1001–1008, and falls back to ID 1008 when the narrowing leaves nothing or nothing
        /// covered the need. It returns the tier with the fewest diamonds. For example, if the need
        /// is 300 and tiers 1001, 1002 and 1003 give 60, 300 and 980, then 1001 is dropped and 1002
        /// is chosen. Reading this property also overwrites rechargeId.
        /// </summary>
        public uint getRechageId
        {
            get
            {
                var list = Config_t_Recharge.Singleton.Array.Where((c) => { return c.f_RechargeDiamonds >= chargeInfo.needGemCount && c.f_GsType == 1; }).ToList();
                if (list.Count > 0)
                {
                    list = list.Where((c) => { return c.f_ID >= 1001 && c.f_ID <= 1008; }).ToList();
                    if (list.Count == 0)
                    {
                        list = Config_t_Recharge.Singleton.Array.Where((c) => { return c.f_ID == 1008; }).ToList();
                    }
                    uint min = list.Min((c) => { return c.f_RechargeDiamonds; });
                    Item_t_Recharge result = list.FirstOrDefault((c) => { return c.f_RechargeDiamonds == min; });
                    if (result != null)
                    {
                        rechargeId = result.f_ID;
                        return rechargeId;
                    }
                }
                else
                {
                    var config = Config_t_Recharge.Singleton.Array.Where((c) => { return c.f_ID == 1008 ; }).FirstOrDefault();
                    rechargeId = config.f_ID;
                    return rechargeId;
                }
                return 0;
            }
        }

        private void ClickCharge(GameObject go)
        {
            // Recomputes the tier at click time rather than reusing the one shown. A result of 0
            // shows a message instead of charging, and the window closes in both cases.
            rechargeId = getRechageId;
            if (rechargeId != 0)
            {
                CSingleton<ClientVIP>.Singleton.Charge(rechargeId);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("未找到合适充值档位"));
            }
            Close();
        }

        private void ClickOther(GameObject go)
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.Recharge);
            Close();
        }
        private void ClickCancel(GameObject go)
        {
            Close();
        }

        private void OnDestroy()
        {
        
        }
    }
}
