// A stand-in for the game's server (see GameServer.cs): the baby, the spirits, the courtyard and
// the aquarium.
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        public const ushort Code_NoFood = 1;
        // The fish food item (ClientFish.FoodItemID), of which one feeds one fish.
        public const uint FishFoodItem = 94;
        public const uint FishFullHunger = 100;
        public const uint FishBiteValue = 10;
        public const byte FishActionFeed = 1;

        public partial class Role
        {
            // The aquarium: two made-up hungry fish from the start, and what was done there.
            public List<FishInfo> Fish;
            public readonly List<FishDailyInfo> FishDaily = new List<FishDailyInfo>();
        }

        partial void RegisterHome()
        {
            // A new role's aquarium, with one fish food to feed it (made up).
            OnRoleData((session, role) =>
            {
                if (role.Fish == null)
                {
                    FishOf(role);
                    GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                    AddItem(role, FishFoodItem, 1, update);
                    Send(session, update);
                }
            });
            On<GameMsg_C2S_GetFish>(GameMsgType.MSG_C2S_GetFish, GameMsg_C2S_GetFish.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetFishRes res = new GameMsg_S2C_GetFishRes();
                res.m_listFish.AddRange(FishOf(session.Role));
                Send(session, res);
            });
            On<GameMsg_C2S_Feed>(GameMsgType.MSG_C2S_Feed, GameMsg_C2S_Feed.CreateMsg, FeedFish);
            On<GameMsg_C2S_Eat>(GameMsgType.MSG_C2S_Eat, GameMsg_C2S_Eat.CreateMsg, (session, request) =>
            {
                FishInfo fish = FishOf(RoleOf(request.m_nOwnerID) ?? session.Role).Find(f => f.m_nFishID == request.m_nFishID);
                if (fish != null)
                {
                    fish.m_nHunger += FishBiteValue;
                    Send(session, new GameMsg_S2C_EatRes { m_nOwnerID = request.m_nOwnerID, m_nFishID = request.m_nFishID, m_nAddValue = FishBiteValue });
                }
            });
            On<GameMsg_C2S_Daily>(GameMsgType.MSG_C2S_Daily, GameMsg_C2S_Daily.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Daily res = new GameMsg_S2C_Daily();
                res.m_listDaily.AddRange(session.Role.FishDaily);
                Send(session, res);
            });
            // The made-up fish drop nothing: a collect takes what they hold, none.
            On<GameMsg_C2S_Reward>(GameMsgType.MSG_C2S_Reward, GameMsg_C2S_Reward.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_RewardRes { m_nFishID = request.m_nFishID }));
            On<GameMsg_C2S_RewardAll>(GameMsgType.MSG_C2S_RewardAll, GameMsg_C2S_RewardAll.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_RewardAllRes()));
        }

        private List<FishInfo> FishOf(Role role)
        {
            if (role.Fish == null)
            {
                role.Fish = new List<FishInfo>();
                for (uint type = 1; type <= 2; type++)
                {
                    role.Fish.Add(new FishInfo { m_nFishID = role.RoleID * 10L + type, m_nFishType = type });
                }
            }
            return role.Fish;
        }

        /// <summary>
        /// Food dropped in an aquarium: one food item for a fish that comes to eat it, or one for
        /// each fish named, which are full at once. Too little food is refused.
        /// </summary>
        private void FeedFish(Session session, GameMsg_C2S_Feed request)
        {
            GameMsg_S2C_FeedRes res = new GameMsg_S2C_FeedRes { m_nOwnerID = request.m_nOwnerID };
            res.m_listFishID.AddRange(request.m_listFishID);
            Item food = session.Role.Items.Find(i => i.m_nType == request.m_feed.m_nItemID);
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            if (request.m_feed.m_nItemID != FishFoodItem || food == null || !TakeItem(session.Role, food.m_nID, request.m_feed.m_nCount, update))
            {
                res.m_nResult = Code_NoFood;
                Send(session, res);
                return;
            }
            Send(session, update);
            Role owner = RoleOf(request.m_nOwnerID) ?? session.Role;
            foreach (FishInfo fish in FishOf(owner))
            {
                if (request.m_listFishID.Contains(fish.m_nFishID))
                {
                    fish.m_nHunger = FishFullHunger;
                }
            }
            owner.FishDaily.Add(new FishDailyInfo { m_nTime = (uint)ServerTime(), m_nRoleID = session.Role.RoleID, m_nAction = FishActionFeed, m_nItemID = FishFoodItem, m_nCount = request.m_feed.m_nCount });
            Send(session, res);
        }
    }
}
