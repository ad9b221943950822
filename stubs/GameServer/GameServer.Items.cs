// A stand-in for the game's server (see GameServer.cs): the mall, the bag and the items.
using UnityGMClient;

namespace GameServer
{
    public partial class GameServer
    {
        partial void RegisterItems()
        {
            OnRoleData(PushOutfitsGiftsAndGoods);
        }

        /// <summary>
        /// What the client keeps of the role's things from the server's pushes: one outfit, worn
        /// and empty; no gifts; the mall's goods (it sells none).
        /// </summary>
        private void PushOutfitsGiftsAndGoods(Session session, Role role)
        {
            GameMsg_S2C_SyncClothGroup groups = new GameMsg_S2C_SyncClothGroup();
            groups.m_listGroup.Add(new ClothGroupInfo());
            Send(session, groups);
            Send(session, new GameMSG_S2C_PushPresentInfo());
            Send(session, new GameMsg_S2C_Mall_Sync());
        }
    }
}
