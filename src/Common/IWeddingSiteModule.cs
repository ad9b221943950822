/*
 * Declares the wedding site module: begin it with room players, end it, and read IsWedding.
 */
using System.Collections.Generic;
using ClientData;
using Modules.UI;

namespace Common
{
    public interface IWeddingSiteModule : IModule
    {
        void BeginWeddingSite(List<RoomPlayerData> playerList);
        void EndWeddingSite();
        bool IsWedding { get; }
    }
}
