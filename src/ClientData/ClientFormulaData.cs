using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// A synthesis recipe (a row of t_synthetise): the item it makes, the materials it takes and
    /// the currency it costs besides.
    /// </summary>
    public class ClientFormulaData
    {
        public Item_t_synthetise Config;
        public ClientItemData SynthesisItem;
        public List<FormulaNeedData> ListNeed = new List<FormulaNeedData>();

        public uint FormulaID
        {
            get { return Config.f_Formula; }
        }

        public uint SynthesisPrices
        {
            get { return Config.f_CurrencyNum; }
        }

        public MallCurrencyType CurrencyType
        {
            get { return (MallCurrencyType)Config.f_CurrencyType; }
        }

        public string unlockTip
        {
            get { return Config.f_UnlockDesc; }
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
            return Config.f_IsLocked != 0;
        }

        /// <summary>
        /// Reads a recipe row; its item and materials are written "itemID,count[,time]",
        /// several joined by '|'.
        /// </summary>
        public static ClientFormulaData Create(Item_t_synthetise config)
        {
            ClientFormulaData data = new ClientFormulaData();
            data.Config = config;
            List<GameHelper.RewardItem> items = GameHelper.ParseRewards(config.f_SynthetiseItem);
            if (items.Count > 0)
            {
                data.SynthesisItem = ClientItemData.CreateItem(items[0].ItemID, (uint)items[0].ItemCount, (int)items[0].HoldTime);
            }
            List<GameHelper.RewardItem> needs = GameHelper.ParseRewards(config.f_MaterialItem);
            for (int i = 0; i < needs.Count; i++)
            {
                data.ListNeed.Add(new FormulaNeedData() { NeedID = needs[i].ItemID, NeedCount = (uint)needs[i].ItemCount });
            }
            return data;
        }
    }
}
