namespace ClientData
{
    /// <summary>
    /// The rights a group post can hold; each value is the right's bit in the post's rights.
    /// </summary>
    public enum ePosJurisdiction
    {
        KickMember = 3,
        UpdateAnnouncement,
        MaxValue,
    }
}
