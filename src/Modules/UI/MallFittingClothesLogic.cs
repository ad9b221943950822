using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 商城试穿: the goods tried on over a model's outfit, one a place. For the player's own sex
    /// the model is the player's, wearing the current cloth group; for the other sex it is that
    /// sex's default model with nothing on. The tried-on goods fill the buy-all or send-all cart.
    /// </summary>
    public class MallFittingClothesLogic
    {
        protected Dictionary<ItemCloth_3rdType, ClientItemData> m_OriginCloths = new Dictionary<ItemCloth_3rdType, ClientItemData>();
        protected Dictionary<ItemCloth_3rdType, ClientGoodsData> m_TryOnGoods = new Dictionary<ItemCloth_3rdType, ClientGoodsData>();
        protected Sex_Type m_Sex;
        protected bool m_WasSelfData;

        public uint modelID;

        /// <summary>True when the fitting is on the player's own model.</summary>
        public bool WasSelfData
        {
            get { return m_WasSelfData; }
        }

        public virtual void InitData(Sex_Type sex)
        {
            m_Sex = sex;
            m_OriginCloths.Clear();
            m_TryOnGoods.Clear();
            RoleInfoData roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            m_WasSelfData = sex == roleInfo.RoleSex;
            if (m_WasSelfData)
            {
                modelID = roleInfo.ModelID;
                foreach (ClientItemData item in CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth())
                {
                    m_OriginCloths[Place(item)] = item;
                }
            }
            else
            {
                modelID = 0;
                foreach (Item_t_default_fashion fashion in Config_t_default_fashion.Singleton.configDic.Values)
                {
                    if (fashion.f_Gender == (byte)sex)
                    {
                        modelID = fashion.f_IndexesId;
                        break;
                    }
                }
            }
        }

        public TryClothType TryOnCloth(ClientGoodsData goods)
        {
            ClientItemData item = goods.ItemData;
            if (item == null || !item.IsEquip())
                return TryClothType.None;
            if (!item.ComparedToSex(m_Sex))
                return TryClothType.Denied;
            if (CheckIsTryOn(goods))
            {
                m_TryOnGoods.Remove(Place(item));
                return TryClothType.TryOff;
            }
            m_TryOnGoods[Place(item)] = goods;
            return TryClothType.TryOn;
        }

        public void TryOffCloth(ClientItemData item)
        {
            ClientGoodsData goods;
            if (m_TryOnGoods.TryGetValue(Place(item), out goods) && goods.ItemID == item.ItemID)
                m_TryOnGoods.Remove(Place(item));
        }

        public bool CheckIsTryOn(ClientGoodsData goods)
        {
            ClientGoodsData tried;
            return goods != null && goods.ItemData != null && m_TryOnGoods.TryGetValue(Place(goods.ItemData), out tried) && tried.ItemID == goods.ItemID;
        }

        /// <summary>Anything tried on changes the look.</summary>
        public bool WhetherToChange()
        {
            return m_TryOnGoods.Count > 0;
        }

        /// <summary>Takes off every tried-on piece.</summary>
        public void RecoverDefaultCloth()
        {
            m_TryOnGoods.Clear();
        }

        public void GetOriginClothItemList(ref List<ClientItemData> list)
        {
            list.AddRange(m_OriginCloths.Values);
        }

        public bool HasLoversCloths(ref uint index)
        {
            foreach (ClientGoodsData goods in m_TryOnGoods.Values)
            {
                index = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(goods.ItemID);
                if (index != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The buy-all cart becomes the tried-on goods that are for sale and not owned; false when
        /// there are none.
        /// </summary>
        public bool SetBuyAllFittingClothesData()
        {
            return FillCart(OpenShoppingCartType.BuyAll, true);
        }

        /// <summary>The send-all cart becomes the tried-on goods that are for sale and can be sent.</summary>
        public bool SetSendAllFittingClothesData()
        {
            return FillCart(OpenShoppingCartType.SendAll, false);
        }

        /// <summary>
        /// True when a tried-on piece is not for sale (for buying, one that is not owned either).
        /// </summary>
        public bool HasNotSaleItem(bool isBuy)
        {
            foreach (ClientGoodsData goods in m_TryOnGoods.Values)
            {
                if (goods.IsNotForSale && !(isBuy && IsOwned(goods)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The worn outfit with the owned tried-on pieces in their places: place → single ID.
        /// </summary>
        public Dictionary<ItemCloth_3rdType, long> GetConvertClothGroupInfo()
        {
            Dictionary<ItemCloth_3rdType, long> cloths = new Dictionary<ItemCloth_3rdType, long>();
            foreach (KeyValuePair<ItemCloth_3rdType, ClientItemData> kv in m_OriginCloths)
            {
                cloths[kv.Key] = kv.Value.SingleID;
            }
            foreach (KeyValuePair<ItemCloth_3rdType, ClientGoodsData> kv in m_TryOnGoods)
            {
                ClientItemData owned = OwnedItem(kv.Value.ItemID);
                if (owned != null)
                    cloths[kv.Key] = owned.SingleID;
            }
            return cloths;
        }

        private bool FillCart(OpenShoppingCartType type, bool isBuy)
        {
            List<ShoppingCart_Goods> cart = ShoppingCartData.Singleton.GetGoodsByType(type);
            cart.Clear();
            foreach (ClientGoodsData goods in m_TryOnGoods.Values)
            {
                if (goods.IsNotForSale || goods.ListPrices.Count == 0)
                    continue;
                if (isBuy ? IsOwned(goods) : !goods.CanGiveaway)
                    continue;
                cart.Add(new ShoppingCart_Goods(goods, goods.FirstPrice.PriceType));
            }
            return cart.Count > 0;
        }

        private bool IsOwned(ClientGoodsData goods)
        {
            return OwnedItem(goods.ItemID) != null;
        }

        /// <summary>The owned piece of an item, in the bag of whoever is fitted; null when none.</summary>
        protected virtual ClientItemData OwnedItem(uint itemID)
        {
            return CSingleton<ClientItem>.Singleton.GetItemByItemID(itemID);
        }

        protected static ItemCloth_3rdType Place(ClientItemData item)
        {
            return (ItemCloth_3rdType)item.GetClothPos();
        }
    }
}
