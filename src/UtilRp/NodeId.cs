namespace UtilRp
{
    /// <summary>
    /// The ids of the badge tree's nodes; None is "no parent".
    /// </summary>
    public enum NodeId
    {
        None = 0,
    }
}
