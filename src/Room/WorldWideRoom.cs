using System;
using System.Collections.Generic;
using ClientData;
using Modules.UI;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Room
{
    /// <summary>
    /// 世界之旅: a city of the world tour, Hawaii or Japan, with the NPCs of its scene standing in
    /// a row at its back; speaking with one walks the player up to it first.
    /// </summary>
    public class WorldWideRoom : RoomBase, IWorldWideRoom
    {
        /// <summary>How close, in metres, the player stands to speak with an NPC.</summary>
        public const float SpeakDistance = 1.5f;

        private Dictionary<uint, JapanNPC> m_NPCs = new Dictionary<uint, JapanNPC>();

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
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_world }; }
        }

        protected override void LoadStageCompleteEx()
        {
            List<Item_t_world_npc> npcs = Config_t_world_npc.Singleton.GetWorldNpcListByScene(m_Param.m_StageID);
            for (int i = 0; i < npcs.Count; i++)
            {
                GameObject go = new GameObject("NPC_" + npcs[i].f_NpcID);
                go.transform.parent = StageObject.transform;
                go.transform.localPosition = new Vector3((i - (npcs.Count - 1) / 2f) * 3f, 0f, 10f);
                JapanNPC npc = go.AddComponent<JapanNPC>();
                npc.Config = npcs[i];
                m_NPCs[npcs[i].f_NpcID] = npc;
            }
        }

        public JapanNPC FindNPC(Item_t_world_npc config)
        {
            JapanNPC npc;
            m_NPCs.TryGetValue(config.f_NpcID, out npc);
            return npc;
        }

        public void TryMoveToPos(Vector3 pos, Action onArrived)
        {
            if (LocalPlayer != null && LocalPlayer.IsLoaded)
            {
                LocalPlayer.MoveTo(StageObject.transform.InverseTransformPoint(pos), onArrived);
            }
        }

        public void TrySpeakToNPC(Item_t_world_npc config)
        {
            JapanNPC npc = FindNPC(config);
            if (npc == null)
            {
                return;
            }
            Vector3 before = npc.transform.position - npc.transform.forward * SpeakDistance;
            TryMoveToPos(before, () =>
            {
                npc.OnSpeakStart();
                UIManager.ShowUISync(UIFlag.ui_npc_dialog, config);
            });
        }
    }
}
