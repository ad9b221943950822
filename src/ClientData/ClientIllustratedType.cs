namespace ClientData
{
    /// <summary>
    /// The handbook screens' names for a handbook entry's f_Type (a HandBookType): the clothes
    /// page shows the plain clothes and the zodiac sets; clothes and wings carry ability tags.
    /// </summary>
    public enum ClientIllustratedType : uint
    {
        IT_Default = HandBookType.Cloth,
        IT_Clothing = HandBookType.Cloth,
        IT_Constellation = HandBookType.StarCloth,
        IT_Ornaments = HandBookType.Wing,
    }
}
