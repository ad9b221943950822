namespace Modules.UI
{
    /// <summary>
    /// The social window's tabs, in the order of its tab check boxes.
    /// </summary>
    public enum SocietyTagType : byte
    {
        Friend,
        MakingFriend,
        Mail,
        Verift,
    }
}
