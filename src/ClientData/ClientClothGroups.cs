using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's outfits and the one worn. The clothes of an outfit are items of the bag,
    /// by their single id.
    /// </summary>
    public partial class ClientClothGroups : CSingleton<ClientClothGroups>, IClentDataProcesser
    {
        /// <summary>
        /// Group id that stands for the outfit worn now.
        /// </summary>
        public const byte CurrentGroup = 255;

        private Dictionary<byte, ClientClothGroupData> m_ClothGroups = new Dictionary<byte, ClientClothGroupData>();

        public Dictionary<byte, ClientClothGroupData> ClothGroups
        {
            get { return m_ClothGroups; }
        }

        public byte CurGroupID { get; private set; }

        // The highest outfit slot unlocked; slots unlock in order.
        public byte m_MaxGroupID;

        public void RegisterMessage()
        {
            RegisterRequestMessage();
        }

        public void RemoveMessage()
        {
            RemoveRequestMessage();
        }

        public void ClearData()
        {
            m_ClothGroups.Clear();
            CurGroupID = 0;
            m_MaxGroupID = 0;
        }

        public void Update()
        {
        }

        // The server's outfits and the requests that change them (ClientClothGroups.Requests.cs).
        partial void RegisterRequestMessage();
        partial void RemoveRequestMessage();

        private ClientClothGroupData CurrentGroupData
        {
            get
            {
                ClientClothGroupData data;
                m_ClothGroups.TryGetValue(CurGroupID, out data);
                return data;
            }
        }

        public List<ClientItemData> GetCurrentEquipedCloth()
        {
            ClientClothGroupData data = CurrentGroupData;
            return data != null ? new List<ClientItemData>(data.dicCloths.Values) : new List<ClientItemData>();
        }

        /// <summary>The current group's clothes by slot, as an update of the group sends them.</summary>
        public Dictionary<ItemCloth_3rdType, long> currentEquipedCloth()
        {
            Dictionary<ItemCloth_3rdType, long> cloths = new Dictionary<ItemCloth_3rdType, long>();
            ClientClothGroupData data = CurrentGroupData;
            if (data != null)
            {
                foreach (KeyValuePair<ItemCloth_3rdType, ClientItemData> kv in data.dicCloths)
                {
                    cloths[kv.Key] = kv.Value.SingleID;
                }
            }
            return cloths;
        }

        public List<uint> GetCurrentEquipedClothByID()
        {
            List<uint> ids = new List<uint>();
            foreach (ClientItemData item in GetCurrentEquipedCloth())
            {
                ids.Add(item.ItemID);
            }
            return ids;
        }

        public bool IsInCurrentClothGroup(uint itemID)
        {
            return GetCurrentEquipedCloth().Exists(item => item.ItemID == itemID);
        }

        public bool IsInClothGroups(long singleID)
        {
            foreach (ClientClothGroupData data in m_ClothGroups.Values)
            {
                foreach (ClientItemData item in data.dicCloths.Values)
                {
                    if (item.SingleID == singleID)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The worn outfit with one place changed: the item of that single id put on there, or
        /// the place emptied for single id 0.
        /// </summary>
        public Dictionary<ItemCloth_3rdType, long> GetChangedClothGroupData(long singleID, ItemCloth_3rdType pos)
        {
            Dictionary<ItemCloth_3rdType, long> cloths = new Dictionary<ItemCloth_3rdType, long>();
            ClientClothGroupData data = CurrentGroupData;
            if (data != null)
            {
                foreach (KeyValuePair<ItemCloth_3rdType, ClientItemData> kv in data.dicCloths)
                {
                    cloths[kv.Key] = kv.Value.SingleID;
                }
            }
            if (singleID == 0)
            {
                cloths.Remove(pos);
            }
            else
            {
                cloths[pos] = singleID;
            }
            return cloths;
        }

        /// <summary>
        /// Sets an outfit from the server's place → single id pairs, with the bag's items.
        /// </summary>
        private void SetGroup(byte groupID, string name, Dictionary<ItemCloth_3rdType, long> cloths)
        {
            ClientClothGroupData data;
            if (!m_ClothGroups.TryGetValue(groupID, out data))
            {
                data = new ClientClothGroupData();
                data.groupID = groupID;
                m_ClothGroups.Add(groupID, data);
            }
            if (name != null)
            {
                data.groupName = name;
            }
            data.dicCloths.Clear();
            foreach (KeyValuePair<ItemCloth_3rdType, long> kv in cloths)
            {
                ClientItemData item = CSingleton<ClientItem>.Singleton.GetItemBySingleID(kv.Value);
                if (item != null)
                {
                    data.dicCloths[kv.Key] = item;
                }
            }
        }
    }
}
