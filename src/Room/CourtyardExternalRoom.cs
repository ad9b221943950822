using System.Collections.Generic;
using Modules.UI;

namespace Room
{
    /// <summary>
    /// 庭院: the home courtyard outside.
    /// </summary>
    public class CourtyardExternalRoom : RoomBase
    {
        /// <summary>The courtyard's stage (no table names it).</summary>
        public const string StageName = "Courtyard";

        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_courtyard_external_main }; }
        }

        protected override List<ClientData.RoomPlayerData> GetAllRoomPlayers()
        {
            return OwnRoleOnly();
        }

        /// <summary>
        /// The pets a courtyard may keep (t_home_pet's).
        /// </summary>
        public static List<uint> GetThePetCanBeInTheHome()
        {
            List<uint> pets = new List<uint>();
            foreach (Item_t_home_pet config in Config_t_home_pet.Singleton.Array)
            {
                pets.Add(config.f_PetID);
            }
            return pets;
        }

        /// <summary>
        /// The spirits a courtyard may show (t_spirit's).
        /// </summary>
        public static List<uint> GetTheSpritesThatCanBeDisplayedInTheHome()
        {
            List<uint> spirits = new List<uint>();
            foreach (Item_t_spirit config in Config_t_spirit.Singleton.Array)
            {
                spirits.Add(config.f_SpiritID);
            }
            return spirits;
        }
    }
}
