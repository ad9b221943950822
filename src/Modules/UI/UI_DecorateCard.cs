/*
 * Renders one beautify-card cell. Init takes a card config and a handler, loads the icon
 * asynchronously, and picks one of three looks: unlocked with Use or Stop, for sale with a price,
 * or locked with an unlock hint. The unlock route depends on whether any VIP level's
 * f_Beautify_Card list contains the card's f_Index. If one does, only the player's current VIP
 * list decides; otherwise ClientPlayer.isUnlock does. Clicks on the cell and its Use, Stop and Buy
 * buttons go to the handler, and the owner calls Reset, Unlock and Buy back to update the cell or
 * send a purchase.
 */
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Common;
namespace Modules.UI
{
    public class UI_DecorateCard : UI_BaseWidget
    {
        /// <summary>
        /// Callbacks the owning list implements; each receives the clicked cell so the owner can
        /// read Config and type from it.
        /// </summary>
        public interface IHandler
        {
            void OnClick(UI_DecorateCard w);
            void Use(UI_DecorateCard w);
            void Cancel(UI_DecorateCard w);
            void Buy(UI_DecorateCard w);
        }
        [SerializeField]
        UITextureEx m_bg;
        [SerializeField]
        UILabel m_labelName;
        [SerializeField]
        UITexture m_textureIcon;

        [SerializeField]
        GameObject m_objUnlocked;

        [SerializeField]
        GameObject m_buttonUse;

        [SerializeField]
        GameObject m_buttonStop;

        [SerializeField]
        GameObject m_objSelected;

        [SerializeField]
        GameObject m_objLocked;
        [SerializeField]
        UILabel m_labelUnlockVIP;


        [SerializeField]
        GameObject m_priceObj;
        [SerializeField]
        UISprite m_priceSprite;
        [SerializeField]
        UILabel m_priceLabel;

        [SerializeField]
        GameObject m_buyBtn;

        IHandler m_handler;

        /// <summary>
        /// Beautify category resolved from the config in Init and passed to ClientPlayer for
        /// unlock, use and purchase lookups.
        /// </summary>
        public EBeautifySetting type;

        public Item_t_beautify_card Config
        {
            get { return m_config; }

        }

        Item_t_beautify_card m_config;

        /// <summary>
        /// Icon loader created in Init and released in OnDestroy.
        /// </summary>
        ImageAssetItem m_asset;

