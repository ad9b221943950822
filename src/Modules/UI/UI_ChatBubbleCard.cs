/*
 * Card for one chat bubble in a selection list. It loads the bubble icon, decides whether the
 * bubble is owned, sold in the mall, described or VIP-locked, and shows the matching buttons,
 * price or unlock text. Taps on the card and on its use, stop and buy buttons go to the IHandler
 * given to Init, while the info button opens the bubble info window directly. After Init the owner
 * updates selection, usage and ownership through Reset, Unlock and Buy, and OnDestroy releases the
 * icon asset.
 */
using System;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_ChatBubbleCard : UI_BaseWidget
    {
        /// <summary>
        /// Receives card interactions. Each forwarding handler skips the call while no handler has
        /// been set by Init.
        /// </summary>
        public interface IHandler
        {
            void OnClick(UI_ChatBubbleCard w);

            void Use(UI_ChatBubbleCard w);

            void Cancel(UI_ChatBubbleCard w);

            void Buy(UI_ChatBubbleCard w);
        }

        [SerializeField] UITextureEx m_bg;
        [SerializeField] UILabel m_labelName;
        [SerializeField] UITexture m_textureIcon;

        [SerializeField] GameObject m_objUnlocked;
        [SerializeField] GameObject m_buttonUse;
        [SerializeField] GameObject m_buttonStop;
        [SerializeField] GameObject m_objSelected;

        [SerializeField] GameObject m_objLocked;
        [SerializeField] UILabel m_labelUnlockVIP;

        [SerializeField] GameObject m_priceObj;
        [SerializeField] UISprite m_priceSprite;
        [SerializeField] UILabel m_priceLabel;
        [SerializeField] GameObject m_buyBtn;
        [SerializeField] GameObject m_infoBtn;
        [SerializeField] UILabel m_goMall;
        
        IHandler m_handler;
        Item_t_beautify_bubble m_config;

        ImageAssetItem m_asset;

        public Item_t_beautify_bubble Config
        {
            get { return m_config; }
        }

        /// <summary>
        /// Scans the VIP rows in table order and returns the first whose bubble list contains this
        /// bubble's index. Rows with an empty list are skipped. Null means no VIP level lists the
        /// bubble.
        /// </summary>
        static Item_t_vip GetUnlockedVip(Item_t_beautify_bubble config)
        {
            for (var i = 0; i < Config_t_vip.Singleton.Array.Length; i++)
            {
                Item_t_vip vip = Config_t_vip.Singleton.Array[i];
                string vipStr = vip.f_Beautify_Bubble;
                if (!string.IsNullOrEmpty(vipStr))
                {
                    uint[] bubbleList = GameHelper.ParseUIntArray(vipStr);
                    if (Array.FindIndex(bubbleList, a => a == config.f_Index) > -1)
                    {
                        return vip;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the player's current VIP row is checked, so the bubble counts as VIP unlocked only
        /// if that exact row lists its index.
        /// </summary>
        static bool IsVipUnlocked(Item_t_beautify_bubble config)
        {
            var vip = CSingleton<ClientVIP>.Singleton.Config;
            string vipStr = vip.f_Beautify_Bubble;
            return !string.IsNullOrEmpty(vipStr) && Array.FindIndex(GameHelper.ParseUIntArray(vipStr), a => a == config.f_Index) > -1;
        }

        public UI_ChatBubbleCard Instantiate(Transform parent)
        {
            return Instantiate<UI_ChatBubbleCard>(parent);
        }

        private void Awake()
        {
            m_bg.SetMainTexture("CommonTex/", "ItemBG_7");
            // A tap anywhere on the card goes to the handler's OnClick. The buttons below have
            // their own listeners.
            UIEventListener.Get(gameObject).onClick = OnClickObj;
            UIEventListener.Get(m_buttonUse).onClick = OnClickButtonUse;
            UIEventListener.Get(m_buttonStop).onClick = OnClickButtonStop;
            UIEventListener.Get(m_buyBtn).onClick = OnClickButtonBuy;
            UIEventListener.Get(m_infoBtn).onClick = OnClickButtonInfo;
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

        void OnClickButtonInfo(GameObject go)
        {
            // Passes 1 when the bubble is owned and 0 otherwise, taken from m_hasGet.
            UI_BubbleInfoWnd.Create(m_config, m_hasGet ? 1 : 0);
        }
        /// <summary>
        /// Init sets it to true when the bubble is owned or VIP unlocked, and Unlock sets it too.
        /// Nothing here sets it back to false.
        /// </summary>
        bool m_hasGet = false;
        public void Init(Item_t_beautify_bubble config, IHandler handler)
        {
            m_config = config;
            m_handler = handler;

            // The icon texture is applied when the asynchronous load calls back.
            m_asset = new ImageAssetItem("Beautify/Icon", config.f_Icon, true);
            m_asset.Load(() =>
            {
                m_textureIcon.mainTexture = m_asset.TexObject;

            });

            m_labelName.text = config.f_Name;
            // Starts from the locked view. The branches below switch to the unlocked view, the
            // mall price or unlock text.
            m_objLocked.SetActive(true);
            m_objUnlocked.SetActive(false);
            m_goMall.gameObject.SetActive(false);
            // Null means no VIP level grants this bubble, so ownership is decided by the player's
            // unlock record instead.
            if (GetUnlockedVip(m_config) == null)
            {
                // 商城获得  
                if ( CSingleton<ClientPlayer>.Singleton.isUnlock(EBeautifySetting.ChatBubble, config.f_Index))
                {
                    m_hasGet = true;
                    // 已经解锁 ， 并且是否装备
                    InitUnlockIsUsed();
                   
                }
                else
                {
                    // 没有描述时显示商城购买和价格，否则显示描述
                    if (string.IsNullOrEmpty(m_config.f_Desc) == true)
                    {
                        m_goMall.gameObject.SetActive(true);
                        m_goMall.text = Localization.Get("气泡商城购买");
                        m_objLocked.SetActive(false);
                        // f_Price is read as "type,amount". The amount goes into the label and the
                        // type picks the currency sprite, so "1,100" would show 100 with the gem
                        // sprite. Any type other than "1", "2" or "3" leaves the sprite as it was.
                        var str = m_config.f_Price.Split(',');
                        m_priceLabel.text = str[1];
                        if (str[0].Equals("1"))
                        {
                            m_priceSprite.spriteName = "new/gem";
                        }
                        else if (str[0].Equals("2"))
                        {
                            m_priceSprite.spriteName = "new/pt";
                        }
                        else if (str[0].Equals("3"))
                        {
                            m_priceSprite.spriteName = "new/gold";

                        }
                    }
                    else
                    {
                        // With a description, the locked view stays and shows the description
                        // instead of a price.
                        m_labelUnlockVIP.text = m_config.f_Desc;
                    }
                }

                return;
            }

            // A bubble listed by some VIP level is owned only if the player's current VIP row
            // lists it. Otherwise the label names the first VIP row, in table order, that lists
            // it.
            if (IsVipUnlocked(config))
            {
                m_hasGet = true;
                InitUnlockIsUsed();
                return;
            }
            m_labelUnlockVIP.text = GetVipUnlockString();
        }

        /// <summary>
        /// Shows the unlocked view with exactly one of Use or Stop, chosen by whether this bubble
        /// is the one in use.
        /// </summary>
        void InitUnlockIsUsed()
        {
            m_objLocked.SetActive(false);
            m_objUnlocked.SetActive(true);

            bool isusing = CSingleton<ClientPlayer>.Singleton.isUsed(EBeautifySetting.ChatBubble, m_config.f_Index);
            //use stop
                m_buttonStop.SetActive(isusing);
                m_buttonUse.SetActive(!isusing);
        }
            
        string GetVipUnlockString()
        {
            Item_t_vip vip = GetUnlockedVip(m_config);
            if (vip == null)
            {
                return Localization.Get("永不解锁");
            }
            return string.Format(Localization.Get("VIP{0}解锁"), vip.f_VIP);
        }
               
        /// <summary>
        /// Only toggles the selection highlight.
        /// </summary>
        public void Reset(bool selected)
        {
                m_objSelected.SetActive(selected);
        }

        /// <summary>
        /// Also swaps the Use and Stop buttons to match the given usage state.
        /// </summary>
        public void Reset(bool selected, bool isUsing)
        {
            Reset(selected);
            
            m_buttonUse.SetActive(!isUsing);
            //use stop
            m_buttonStop.SetActive(isUsing);
        }

        /// <summary>
        /// Switches to the unlocked view and shows Use. The mall label is hidden, and Stop is left
        /// as it was.
        /// </summary>
        public void Unlock()
        {
            m_hasGet = true;
            m_goMall.gameObject.SetActive(false);
            m_objLocked.SetActive(false);
            m_objUnlocked.SetActive(true);
            m_buttonUse.SetActive(true);
        }
        
        public void Buy()
        {

            // Only sends the purchase request. The card's display is not changed here.
            CSingleton<ClientPlayer>.Singleton.BuyDecorate(EBeautifySetting.ChatBubble, m_config.f_Index);// netsend
        }

        void OnDestroy()
        {
            // Releases the icon loaded in Init.
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }
    }
}
