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

        /// <summary>The city's jump points, by their ids (the stage's "JumpPoint_&lt;id&gt;").</summary>
        public enum eSpiritCityJumpArea : byte
        {
        }

        /// <summary>The jump point's area name, localized under "SpiritCityJumpArea_&lt;id&gt;".</summary>
        public string GetSpiritAreaNameByArea(eSpiritCityJumpArea area)
        {
            return Localization.Get(string.Format("SpiritCityJumpArea_{0}", (byte)area));
        }
    }
}
