namespace Polaris.Component.ConfigService
{
    /// <summary>
    /// The item preview's body parts, by cloth slot (f_Type2, ItemCloth_3rdType): which slots frame
    /// the upper or the lower body. WaistBag, Cloak, JunLiBody, Shield and JunLiTrousers are parts
    /// that no cloth of these tables has: numbered after the last slot, no item matches them.
    /// </summary>
    public enum ItemPosition_Emun : ushort
    {
        Head = ClientData.ItemCloth_3rdType.Hair,
        Body = ClientData.ItemCloth_3rdType.Coat,
        Trousers = ClientData.ItemCloth_3rdType.Pants,
        Foot = ClientData.ItemCloth_3rdType.Shoes,
        Shoulder = ClientData.ItemCloth_3rdType.LeftShoulder,
        WaistBag = ClientData.ItemCloth_3rdType.Max + 1,
        Cloak = ClientData.ItemCloth_3rdType.Max + 2,
        JunLiBody = ClientData.ItemCloth_3rdType.Max + 3,
        Shield = ClientData.ItemCloth_3rdType.Max + 4,
        JunLiTrousers = ClientData.ItemCloth_3rdType.Max + 5,
    }
}
