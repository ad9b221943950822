using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 宝宝商城试穿: the mall's try-on on a child. For the child's own sex the model is the child,
    /// wearing its clothes; for the other sex it is that sex's default child with nothing on. The
    /// pieces owned are those in the baby bag.
    /// </summary>
    public class BabyMallFittingClothesLogic : MallFittingClothesLogic
    {
        private uint m_BabyID;

        public void SetBabyID(uint babyID)
        {
            m_BabyID = babyID;
        }

        public override void InitData(Sex_Type sex)
        {
            m_Sex = sex;
            m_OriginCloths.Clear();
            m_TryOnGoods.Clear();
            BabyInfo baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_BabyID);
            m_WasSelfData = baby != null && baby.EnumSex == sex;
            if (m_WasSelfData)
            {
                modelID = baby.modelId;
                foreach (long singleID in baby.m_listClothes)
                {
                    ClientItemData item = CSingleton<ClientBaby>.Singleton.GetItemDataBySingleID(singleID);
                    if (item != null)
                        m_OriginCloths[Place(item)] = item;
                }
            }
            else
            {
                modelID = Baby.BabyHouseScene.GetModelID(BabyInfo.Stage.Child, sex);
            }
        }

        protected override ClientItemData OwnedItem(uint itemID)
        {
            foreach (DBBabyItem item in CSingleton<ClientBaby>.Singleton.BabyItems)
            {
                if (item.m_nType == itemID)
                    return item.ItemData;
            }
            return null;
        }
    }
}
