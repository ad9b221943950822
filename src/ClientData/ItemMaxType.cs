namespace ClientData
{
    /// <summary>
    /// The item groups (t_item's f_AssignmentType) that the baby windows list: the baby's items,
    /// the infant's food and the child's food.
    /// </summary>
    public enum ItemMaxType : ushort
    {
        ItemMaxType_baby = 4,
        ItemMaxType_feed_baby = 5,
        ItemMaxType_feed_child = 6,
    }
}
