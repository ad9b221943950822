using System.Collections.Generic;
using ClientData;
using Modules.UI;
using UnityEngine;

namespace Room
{
    /// <summary>
    /// 精灵城: the spirit city, whose stage has jumping points (children "JumpPoint_&lt;id&gt;") to
    /// its areas. It takes the place of the world's windows, as a dance hall room does (the spirit
    /// window's close leaves it and loads the world again).
    /// </summary>
    public class SpiritCityRoom : RoomBase
    {
        public const string JumpPointPrefix = "JumpPoint_";

        /// <summary>The stage's jumping points, by id.</summary>
        public Dictionary<byte, GameObject> JumpingPointObj = new Dictionary<byte, GameObject>();

        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_spirit }; }
        }

        protected override bool TakesTheWorldsPlace
        {
            get { return true; }
        }

        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            return OwnRoleOnly();
        }

        protected override void LoadStageCompleteEx()
        {
            Transform stage = StageObject.transform;
            for (int i = 0; i < stage.childCount; i++)
            {
                Transform child = stage.GetChild(i);
                byte id;
                if (child.name.StartsWith(JumpPointPrefix) && byte.TryParse(child.name.Substring(JumpPointPrefix.Length), out id))
                {
                    JumpingPointObj[id] = child.gameObject;
                }
            }
        }
    }
}
