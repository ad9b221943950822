/*
 * Renders one chat bubble decoration in a selection list and reports clicks through IHandler. Init
 * draws the preview from an Item_t_beautify_bubble row, then sets ownership. A bubble listed by
 * some VIP row is owned when the player's current VIP row lists it; any other bubble is owned when
 * ClientPlayer marks it unlocked. Owned bubbles also record whether they are in use. OnClickItem
 * reads m_HasGet and m_isUsed to call Cancel, Use or Buy, or to show the VIP requirement.
 * RefreshShow repeats Init with the stored config and handler.
 */
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_ChatBubbleItem : UI_BaseWidget
    {
        /// <summary>
        /// Each call passes the clicked item so the handler can read its Config or call its Buy.
        /// </summary>
        public interface IHandler
        {
            void Use(UI_ChatBubbleItem w);
            void Cancel(UI_ChatBubbleItem w);
            void Buy(UI_ChatBubbleItem w);
        }

        [SerializeField]
        GameObject m_ImageUse;
        [SerializeField]
        UILabel m_NameLable;
        [SerializeField]
        GameObject m_PriceNode;
        [SerializeField]
        UILabel m_PriceLabel;
        [SerializeField]
        UISprite m_PriceSprite;
        [SerializeField]
        GameObject m_Locked;
        [SerializeField]
        UILabel m_LockedLabel;
        [SerializeField]
        UISprite m_SpriteContentBG;
        [SerializeField]
        UISprite[] m_SpriteContentFrame;

        bool m_HasGet;
        bool m_isUsed;

        IHandler m_handler;
        Item_t_beautify_bubble m_config;
        Common.ImageAssetItem m_asset;

        void Awake()
        {
            UIEventListener.Get(this.gameObject).onClick = this.OnClickItem;
        }

        public Item_t_beautify_bubble Config { get { return m_config; } }

        /// <summary>
        /// Hides the base method with new so callers get the typed item back.
        /// </summary>
        public new UI_ChatBubbleItem Instantiate(Transform parent)
        {
            return base.Instantiate<UI_ChatBubbleItem>(parent);
        }

        public void RefreshShow()
        {
            Init(m_config, m_handler);
        }

        public void Init(Item_t_beautify_bubble config, IHandler handler)
        {
            m_config = config;
            m_handler = handler;

            m_SpriteContentBG.spriteName = "ChatBubble/" + config.f_BgName;
            if (m_SpriteContentFrame != null)
            {
                for (int i = 0; i < m_SpriteContentFrame.Length; ++i)
                {
                    // Only the frame whose position matches the bubble type is shown; type 3
                    // activates element 2 and hides the rest. A type larger than the array shows
                    // none.
                    if (config.f_BubbleType == i + 1)
                    {
                        m_SpriteContentFrame[i].gameObject.SetActive(true);
                        m_SpriteContentFrame[i].spriteName = "ChatBubble/" + config.f_TopName;
                        if (config.f_BubbleType == 2)
                        {
                            UISpriteData spr = m_SpriteContentFrame[i].GetAtlasSprite();
                            // Widens the frame to its atlas sprite's full width including padding,
                            // scaled by pixelSize. A 40-pixel sprite with 2 pixels of padding on
                            // each side at pixelSize 1 gives 44.
                            var pixelSize = Mathf.RoundToInt(m_SpriteContentFrame[i].pixelSize * (spr.width + spr.paddingLeft +
                                                   spr.paddingRight));
                            m_SpriteContentFrame[i].width = pixelSize;
                        }
                        else if (config.f_BubbleType == 3)
                        {
                            // f_BubblePos needs at least four numbers: left, right, bottom and top
                            // offsets. Each is halved before anchoring to the matching edge, so
                            // "10,-10,8,-8" gives 5, -5, 4, -4.
                            var pos = GameHelper.ParseFloatArray(config.f_BubblePos);
                            var rect = (UIRect)m_SpriteContentFrame[i].GetComponent<UIWidget>();
                            rect.leftAnchor.Set(0, pos[0] / 2);
                            rect.rightAnchor.Set(1, pos[1] / 2);
                            rect.bottomAnchor.Set(0, pos[2] / 2);
                            rect.topAnchor.Set(1, pos[3] / 2);
                        }
                    }
                    else
                    {
                        m_SpriteContentFrame[i].gameObject.SetActive(false);
                    }
                }
            }
            
            m_NameLable.text = config.f_Name;

            // Starts from the locked look; the branches below clear it or keep it.
            m_Locked.SetActive(true);
            m_PriceNode.SetActive(false);
            m_ImageUse.SetActive(false);

            var vip = GetUnlockedVip(m_config);
            if(vip == null)
            {
                if (CSingleton<ClientPlayer>.Singleton.isUnlock(EBeautifySetting.ChatBubble, config.f_Index))
                {
                    InitUnlockIsUsed();
                    m_HasGet = true;
                }
                else
                {
                    m_Locked.SetActive(false);
                    m_HasGet = false;

                    if (string.IsNullOrEmpty(m_config.f_Desc))
                    {
                        m_PriceNode.SetActive(true);
                        // f_Price is "kind,amount". The amount goes to the label, and kind 1, 2 or
                        // 3 picks the currency icon, so "2,300" shows 300 with the new/pt sprite.
                        string[] array = m_config.f_Price.Split(',');
                        m_PriceLabel.text = array[1];
                        if (array[0].Equals("1"))
                        {
                            m_PriceSprite.spriteName = "new/gold";
                        }
                        else if (array[0].Equals("2"))
                        {
                            m_PriceSprite.spriteName = "new/pt";
                        }
                        else if (array[0].Equals("3"))
                        {
                            m_PriceSprite.spriteName = "new/gem";
                        }
                    }
                    else
                    {
                        m_PriceNode.SetActive(false);
                        m_LockedLabel.text = m_config.f_Desc;
                    }
                }
            }
            else
            {
                if(IsVipUnlocked(config))
                {
                    // have get it!
                    InitUnlockIsUsed();
                    m_HasGet = true;
                }
                else
                {
                    // need more vip for it!
                    m_LockedLabel.text = GetVipUnlockString();
                }
            }

            // Owned bubbles show the locked node again, now carrying the owned label, after
            // InitUnlockIsUsed hid it.
            if (m_HasGet)
            {
                m_LockedLabel.text = Localization.Get("已拥有");
                m_Locked.SetActive(true);
            }
        }


        /// <summary>
        /// Returns the first row in VIP table order whose parsed f_Beautify_Bubble list includes
        /// this bubble's index, or null when no row lists it. A non-null result means the bubble is
        /// VIP-gated.
        /// </summary>
        Item_t_vip GetUnlockedVip(Item_t_beautify_bubble config)
        {
            for (int i = 0; i < Config_t_vip.Singleton.Array.Length; i++)
            {
                Item_t_vip vip = Config_t_vip.Singleton.Array[i];
                string item = vip.f_Beautify_Bubble;
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                var unlockItemArray = GameHelper.ParseUIntArray(item);
                var findIndex = System.Array.FindIndex(unlockItemArray, (a) => {
                    return a == config.f_Index;
                });

                if(findIndex > -1)
                {
                    return vip;
                }
            }

            return null;
        }

        string GetVipUnlockString()
        {
            var vip = GetUnlockedVip(m_config);

            if(vip == null)
            {
                return Localization.Get("永不解锁");
            }
            else
            {
                return string.Format(Localization.Get("VIP{0}解锁"), vip.f_VIP);
            }
        }

        /// <summary>
        /// Looks only at the player's current VIP row, so the bubble counts as unlocked just when
        /// that row lists it.
        /// </summary>
        bool IsVipUnlocked(Item_t_beautify_bubble config)
        {
            var vip = CSingleton<ClientVIP>.Singleton.Config;
            string item = vip.f_Beautify_Bubble;
            if (string.IsNullOrEmpty(item))
            {
                return false;
            }

            var unlockItemArray = GameHelper.ParseUIntArray(item);
            var findIndex = System.Array.FindIndex(unlockItemArray, (a) => {
                return a == config.f_Index;
            });

            return findIndex > -1;
        }

        void InitUnlockIsUsed()
        {
            m_Locked.SetActive(false);
            m_PriceNode.SetActive(false);

            ushort id = 0;
            // A ChatBubble entry in mineNewDecorateDic takes precedence over isUsed when deciding
            // whether this bubble is in use.
            if (CSingleton<ClientPlayer>.Singleton.mineNewDecorateDic.ContainsKey(EBeautifySetting.ChatBubble))
            {
                CSingleton<ClientPlayer>.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.ChatBubble, out id);
                m_isUsed = (id == m_config.f_Index);
            }
            else
            {
                m_isUsed = CSingleton<ClientPlayer>.Singleton.isUsed(EBeautifySetting.ChatBubble, m_config.f_Index);
            }

            m_ImageUse.SetActive(m_isUsed);
        }

        public bool GetIsUsed()
        {
            return m_isUsed;
        }

        /// <summary>
        /// Owned items toggle between Cancel and Use. Items not owned go to Buy, unless a VIP row
        /// gates them and the player's current VIP row does not list them; then the requirement is
        /// shown as a tip.
        /// </summary>
        void OnClickItem(GameObject go)
        {
            if (m_HasGet)
            {
                if (m_isUsed)
                {
                    m_handler.Cancel(this);
                }
                else
                {
                    m_handler.Use(this);
                }
            }
            else
            {
                if(GetUnlockedVip(m_config) == null)
                {
                    m_handler.Buy(this);
                }
                else
                {
                    if(IsVipUnlocked(m_config))
                    {
                        m_handler.Buy(this);
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(GetVipUnlockString());
                    }
                }
            }
        }

        /// <summary>
        /// Only requests the purchase through ClientPlayer; nothing here changes the display.
        /// </summary>
        public void Buy()
        {
            CSingleton<ClientPlayer>.Singleton.BuyDecorate(EBeautifySetting.ChatBubble, m_config.f_Index);
        }
    }
}
