/*
 * Lists every chat bubble config as a card and previews the chosen bubble on a
 * UI_BeautifyCardNewCtrl. The cards call back through UI_ChatBubbleCard.IHandler: a click toggles
 * the preview, Use and Cancel write the choice into mineNewDecorateDic, and Buy asks for
 * confirmation and then waits for a purchase reply message. After each action ResetCardWidgets
 * redraws every card from two flags, whether it is the card being previewed and whether it is the
 * one stored in mineNewDecorateDic. Reset and ResetChanged restore the preview from
 * mineDecorateDic and mineNewDecorateDic respectively.
 */
using Common;
using ClientData;
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using System;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 聊天气泡
    /// </summary>
    public class UI_ChatBubbleNewCtrl : UI_BaseWidget, UI_ChatBubbleCard.IHandler
    {
        [SerializeField] private UI_BeautifyCardNewCtrl ctrl;

        [SerializeField] private UI_ChatBubbleCard m_cardTemplate;

        [SerializeField] private UIGrid m_chat;

        // ui
        private List<EffectAssetItem> m_assets = new List<EffectAssetItem>();
        private List<UI_ChatBubbleCard> m_cardWidgets = new List<UI_ChatBubbleCard>();

        private UI_ChatBubbleCard m_selectedCard;
        /// <summary>
        /// Bubble index read from a decoration dictionary; ResetCardWidgets overwrites it from
        /// mineNewDecorateDic.
        /// </summary>
        private ushort selectedIndex;
        /// <summary>
        /// Card awaiting a purchase reply; BuyDecorateResHandle unlocks it on success.
        /// </summary>
        private UI_ChatBubbleCard m_buyCard;


        // data
        private EBeautifySetting m_type = EBeautifySetting.ChatBubble;

        private void Awake()
        {
            Item_t_beautify_bubble[] cfgs = Config_t_beautify_bubble.Singleton.Array;
            // Sorts the config array in place by f_Order, so cards are created in that order and
            // named by their position.
            Array.Sort(cfgs, (a, b) =>
            {
                return a.f_Order.CompareTo(b.f_Order);
            });

            for (int i = 0; i < cfgs.Length; i++)
            {
                Item_t_beautify_bubble cfg = cfgs[i];

                UI_ChatBubbleCard cbWidget = m_cardTemplate.Instantiate(m_chat.transform);
                cbWidget.Init(cfg, this);
                cbWidget.name = i.ToString();
                cbWidget.Show = true;

                m_cardWidgets.Add(cbWidget);
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            SetDefaultCard(ClientPlayer.Singleton.mineDecorateDic);
        }

        public void HideChat()
        {
            ctrl.HideChat();
        }

        /// <summary>
        /// 切换重置
        /// </summary>
        public void ResetChanged()
        {
            SetDefaultCard(ClientPlayer.Singleton.mineNewDecorateDic);
        }

        private void SetDefaultCard(Dictionary<EBeautifySetting, ushort> dic)
        {
            // Cleared first so OnClick treats the found card as a new selection instead of
            // toggling it off.
            m_selectedCard = null;
            // A missing key leaves selectedIndex at 0 and the search looks for a card with f_Index
            // 0; e.g. a dictionary holding 3 for ChatBubble previews the card whose f_Index is 3.
            dic.TryGetValue(m_type, out selectedIndex);
            UI_ChatBubbleCard card = m_cardWidgets.Find(w => w.Config.f_Index == selectedIndex);

            ((UI_ChatBubbleCard.IHandler)this).OnClick(card);
            // With no matching card, OnClick only redraws the cards, so the default bubble is set
            // here.
            if (card == null)
            {
                ctrl.SetDefaultChat();
            }
        }

        private void ResetCardWidgets()
        {
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(m_type, out selectedIndex);
            for (int i = 0; i < m_cardWidgets.Count; i++)
            {
                UI_ChatBubbleCard w = m_cardWidgets[i];
                bool isCurrentSelected = m_selectedCard == w;
                bool isMineSelected = selectedIndex == w.Config.f_Index;
                w.Reset(isCurrentSelected, isMineSelected);
            }
        }

        private void OnDestroy()
        {
            for (int i = 0; i < m_assets.Count; i++)
            {
                m_assets[i].Destroy();
            }
        }

        void UI_ChatBubbleCard.IHandler.OnClick(UI_ChatBubbleCard w)
        {
            if (w != null)
            {
                // Clicking the card already previewed turns the preview back to the default
                // bubble.
                if (m_selectedCard == w)
                {
                    ctrl.SetDefaultChat();
                    m_selectedCard = null;
                }
                else
                {
                    ctrl.SetChat(w.Config.f_Resource);
                    m_selectedCard = w;
                }
            }
            ResetCardWidgets();
        }

        /// <summary>
        /// 使用装饰
        /// </summary>
        /// <param name="w"></param>
        void UI_ChatBubbleCard.IHandler.Use(UI_ChatBubbleCard w)
        {
            if (w != null)
            {
                // Only mineNewDecorateDic changes here; mineDecorateDic is left as it is.
                ClientData.ClientPlayer.Singleton.mineNewDecorateDic[m_type] = (ushort)w.Config.f_Index;
                ctrl.SetChat(w.Config.f_Resource);
                m_selectedCard = w;
            }
            ResetCardWidgets();
        }

        /// <summary>
        /// 取消装饰
        /// </summary>
        /// <param name="w"></param>
        void UI_ChatBubbleCard.IHandler.Cancel(UI_ChatBubbleCard w)
        {
            if (w != null)
            {
                // Stores 0 as the bubble choice for this setting.
                ClientData.ClientPlayer.Singleton.mineNewDecorateDic[m_type] = 0;
                ctrl.SetDefaultChat();
                m_selectedCard = null;
            }
            ResetCardWidgets();
        }

        void UI_ChatBubbleCard.IHandler.Buy(UI_ChatBubbleCard w)
        {
            if (w != null)
            {
                m_buyCard = w;
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("是否购买该气泡"), () =>
                {
                    // The listener is added only after the player confirms, and before w.Buy() is
                    // called, so the reply can reach BuyDecorateResHandle.
                    Messenger<uint>.AddListener("OnBuyDecorateResHandle", BuyDecorateResHandle);
                    w.Buy();
                });
            }
        }

        private void BuyDecorateResHandle(uint code)
        {
            // Removed on the first reply, so each confirmed purchase handles one result.
            Messenger<uint>.RemoveListener("OnBuyDecorateResHandle", BuyDecorateResHandle);
            if (code == 0)
            {
                m_buyCard.Unlock();
                // On code 0 the card is unlocked and the unlock is recorded on the player under
                // this setting's byte value.
                ClientPlayer.Singleton.AddUnlockBeautify((byte)m_type, (ushort)m_buyCard.Config.f_Index);
                m_buyCard = null;
                UIMessageMgr.ShowMessageTipsById("购买成功");
            }
            else
            {
                // Any other code is shown as a tip whose id is the code's decimal text, and
                // m_buyCard stays set.
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }
    }
}
