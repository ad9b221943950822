using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The own player's decorations (card parts, chat bubbles, show actions): the ones unlocked,
    /// the ones in use, the ones picked in the beautify screens and not yet applied, and the merge
    /// cards that unlocked cards can be exchanged for.
    /// </summary>
    public partial class ClientPlayer
    {
        // In use, as the server has them; and as picked in the screens, applied by UseDecorate.
        public Dictionary<EBeautifySetting, ushort> mineDecorateDic = new Dictionary<EBeautifySetting, ushort>();
        public Dictionary<EBeautifySetting, ushort> mineNewDecorateDic = new Dictionary<EBeautifySetting, ushort>();

        // The unlocked beautify cards (card slots only), and every unlocked decoration by slot.
        public List<uint> unlockedList = new List<uint>();
        private Dictionary<EBeautifySetting, HashSet<uint>> m_UnlockedBeautify = new Dictionary<EBeautifySetting, HashSet<uint>>();

        private Dictionary<uint, ExchangeData> m_AllMerge;

        /// <summary>
        /// The merge cards by exchange id: each with the cards it takes; built from the card table.
        /// </summary>
        public Dictionary<uint, ExchangeData> GetAllMerge
        {
            get
            {
                if (m_AllMerge == null)
                {
                    m_AllMerge = new Dictionary<uint, ExchangeData>();
                    foreach (Item_t_beautify_card merge in Config_t_beautify_card.Singleton.GetMergeCard())
                    {
                        ExchangeData data = new ExchangeData();
                        data.m_MergeId = merge.f_Index;
                        foreach (Item_t_beautify_card card in Config_t_beautify_card.Singleton.GetMergeCardByExchangeId((ushort)merge.f_Exchange))
                        {
                            if (card.f_Type != 5)
                            {
                                data.m_ExchangeConfig.Add(card);
                            }
                        }
                        m_AllMerge[merge.f_Exchange] = data;
                    }
                }
                return m_AllMerge;
            }
        }

        public bool CurIsSelectDefaultBg
        {
            get { return GetCurrDressedUp.m_nBackground == 0; }
        }

        public bool CurIsSelectDefaultTheme
        {
            get { return GetCurrDressedUp.m_nTheme == 0; }
        }

        public bool isUnlock(EBeautifySetting type, uint index)
        {
            HashSet<uint> set;
            return m_UnlockedBeautify.TryGetValue(type, out set) && set.Contains(index);
        }

        public bool isUsed(EBeautifySetting type, uint index)
        {
            ushort used;
            return mineDecorateDic.TryGetValue(type, out used) && used == index;
        }

        public void AddUnlockBeautify(byte type, ushort index)
        {
            EBeautifySetting setting = (EBeautifySetting)type;
            HashSet<uint> set;
            if (!m_UnlockedBeautify.TryGetValue(setting, out set))
            {
                set = new HashSet<uint>();
                m_UnlockedBeautify[setting] = set;
            }
            if (set.Add(index) && setting <= EBeautifySetting.CardMerge)
            {
                unlockedList.Add(index);
            }
        }

        /// <summary>
        /// Buys a decoration; the result code (0: bought) is broadcast as "OnBuyDecorateResHandle",
        /// and the screen unlocks it.
        /// </summary>
        public void BuyDecorate(EBeautifySetting type, uint index)
        {
            Common.AppInterface.ClientHandle.SendMsgBuyBeautify((byte)type, (ushort)index, (GameMsg_S2C_BuyBeautifyRes r) =>
            {
                Messenger<uint>.Broadcast("OnBuyDecorateResHandle", r.m_nResult);
            });
        }

        /// <summary>
        /// Exchanges the cards of a merge for the merge card; on success the merge card is unlocked
        /// and "OnBeautifyExchangeSuc" is broadcast with its id.
        /// </summary>
        public void SendMsgBeautifyExchange(ushort exchangeID)
        {
            Common.AppInterface.ClientHandle.SendMsgBeautifyExchange(exchangeID, (GameMsg_S2C_BeautifyExchangeRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    return;
                }
                AddUnlockBeautify((byte)EBeautifySetting.CardMerge, r.m_nExchangeID);
                Messenger<ushort>.Broadcast("OnBeautifyExchangeSuc", r.m_nExchangeID);
            });
        }

        /// <summary>
        /// Applies the decorations picked in the screens, when they differ from those in use.
        /// </summary>
        public void UseDecorate()
        {
            bool changed = mineNewDecorateDic.Count != mineDecorateDic.Count;
            foreach (KeyValuePair<EBeautifySetting, ushort> kvp in mineNewDecorateDic)
            {
                ushort used;
                if (!mineDecorateDic.TryGetValue(kvp.Key, out used) || used != kvp.Value)
                {
                    changed = true;
                }
            }
            if (!changed)
            {
                return;
            }
            GameMsg_C2S_SetBeautify msg = new GameMsg_C2S_SetBeautify();
            foreach (KeyValuePair<EBeautifySetting, ushort> kvp in mineNewDecorateDic)
            {
                msg.m_mapBeautify[kvp.Key] = kvp.Value;
            }
            Common.AppInterface.ClientHandle.SendMsgSetBeautify(msg, (GameMsg_S2C_SetBeautifyRes r) =>
            {
                mineDecorateDic = new Dictionary<EBeautifySetting, ushort>(msg.m_mapBeautify);
            });
        }
    }
}
