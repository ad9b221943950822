using ClientData;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Baby
{
    /// <summary>
    /// 宝宝背包试穿: the bag's try-on for a child: what it wears is its cloth list, found in the
    /// baby bag, and a piece fits it only for its sex.
    /// </summary>
    public class BabyBagFittingClothesLogic : BagFittingClothesLogic
    {
        private uint m_BabyID;

        public BabyBagFittingClothesLogic(uint babyID)
        {
            m_BabyID = babyID;
        }

        /// <summary>Both outfits become the one the child wears now.</summary>
        public override void InitData()
        {
            CleanData();
            RefreshOriginCloth();
            ResetCurrentCloth();
        }

        /// <summary>
        /// The worn outfit is read again from the child and its bag (after pieces were broken
        /// down); tried-on pieces no longer in the bag come off.
        /// </summary>
        public void RefreshOriginCloth()
        {
            m_OriginCloths.Clear();
            BabyInfo baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_BabyID);
            if (baby != null)
            {
                foreach (long singleID in baby.m_listClothes)
                {
                    ClientItemData item = CSingleton<ClientBaby>.Singleton.GetItemDataBySingleID(singleID);
                    if (item != null)
                        m_OriginCloths[Place(item)] = item;
                }
            }
            foreach (ItemCloth_3rdType place in new System.Collections.Generic.List<ItemCloth_3rdType>(m_CurrentCloths.Keys))
            {
                if (CSingleton<ClientBaby>.Singleton.GetItemDataBySingleID(m_CurrentCloths[place].SingleID) == null)
                    m_CurrentCloths.Remove(place);
            }
        }

        protected override Sex_Type FittedSex
        {
            get { return CSingleton<ClientBaby>.Singleton.GetBabyByID(m_BabyID).EnumSex; }
        }
    }
}
