namespace ClientData
{
    /// <summary>
    /// One line of the aquarium's record as its window shows it: the day, who (0: nobody), what
    /// (1: collected, 2: fed, 3: starved), which item and how many.
    /// </summary>
    public class FishDayData
    {
        public uint year;
        public uint month;
        public uint day;
        public uint oldroleid;
        public byte action;
        public uint itemid;
        public uint itemnum;
    }
}
