/*
 * Builds one decoration card for each merge-card config entry under a grid and handles the cards'
 * click, use, cancel and buy events. Six slot types (up, down, side, frame, background and merge)
 * each keep one selected card or none. Every selection change is sent to ctrl as a preview through
 * SetDecorate or RemoveDecorate. Use and Cancel write the slot's index into ClientPlayer's
 * mineNewDecorateDic. After each event, ResetCardWidgets redraws the selected and in-use state of
 * every card from the selection fields and that dictionary, and Reset and ResetChanged rebuild the
 * selection from a saved dictionary by replaying clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
	public class UI_DecorateNewCtrl : UI_BaseWidget, UI_DecorateCard.IHandler
	{
        /// <summary>
        /// Preview target: it receives SetDecorate and RemoveDecorate for each slot as cards are
        /// selected, deselected, used or cancelled.
        /// </summary>
        [SerializeField] UI_BeautifyCardNewCtrl ctrl;

        [SerializeField] UI_DecorateCard m_cardTemplate;
        [SerializeField] UIGrid m_Grid;//气泡

        List<EffectAssetItem> m_assets = new List<EffectAssetItem>();

        List<UI_DecorateCard> m_cardWidgets = new List<UI_DecorateCard>();

        /// <summary>
        /// The selected card for each slot type, or null. A card counts as selected only when its
        /// reference equals the field for its type, as IsSelectedCard and ResetCardWidgets compare
        /// it.
        /// </summary>
        UI_DecorateCard m_selectedTopCard;
        UI_DecorateCard m_selectedBottomCard;
        UI_DecorateCard m_selectedLeftCard;
        UI_DecorateCard m_selectedBorderCard;
        UI_DecorateCard m_selectedBgCard;
        UI_DecorateCard m_selectMergeCard;
        /// <summary>
        /// Scratch copies of the slot indexes. SetDefaultCard overwrites them from the dictionary
        /// it is given, and ResetCardWidgets overwrites them from mineNewDecorateDic before each
        /// redraw.
        /// </summary>
        ushort selectedTopIndex;
        ushort selectedBottomIndex;
        ushort selectedLeftIndex;
        ushort selectedBorderIndex;
        ushort selectedBgIndex;
        ushort selectMergeIndex;
        /// <summary>
        /// The card waiting for a purchase reply. It is set when the buy dialog is confirmed and
        /// read by BuyDecorateResHandle.
        /// </summary>
        UI_DecorateCard m_buyCard;

        /// <summary>
        /// Exposes the live card list, which UI_ExchangeCtrl scans to unlock a card after an
        /// exchange.
        /// </summary>
        public List<UI_DecorateCard> AllCard => m_cardWidgets;

        void Awake()
        {
            // One card is created per returned entry, in list order, and named by its position in
            // the list (0, 1, 2...).
            List<Item_t_beautify_card>items = Config_t_beautify_card.Singleton.GetMergeCard();
            for (int i = 0; i < items.Count; i++)
            {
                var config = items[i];

                Transform parent = m_Grid.transform;
                // Every branch leaves parent as the grid, so all cards share one parent. An
                // unrecognized type is only logged, and its card is still created.
                switch (config.f_Type)
                {
                    case 5:
                        parent = m_Grid.transform;
                        break;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        break;
                    default:
                        Debug.Log("Unknown decorate card type: " + config.f_Type);
                        break;
                }

                UI_DecorateCard card = m_cardTemplate.Instantiate(parent);
                card.Init(config, this);
                card.name = i.ToString();
                card.Show = true;
                m_cardWidgets.Add(card);
            }
        }

        /// <summary>
        /// Restores the selection from mineDecorateDic. ResetChanged does the same from
        /// mineNewDecorateDic, which is the dictionary that Use and Cancel write.
        /// </summary>
        public void Reset()
        {
            SetDefaultCard(ClientPlayer.Singleton.mineDecorateDic);
        }

        public void ResetChanged()
        {
            SetDefaultCard(ClientPlayer.Singleton.mineNewDecorateDic);
        }

        /// <summary>
        /// Clears all six selections first, so the replayed OnClick calls below select a card
        /// instead of toggling it off. For each slot it reads the stored index, finds the card with
        /// that type and index, and clicks it, which previews the card through ctrl and selects it.
        /// When no card matches, OnClick gets null and only redraws, so the slot's preview is
        /// removed explicitly. Example: dic maps CardUp to 3, the CardUp card with f_Index 3 is
        /// found and clicked, and ctrl.SetDecorate(CardUp, its config) runs.
        /// </summary>
        private void SetDefaultCard(Dictionary<EBeautifySetting, ushort> dic)
        {
            m_selectedTopCard = null;
            m_selectedBottomCard = null;
            m_selectedLeftCard = null;
            m_selectedBorderCard = null;
            m_selectedBgCard = null;
            m_selectMergeCard = null;

            // A missing key leaves selectedTopIndex at 0, so the search then looks for a CardUp
            // card whose f_Index is 0. The same holds for each slot below.
            dic.TryGetValue(EBeautifySetting.CardUp, out selectedTopIndex);
            var _top = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardUp && w.Config.f_Index == selectedTopIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_top);

            if (_top == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardUp);
            }

            dic.TryGetValue(EBeautifySetting.CardDown, out selectedBottomIndex);
            var _bottom = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardDown && w.Config.f_Index == selectedBottomIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_bottom);

            if (_bottom == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardDown);
            }

            dic.TryGetValue(EBeautifySetting.CardSide, out selectedLeftIndex);
            var _left = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardSide && w.Config.f_Index == selectedLeftIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_left);

            if (_left == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardSide);
            }

            dic.TryGetValue(EBeautifySetting.CardFrame, out selectedBorderIndex);
            var _border = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardFrame && w.Config.f_Index == selectedBorderIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_border);

            if (_border == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardFrame);
            }

            dic.TryGetValue(EBeautifySetting.CardBackground, out selectedBgIndex);
            var _bg = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardBackground && w.Config.f_Index == selectedBgIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_bg);

            if (_bg == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardBackground);
            }

            dic.TryGetValue(EBeautifySetting.CardMerge, out selectMergeIndex);
            var _select = m_cardWidgets.Find(w => w.type == EBeautifySetting.CardMerge && w.Config.f_Index == selectMergeIndex);
            (this as UI_DecorateCard.IHandler).OnClick(_select);

            if (_select == null)
            {
                ctrl.RemoveDecorate(EBeautifySetting.CardMerge);
            }
        }

        /// <summary>
        /// Recomputes both flags for every card. A card is selected when it is the stored selection
        /// for its type. It is in use when its f_Index equals the index saved for that type in
        /// mineNewDecorateDic, which reads as 0 when the key is absent. A card whose type is none
        /// of the six gets false for both.
        /// </summary>
        void ResetCardWidgets()
        {
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardUp, out selectedTopIndex);
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardDown, out selectedBottomIndex);
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardSide, out selectedLeftIndex);
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardFrame, out selectedBorderIndex);
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardBackground, out selectedBgIndex);
            ClientPlayer.Singleton.mineNewDecorateDic.TryGetValue(EBeautifySetting.CardMerge, out selectMergeIndex);

            for (int i = 0; i < m_cardWidgets.Count; i++)
            {
                UI_DecorateCard c = m_cardWidgets[i];

                bool selected = false;
                bool isUsing = false;
                switch (c.type)
                {
                    case EBeautifySetting.CardUp:
                        selected = (m_selectedTopCard == c);
                        isUsing = (selectedTopIndex == c.Config.f_Index);
                        break;
                    case EBeautifySetting.CardDown:
                        selected = (m_selectedBottomCard == c);
                        isUsing = (selectedBottomIndex == c.Config.f_Index);
                        break;
                    case EBeautifySetting.CardSide:
                        selected = (m_selectedLeftCard == c);
                        isUsing = (selectedLeftIndex == c.Config.f_Index);
                        break;
                    case EBeautifySetting.CardFrame:
                        selected = (m_selectedBorderCard == c);
                        isUsing = (selectedBorderIndex == c.Config.f_Index);
                        break;
                    case EBeautifySetting.CardBackground:
                        selected = (m_selectedBgCard == c);
                        isUsing = (selectedBgIndex == c.Config.f_Index);
                        break;
                    case EBeautifySetting.CardMerge:
                        selected = (m_selectMergeCard == c);
                        isUsing = (selectMergeIndex == c.Config.f_Index);
                        break;
                }

                c.Reset(selected, isUsing);
            }
        }

        void OnDestroy()
        {
            for (int i = 0; i < m_assets.Count; i++)
            {
                m_assets[i].Destroy();
            }
        }

        /// <summary>
        /// Makes card the selection for its slot type and replaces whatever card of that type was
        /// selected before. Other slots are untouched, and an unknown type changes nothing.
        /// </summary>
        void InitSelectedCard(UI_DecorateCard card)
        {
            switch (card.type)
            {
                case EBeautifySetting.CardUp:
                    m_selectedTopCard = card;
                    break;
                case EBeautifySetting.CardDown:
                    m_selectedBottomCard = card;
                    break;
                case EBeautifySetting.CardSide:
                    m_selectedLeftCard = card;
                    break;
                case EBeautifySetting.CardFrame:
                    m_selectedBorderCard = card;
                    break;
                case EBeautifySetting.CardBackground:
                    m_selectedBgCard = card;
                    break;
                case EBeautifySetting.CardMerge:
                    m_selectMergeCard = card;
                    break;
            }
        }

        /// <summary>
        /// Clears the slot of the card's type, whichever card of that type was selected.
        /// </summary>
        void RemoveSelectedCard(UI_DecorateCard card)
        {
            switch (card.type)
            {
                case EBeautifySetting.CardUp:
                    m_selectedTopCard = null;
                    break;
                case EBeautifySetting.CardDown:
                    m_selectedBottomCard = null;
                    break;
                case EBeautifySetting.CardSide:
                    m_selectedLeftCard = null;
                    break;
                case EBeautifySetting.CardFrame:
                    m_selectedBorderCard = null;
                    break;
                case EBeautifySetting.CardBackground:
                    m_selectedBgCard = null;
                    break;
                case EBeautifySetting.CardMerge:
                    m_selectMergeCard = null;
                    break;
            }
        }

        /// <summary>
        /// True only when card is the exact instance stored for its type. Unknown types return
        /// false.
        /// </summary>
        bool IsSelectedCard(UI_DecorateCard card)
        {
            switch (card.type)
            {
                case EBeautifySetting.CardUp:
                    return m_selectedTopCard == card;
                case EBeautifySetting.CardDown:
                    return m_selectedBottomCard == card;
                case EBeautifySetting.CardSide:
                    return m_selectedLeftCard == card;
                case EBeautifySetting.CardFrame:
                    return m_selectedBorderCard == card;
                case EBeautifySetting.CardBackground:
                    return m_selectedBgCard == card;
                case EBeautifySetting.CardMerge:
                    return m_selectMergeCard == card;
            }

            return false;
        }
        /// <summary>
        /// Toggles the clicked card. A card that is already selected is deselected and its slot
        /// preview removed. Any other card replaces the slot's selection and is previewed. A null
        /// card goes straight to the redraw, which SetDefaultCard relies on. No player data is
        /// written here.
        /// </summary>
        void UI_DecorateCard.IHandler.OnClick(UI_DecorateCard w)
        {
            if (w != null)
            {
                if (IsSelectedCard(w))
                {
                    ctrl.RemoveDecorate(w.type);
                    RemoveSelectedCard(w);
                }
                else
                {
                    ctrl.SetDecorate(w.type, w.Config);
                    InitSelectedCard(w);
                }
            }

            ResetCardWidgets();
        }

        /// <summary>
        /// Commits the card as the slot's in-use choice in mineNewDecorateDic, then previews and
        /// selects it. f_Index is narrowed to ushort to fit the dictionary's value type.
        /// </summary>
        void UI_DecorateCard.IHandler.Use(UI_DecorateCard w)
        {
            if (w != null)
            {
                ClientPlayer.Singleton.mineNewDecorateDic[w.type] = (ushort)w.Config.f_Index;
                ctrl.SetDecorate(w.type, w.Config);
                InitSelectedCard(w);
            }

            ResetCardWidgets();
        }

        /// <summary>
        /// Stores 0 for the card's slot in mineNewDecorateDic, removes its preview and clears the
        /// slot's selection. The redraw then treats any card of that type with f_Index 0 as in use.
        /// </summary>
        void UI_DecorateCard.IHandler.Cancel(UI_DecorateCard w)
        {
            if (w != null)
            {
                ClientPlayer.Singleton.mineNewDecorateDic[w.type] = 0;
                ctrl.RemoveDecorate(w.type);
                RemoveSelectedCard(w);
            }

            ResetCardWidgets();
        }

        /// <summary>
        /// Asks for confirmation first. Only when the player confirms is the card remembered, the
        /// reply listener registered and the purchase request started through the card.
        /// </summary>
        void UI_DecorateCard.IHandler.Buy(UI_DecorateCard w)
        {
            if (w != null)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("是否购买该气泡"), () =>
                {
                    m_buyCard = w;
                    Messenger<uint>.AddListener("OnBuyDecorateResHandle", BuyDecorateResHandle);
                    w.Buy();
                });
            }
        }

        /// <summary>
        /// Unsubscribes before anything else, so each registration handles one reply. On code 0 the
        /// card is unlocked both on the widget and in ClientPlayer's unlock record, and the pending
        /// card is cleared. Any other code is shown as a tip looked up by its decimal text, and
        /// m_buyCard stays set.
        /// </summary>
        void BuyDecorateResHandle(uint code)
        {
            Messenger<uint>.RemoveListener("OnBuyDecorateResHandle", BuyDecorateResHandle);
            if (code == 0)
            {
                m_buyCard.Unlock();
                ClientPlayer.Singleton.AddUnlockBeautify((byte)m_buyCard.type, (ushort)m_buyCard.Config.f_Index);

                m_buyCard = null;
                UIMessageMgr.ShowMessageTipsById("购买成功");
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById("" + code);
            }
        }
    }
}
