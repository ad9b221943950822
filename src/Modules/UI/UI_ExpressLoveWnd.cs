/*
 * Lets the player choose a normal or special love letter to a target role passed as ExData. Prices
 * and currency icons come from sundry config entries 21 and 22. Either button opens the
 * write-love-letter window with the target and the chosen style. The static IsOnline looks the
 * role up in the friend list.
 */
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    using UnityEngine;
    
    public class UI_ExpressLoveWnd : UI_VagueBackgroundWnd
    {
        [SerializeField] private GameObject m_normalExpress;
        [SerializeField] private GameObject m_specialExpress;
        [SerializeField] private UILabel m_labelPriceNormal;
        [SerializeField] private UILabel m_labelPriceSpecial;
        [SerializeField] private UISprite m_spritePriceNormal;
        [SerializeField] private UISprite m_spritePriceSpecial;
        private uint m_targetId;
        
        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_express_love; }
        }
        
        /// <summary>
        /// Returns the friend's online flag when the role is a friend; a role not in the list
        /// counts as online.
        /// </summary>
        public static bool IsOnline(uint roleid)
        {
            var friends = CSingleton<ClientFriend>.Singleton.ListFriend;
            for (int i = 0; i < friends.Count; i++)
            {
                var friend = friends[i];
                if (friend.RoleID == roleid)
                {
                    return friend.IsOnline;
                }
            }

            return true;
        }
        
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_normalExpress).onClick = ClickNormalExpress;
            UIEventListener.Get(m_specialExpress).onClick = ClickSpecialExpress;
        }
        
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData must be a boxed uint role id, or the unboxing throws.
            m_targetId = (uint) wndData.ExData;
            
            // The dictionary indexer throws if entry 21 or 22 is missing.
            var normalConfig = Config_t_sundry.Singleton.configDic[21];
            var specialConfig = Config_t_sundry.Singleton.configDic[22];
                   
            m_labelPriceNormal.text = normalConfig.f_Value;
            m_labelPriceSpecial.text = specialConfig.f_Value;
            m_spritePriceNormal.spriteName = GetPriceIcon(normalConfig);
            m_spritePriceSpecial.spriteName = GetPriceIcon(specialConfig);
        }

        private void ClickNormalExpress(GameObject go)
        {
            // The normal and special handlers differ only in the style carried in Content.
            UI_WriteLoveLetterWnd.Content content = new 
                UI_WriteLoveLetterWnd.Content(m_targetId, ClientCouple.LoveLetterStyle.Normal);
            
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_write_love_letter, UIFlag.ui_express_love, false, content, UIFlag.ui_express_love);
        }
        
        private void ClickSpecialExpress(GameObject go)
        {
            UI_WriteLoveLetterWnd.Content content = new 
                UI_WriteLoveLetterWnd.Content(m_targetId, ClientCouple.LoveLetterStyle.Special);
            
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_write_love_letter, UIFlag.ui_express_love, false, content, UIFlag.ui_express_love);
        }

        /// <summary>
        /// Any f_CurrencyType other than 1, 2 or 3 also gets the gold icon.
        /// </summary>
        private static string GetPriceIcon(Item_t_sundry config)
        {
            switch (config.f_CurrencyType)
            {
                case 1: // 钻石
                    return "new/gem";
                case 2: // 积分
                    return "new/pt";
                case 3: // 金币
                    return "new/gold";
            }

            return "new/gold";
        }
    }
}
