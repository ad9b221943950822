using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 背包试穿: the outfit the player wears (origin, the current cloth group) and the outfit
    /// tried on from it (current), one piece a place. A click on a worn piece takes it off, on
    /// any other piece puts it on in its place.
    /// </summary>
    public class BagFittingClothesLogic
    {
        protected Dictionary<ItemCloth_3rdType, ClientItemData> m_OriginCloths = new Dictionary<ItemCloth_3rdType, ClientItemData>();
        protected Dictionary<ItemCloth_3rdType, ClientItemData> m_CurrentCloths = new Dictionary<ItemCloth_3rdType, ClientItemData>();

        /// <summary>Both outfits become the one the player wears now.</summary>
        public virtual void InitData()
        {
            CleanData();
            foreach (ClientItemData item in CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth())
            {
                m_OriginCloths[Place(item)] = item;
            }
            ResetCurrentCloth();
        }

        public void CleanData()
        {
            m_OriginCloths.Clear();
            m_CurrentCloths.Clear();
        }

        /// <summary>The tried-on outfit goes back to the worn one.</summary>
        public void ResetCurrentCloth()
        {
            m_CurrentCloths = new Dictionary<ItemCloth_3rdType, ClientItemData>(m_OriginCloths);
        }

        public TryClothType TryOnCloth(ClientItemData item)
        {
            if (item == null || !item.IsEquip())
                return TryClothType.None;
            if (!item.ComparedToSex(FittedSex))
                return TryClothType.Denied;
            ItemCloth_3rdType place = Place(item);
            if (IsTryOn(item))
            {
                m_CurrentCloths.Remove(place);
                return TryClothType.TryOff;
            }
            m_CurrentCloths[place] = item;
            return TryClothType.TryOn;
        }

        /// <summary>The sex of whoever is fitted: the player.</summary>
        protected virtual Sex_Type FittedSex
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex; }
        }

        public bool IsTryOn(ClientItemData item)
        {
            ClientItemData worn;
            return item != null && m_CurrentCloths.TryGetValue(Place(item), out worn) && worn.ItemID == item.ItemID;
        }

        /// <summary>Whether this very piece (by its single ID) is the one tried on in its place.</summary>
        public bool IsMagicTryOn(ClientItemData item)
        {
            ClientItemData worn;
            return item != null && m_CurrentCloths.TryGetValue(Place(item), out worn) && worn.SingleID == item.SingleID;
        }

        /// <summary>True when the tried-on outfit is not the worn one.</summary>
        public bool IsChangeByEquiped()
        {
            if (m_CurrentCloths.Count != m_OriginCloths.Count)
                return true;
            foreach (KeyValuePair<ItemCloth_3rdType, ClientItemData> kv in m_CurrentCloths)
            {
                ClientItemData origin;
                if (!m_OriginCloths.TryGetValue(kv.Key, out origin) || origin.SingleID != kv.Value.SingleID)
                    return true;
            }
            return false;
        }

        /// <summary>True when a tried-on piece has run out of time.</summary>
        public bool IsHaveOverdue()
        {
            int now = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            foreach (ClientItemData item in m_CurrentCloths.Values)
            {
                if (!item.IsForever && item.ExpiredTime <= now)
                    return true;
            }
            return false;
        }

        /// <summary>The tried-on piece whose colours can wake (its equip row has an effect); null for none.</summary>
        public ClientItemData CurrentClothCanAwake()
        {
            foreach (ClientItemData item in m_CurrentCloths.Values)
            {
                Item_t_equip equip = Config_t_equip.Singleton.GetConfig(item.ItemID);
                if (equip != null && equip.f_CanEffect != 0)
                    return item;
            }
            return null;
        }

        public bool HasClothInOrigin(ItemCloth_3rdType place)
        {
            return m_OriginCloths.ContainsKey(place);
        }

        /// <summary>
        /// The lovers-cloths index of the first tried-on piece that has one; false when none has.
        /// </summary>
        public bool HasLoversCloths(ref uint index)
        {
            foreach (ClientItemData item in m_CurrentCloths.Values)
            {
                index = Config_t_lovers_intimacy.Singleton.GetLoversClothsIndex(item.ItemID);
                if (index != 0)
                    return true;
            }
            return false;
        }

        public List<ClientItemData> CurrentClothDatas()
        {
            return new List<ClientItemData>(m_CurrentCloths.Values);
        }

        public List<ClientItemData> OriginClothDatas()
        {
            return new List<ClientItemData>(m_OriginCloths.Values);
        }

        /// <summary>The tried-on outfit as a cloth group: place → the piece's single ID.</summary>
        public Dictionary<ItemCloth_3rdType, long> GetConvertClothGroupInfo()
        {
            Dictionary<ItemCloth_3rdType, long> cloths = new Dictionary<ItemCloth_3rdType, long>();
            foreach (KeyValuePair<ItemCloth_3rdType, ClientItemData> kv in m_CurrentCloths)
            {
                cloths[kv.Key] = kv.Value.SingleID;
            }
            return cloths;
        }

        protected static ItemCloth_3rdType Place(ClientItemData item)
        {
            return (ItemCloth_3rdType)item.GetClothPos();
        }
    }
}
