namespace ClientData
{
    /// <summary>
    /// The preview screens' names for a cloth's slot (its f_Type2, ItemCloth_3rdType). Weapon, Halo
    /// and Fenshen are slots that no cloth of these tables has: they are numbered after the last
    /// slot, so no item matches them.
    /// </summary>
    public enum ItemType_Type : byte
    {
        Shoes = ItemCloth_3rdType.Shoes,
        Suit = ItemCloth_3rdType.AllBody,
        Wing = ItemCloth_3rdType.Wing,
        Hand = ItemCloth_3rdType.LeftHand,
        Mount = ItemCloth_3rdType.Vehicle,
        Foot = ItemCloth_3rdType.Track,
        Motion1 = ItemCloth_3rdType.Motion_Walk,
        Motion2 = ItemCloth_3rdType.Motion_Run,
        Motion3 = ItemCloth_3rdType.Motion_Fly,
        Weapon = ItemCloth_3rdType.Max + 1,
        Halo = ItemCloth_3rdType.Max + 2,
        Fenshen = ItemCloth_3rdType.Max + 3,
    }
}
