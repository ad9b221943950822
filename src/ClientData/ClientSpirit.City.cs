using Common;
using Room;

namespace ClientData
{
    /// <summary>
    /// The spirit city room the role is in, if any.
    /// </summary>
    public partial class ClientSpirit
    {
        /// <summary>The room now open when it is the spirit city; else null.</summary>
        public SpiritCityRoom CityRoom
        {
            get { return AppInterface.RoomModule.GetRoom() as SpiritCityRoom; }
        }
    }
}
