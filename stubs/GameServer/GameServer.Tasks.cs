// A stand-in for the game's server (see GameServer.cs): tasks, achievements, check-in,
// activities, VIP and recharge, parties.
using UnityGMClient;

namespace GameServer
{
    public partial class GameServer
    {
        partial void RegisterTasks()
        {
            // The role's VIP state: no level, as nothing is paid.
            OnRoleData((session, role) => Send(session, new GameMSG_S2C_UpdateVIPInfo()));
        }
    }
}
