using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// A recipe: the item it makes, the materials it takes and the currency it costs besides;
    /// read from a synthesis row, or from a ring's next level (whose price is in gold).
    /// </summary>
    public class ClientFormulaData
    {
        public uint FormulaID;
        public ClientItemData SynthesisItem;
        public List<FormulaNeedData> ListNeed = new List<FormulaNeedData>();
        public uint SynthesisPrices;
        public MallCurrencyType CurrencyType;
        public string unlockTip = "";
        private bool m_Locked;

        /// <summary>
        /// The item and the materials are written "itemID,count[,time]", several joined by '|'.
        /// </summary>
        public ClientFormulaData(Item_t_synthetise config)
        {
            FormulaID = config.f_Formula;
            SynthesisPrices = config.f_CurrencyNum;
            CurrencyType = (MallCurrencyType)config.f_CurrencyType;
            unlockTip = config.f_UnlockDesc;
            m_Locked = config.f_IsLocked != 0;
            List<GameHelper.RewardItem> items = GameHelper.ParseRewards(config.f_SynthetiseItem);
            if (items.Count > 0)
            {
                SynthesisItem = ClientItemData.CreateItem(items[0].ItemID, (uint)items[0].ItemCount, (int)items[0].HoldTime);
            }
            SetNeeds(config.f_MaterialItem);
        }

        public ClientFormulaData(Item_t_marry_ring ring)
        {
            FormulaID = ring.f_IndexID;
            SynthesisPrices = ring.f_GoldOfEnhance;
            CurrencyType = MallCurrencyType.MallCurrencyType_Gold;
            SetNeeds(ring.f_MaterialOfEnhance);
        }

        private void SetNeeds(string materials)
        {
            List<GameHelper.RewardItem> needs = GameHelper.ParseRewards(materials);
            for (int i = 0; i < needs.Count; i++)
            {
                ListNeed.Add(new FormulaNeedData() { NeedID = needs[i].ItemID, NeedCount = (uint)needs[i].ItemCount });
            }
        }

        /// <summary>
        /// Whether the bag holds, outside the worn clothes, every material the recipe takes.
        /// </summary>
        public bool CanSynthesis
        {
            get
            {
                for (int i = 0; i < ListNeed.Count; i++)
                {
                    if (CSingleton<ClientItem>.Singleton.GetUnEquipedItemAllCount(ListNeed[i].NeedID) < ListNeed[i].NeedCount)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool isLocked(BabyInfo babyInfo)
        {
            return m_Locked;
        }
    }
}
