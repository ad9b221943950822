namespace ClientData
{
    /// <summary>
    /// What the role is busy with, during which it turns away action invitations.
    /// </summary>
    public enum eActionRefuseState : byte
    {
        None = 0,
        Fishing = 1,
    }
}
