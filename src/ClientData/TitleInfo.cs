using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A title as the title list shows it: its table row and the server's record of it (null
    /// when the server told nothing of it), and whether it is the row selected.
    /// </summary>
    public class TitleInfo
    {
        public Item_t_title Config;
        public TitleData Data;
        public bool IsSelected;

        public eTitleStatus TitleStatus
        {
            get { return Data != null ? (eTitleStatus)Data.m_nStatus : eTitleStatus.NotGot; }
        }

        public bool IsGot
        {
            get { return TitleStatus == eTitleStatus.Got; }
        }

        public bool IsEquiped
        {
            get { return IsGot && Data.m_bEquiped; }
        }
    }
}
