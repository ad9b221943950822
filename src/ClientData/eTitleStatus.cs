namespace ClientData
{
    /// <summary>
    /// Where the player stands with a title: not had, ready to activate (its item is in the bag),
    /// or had.
    /// </summary>
    public enum eTitleStatus
    {
        NotGot,
        CanActivate,
        Got,
    }
}
