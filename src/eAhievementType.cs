/// <summary>
/// The achievement types under the names of their red points; the same values as AHIEVEMENT_TYPE.
/// </summary>
public enum eAhievementType : uint
{
    CZZL = 0,
    CLZX = 1,
    SJDR = 2,
    WJCQ = 3,
    CFRS = 4,
}