        /// <summary>
        /// Scans VIP levels in table order and returns the first whose comma list of card indices
        /// contains this card, or null when no level lists it; for example, if levels 3 and 5 both
        /// list index 12, level 3 is returned.
        /// </summary>
        static Item_t_vip GetUnlockedVip(Item_t_beautify_card config)
        {
            for (int i = 0; i < Config_t_vip.Singleton.Array.Length; i++)
            {
                Item_t_vip vip = Config_t_vip.Singleton.Array[i];
                string vipStr = vip.f_Beautify_Card;
                if (!string.IsNullOrEmpty(vipStr))
                {
                    if (System.Array.FindIndex(GameHelper.ParseUIntArray(vipStr), a => a == config.f_Index) > -1)
                    {
                        return vip;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Unlike GetUnlockedVip, this checks only the VIP row the player currently holds, so the
        /// card counts as unlocked only when that row's own list names it.
        /// </summary>
        static bool IsVipUnlocked(Item_t_beautify_card config)
        {
            string vipStr = CSingleton<ClientVIP>.Singleton.Config.f_Beautify_Card;
            if (!string.IsNullOrEmpty(vipStr))
            {
                if (System.Array.FindIndex(GameHelper.ParseUIntArray(vipStr), a => a == config.f_Index) > -1)
                {
                    return true;
                }
            }

            return false;
        }

        public UI_DecorateCard Instantiate(Transform parent)
        {
            return Instantiate<UI_DecorateCard>(parent);
        }

        void Awake()
        {
            m_bg.SetMainTexture("CommonTex/", "ItemBG_7");
            UIEventListener.Get(this.gameObject).onClick = OnClickObj;
            UIEventListener.Get(m_buttonUse).onClick = OnClickButtonUse;
            UIEventListener.Get(m_buttonStop).onClick = OnClickButtonStop;
              UIEventListener.Get(m_buyBtn).onClick = OnClickButtonBuy;
        }

        void OnClickButtonStop(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.Cancel(this);
            }
        }
        void OnClickButtonUse(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.Use(this);
            }
        }
        void OnClickObj(GameObject obj)
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }


        void OnClickButtonBuy(GameObject obj)
        {
            if (m_handler != null)
            {
                m_handler.Buy(this);
            }
        }
        public void Init(Item_t_beautify_card config, IHandler handler)
        {
            m_config = config;
            m_handler = handler;

            type = Config_t_beautify_card.Singleton.GetType(config);
            
            // The texture is assigned in the load callback, so the icon stays empty until loading
            // finishes.
            m_asset = new ImageAssetItem("Beautify/Icon", config.f_Icon);
            m_asset.Load(() =>
            {
                m_textureIcon.mainTexture = m_asset.TexObject;
            });
            m_labelName.text = config.f_Name;
            // Starts from the locked look; each branch below turns on only the elements it needs.
            m_objLocked.SetActive(true);
            m_objUnlocked.SetActive(false);
            m_priceObj.SetActive(false);
            
           
            
            
            // Cards that no VIP level lists follow the ordinary unlock-or-purchase route;
            // VIP-listed cards are gated only by the player's VIP row.
            if (null == GetUnlockedVip(m_config))
            {
                if (CSingleton<ClientPlayer>.Singleton.isUnlock( type, config.f_Index))
                {
                    InitUnlockIsUsed();
                }
                else
                {
                    // An empty f_Desc marks the card as purchasable and shows its price; otherwise
                    // the description becomes the unlock hint and no price appears.
                    if (string.IsNullOrEmpty(m_config.f_Desc))
                    {
                        m_priceObj.SetActive(true);
                        m_objLocked.SetActive(false);
                        // f_Price is read as "currencyType,amount": for "1,200" the label shows
                        // 200 with the gem sprite, while type 2 picks pt and 3 picks gold. With
                        // fewer than two fields, the price object is shown but its label and
                        // sprite are left unchanged.
                        var str = m_config.f_Price.Split(',');
                        if (str.Length > 1)
                        {
                            m_priceLabel.text = str[1];
                            if (str[0].Equals("1"))
                                m_priceSprite.spriteName = "new/gem";
                            else if (str[0].Equals("2"))
                                m_priceSprite.spriteName = "new/pt";
                            else if (str[0].Equals("3"))
                                m_priceSprite.spriteName = "new/gold";
                        }
                    }
                    else
                    {
                        m_labelUnlockVIP.text = m_config.f_Desc;
                    }
                    
                }
            }
            else
            {
                
                if (IsVipUnlocked(config))
                {
                    InitUnlockIsUsed();
                }
                else
                {
                    // Shows which VIP level unlocks the card.
                    m_labelUnlockVIP.text = GetVipUnlockString();
                }
                
            }

           
        }
        void InitUnlockIsUsed()
        {
            m_objLocked.SetActive(false);
            m_objUnlocked.SetActive(true);

            // Whether the card is currently applied decides which one of Use and Stop is visible.
            bool t_isUsed=CSingleton<ClientPlayer>.Singleton.isUsed( type,m_config.f_Index);
            m_buttonStop.SetActive(t_isUsed);
            m_buttonUse.SetActive(!t_isUsed);
        }

        /// <summary>
        /// Formats the VIP level number into the localized template, or returns the never-unlock
        /// text when no level lists the card.
        /// </summary>
        string GetVipUnlockString()
        {
            Item_t_vip vip=GetUnlockedVip(m_config);
            if (null == vip)
            {
                return Localization.Get("永不解锁");
            }
            else
            {
                return string.Format(Localization.Get("VIP{0}解锁"), vip.f_VIP);
            }
        }
        public void Reset(bool selected)
        {
            m_objSelected.SetActive(selected);
        }
        /// <summary>
        /// Lets the owner refresh the highlight and Use/Stop after a handler action without
        /// re-running Init.
        /// </summary>
        public void Reset(bool selected, bool isUsing)
        {
            Reset(selected);

            m_buttonUse.SetActive(!isUsing);
            m_buttonStop.SetActive(isUsing);
        }

        /// <summary>
        /// Switches a purchased card to the unlocked look with Use visible; Stop is left as it was.
        /// </summary>
        public void Unlock()
        {
            m_priceObj.SetActive(false);
            m_objLocked.SetActive(false);
            m_objUnlocked.SetActive(true);
            m_buttonUse.SetActive(true);
        }

        /// <summary>
        /// Only sends the purchase for this card's type and index; the look is changed separately
        /// through Unlock.
        /// </summary>
        public void Buy()
        {
            CSingleton<ClientPlayer>.Singleton.BuyDecorate(type,m_config.f_Index);
        }

        /// <summary>
        /// Releases the icon asset and clears the field so it is destroyed at most once.
        /// </summary>
        void OnDestroy()
        {
            if (null != m_asset)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }
    }
}
