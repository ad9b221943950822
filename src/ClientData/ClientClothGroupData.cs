using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// One saved outfit: its slot, its name, the VIP level that opens it and the clothes it holds
    /// in each place.
    /// </summary>
    public class ClientClothGroupData
    {
        public byte groupID;
        public string groupName = "";
        public uint openVipLevel;
        public Dictionary<ItemCloth_3rdType, ClientItemData> dicCloths = new Dictionary<ItemCloth_3rdType, ClientItemData>();
    }
}
