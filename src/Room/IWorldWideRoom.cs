using System;
using UnityEngine;

namespace Room
{
    /// <summary>
    /// 世界之旅房间: a city of the world tour, whose NPCs the player walks to and speaks with.
    /// </summary>
    public interface IWorldWideRoom
    {
        /// <summary>Walks the player to the NPC, then opens its dialogue.</summary>
        void TrySpeakToNPC(Item_t_world_npc config);

        /// <summary>Walks the player to a point of the stage; onArrived runs there.</summary>
        void TryMoveToPos(Vector3 pos, Action onArrived);

        /// <summary>The NPC of a row, null when the room has none.</summary>
        JapanNPC FindNPC(Item_t_world_npc config);
    }
}
