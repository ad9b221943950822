using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using Modules.UI;
using UnityGMClient.Network.Utility;

namespace Room
{
    /// <summary>
    /// 游艇派对: the yacht party, where the NPC dialogue sits the player down on the sky wheel or
    /// in the copter.
    /// </summary>
    public class PartyRoom : RoomBase
    {
        public const string PartyRoomSitDownSkyWheel = "PartyRoomSitDownSkyWheel";
        public const string PartyRoomSitDownCopter = "PartyRoomSitDownCopter";

        /// <summary>No message lists who is in it: the room's info holds the player alone, and
        /// others come as they enter.</summary>
        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            RoomPlayerData self = CSingleton<ClientRoom>.Singleton.GetSelfRoomData();
            List<RoomPlayerData> players = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
            players.Clear();
            players.Add(self);
            return players;
        }

        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common }; }
        }

        protected override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(PartyRoomSitDownSkyWheel, OnSitDownSkyWheel);
            Messenger.AddListener(PartyRoomSitDownCopter, OnSitDownCopter);
        }

        protected override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(PartyRoomSitDownSkyWheel, OnSitDownSkyWheel);
            Messenger.RemoveListener(PartyRoomSitDownCopter, OnSitDownCopter);
        }

        private void OnSitDownSkyWheel()
        {
            SitDown("SkyWheel");
        }

        private void OnSitDownCopter()
        {
            SitDown("Copter");
        }

        /// <summary>The local player sits at the seat of the stage's ride.</summary>
        private void SitDown(string ride)
        {
            if (LocalPlayer == null || !LocalPlayer.IsLoaded)
            {
                return;
            }
            LocalPlayer.roomPlayer.isSitDown = true;
            LocalPlayer.player.transform.parent = StageObject.transform.Find(ride + "/Seat");
            LocalPlayer.player.transform.localPosition = UnityEngine.Vector3.zero;
            LocalPlayer.player.PlayCommonAnim("zuoxia");
        }
    }
}
