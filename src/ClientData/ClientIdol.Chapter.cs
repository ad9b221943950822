namespace ClientData
{
    /// <summary>
    /// The idol road's chapters: how many of a chapter's events there are and how many are done.
    /// </summary>
    public partial class ClientIdol
    {
        public int GetEventCountByID(uint chapterID)
        {
            Item_t_idolroad_chapter config = Config_t_idolroad_chapter.Singleton.GetConfigById(chapterID);
            if (config == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Item_t_idolroad_level level in config.SortedLevelList)
            {
                count += level.EventIDList.Count;
            }
            return count;
        }

        public uint GetFinishedEventCountByID(uint chapterID)
        {
            Item_t_idolroad_chapter config = Config_t_idolroad_chapter.Singleton.GetConfigById(chapterID);
            if (config == null)
            {
                return 0;
            }
            uint count = 0;
            foreach (Item_t_idolroad_level level in config.SortedLevelList)
            {
                foreach (uint eventID in level.EventIDList)
                {
                    if (HasDoneEvent(eventID))
                    {
                        ++count;
                    }
                }
            }
            return count;
        }
    }
}
