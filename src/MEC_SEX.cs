/// <summary>
/// A role's sex as the tables write it; 0 is male, as RoleSex.
/// </summary>
public enum MEC_SEX
{
    Male = 0,
    Female = 1,
}
