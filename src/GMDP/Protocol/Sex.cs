namespace GMDP.Protocol
{
    /// <summary>
    /// A role's sex as the protocol sends it (a room player's sextype): male 0, as the room
    /// windows colour a name by it.
    /// </summary>
    public enum Sex
    {
        male = 0,
        female = 1,
    }
}
