/// <summary>
/// The kinds of sundry setting (t_sundry): each row names its kind in f_ClassNameType.
/// </summary>
public enum SundryType
{
    ChangeNickNamePrice,
    CreateDGPrice,
}
