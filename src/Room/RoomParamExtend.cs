namespace Room
{
    /// <summary>
    /// A value a kind of room takes on entering, such as a challenge's outcome or an event id.
    /// </summary>
    public class RoomParamExtend
    {
        public object extend;
    }
}
