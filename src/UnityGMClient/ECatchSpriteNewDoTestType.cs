namespace UnityGMClient
{
    /// <summary>
    /// Which spirit game a box-opening request belongs to: the wheel of fortune or the spirit's
    /// test; the byte value is what the server reads.
    /// </summary>
    public enum ECatchSpriteNewDoTestType : byte
    {
        ECatchSpriteNewDoTestType_Destiny = 1,
        ECatchSpriteNewDoTestType_DoTest = 2,
    }
}
