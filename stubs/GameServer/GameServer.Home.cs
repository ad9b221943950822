// A stand-in for the game's server (see GameServer.cs): the baby, the spirits, the courtyard and
// the aquarium.
using System.Collections.Generic;
using ClientData;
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
        public const uint Code_NoHatchCoin = 1;
        public const uint Code_NoSuchSpirit = 2;
        // The hatch coin item (t_consume's SpriteHatchCoin), of which one hatch takes one.
        public const uint HatchCoinItem = 95;
        // What a hatch gives: t_spirit_hatch's row 1, spirit 1, which comes three stars (made up).
        public const ushort HatchRow = 1;
        public const uint HatchSpirit = 1;
        public const byte HatchStars = 3;
        public const ushort Code_NoSuchHome = 1;
        public const ushort Code_NoSuchPet = 2;
        // eCourtyardRoomState: in one's own courtyard, or in another's.
        public const byte HomeSelfIn = (byte)eCourtyardRoomState.SelfInRoom;
        public const byte HomeOtherIn = (byte)eCourtyardRoomState.OtherOutRoom;
        public const uint Code_NoSuchBaby = 1;
        public const uint BabyFeedValue = 10;
        // t_baby_constant: the growth that makes a baby a child, a child's full vitality.
        public const uint BabyGrowthValue = 10;
        public const uint BabyFullVitality = 100;
        // The baby food (t_item 96, made up), two of which come with a newborn.
        public const uint BabyFoodItem = 96;
        public const uint BabyTravelEnergy = 10;
        // BabyInfo.Stage: unborn, born.
        public const byte BabyUnborn = 0;
        public const byte BabyBornStage = (byte)BabyInfo.Stage.Baby;
        public const byte BabyChildStage = (byte)BabyInfo.Stage.Child;

        // A couple's one baby (made up, unborn at first), by the smaller of the two role ids.
        private readonly Dictionary<uint, BabyInfo> m_Babies = new Dictionary<uint, BabyInfo>();
        private uint m_nNextBabyID = 1;

        public partial class Role
        {
            // The aquarium: two made-up hungry fish from the start, and what was done there.
            public List<FishInfo> Fish;
            public readonly List<FishDailyInfo> FishDaily = new List<FishDailyInfo>();
            public readonly List<SpriteInfo> Spirits = new List<SpriteInfo>();
            public HomeInfo Home;
        }

        partial void RegisterHome()
        {
            // A new role's aquarium, with one fish food to feed it, and one hatch coin (made up);
            // the role's spirits.
            OnRoleData((session, role) =>
            {
                if (role.Fish == null)
                {
                    FishOf(role);
                    GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                    AddItem(role, FishFoodItem, 1, update);
                    AddItem(role, HatchCoinItem, 1, update);
                    Send(session, update);
                }
                PushSpirits(session);
                Send(session, BabiesOf(role));
            });
            RegisterSpirits();
            RegisterBaby();
            RegisterCourtyard();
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

        private void RegisterSpirits()
        {
            On<GameMsg_C2S_Sprite_Hatch>(GameMsgType.MSG_C2S_Sprite_Hatch, GameMsg_C2S_Sprite_Hatch.CreateMsg, (session, request) =>
            {
                uint count = request.m_nHatchType == (byte)ESpriteHatchType.ESpriteHatchType_Once ? 1u : 10u;
                GameMsg_S2C_Sprite_HatchRes res = new GameMsg_S2C_Sprite_HatchRes();
                Item coins = session.Role.Items.Find(i => i.m_nType == HatchCoinItem);
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                if (coins == null || !TakeItem(session.Role, coins.m_nID, count, update))
                {
                    res.m_nRes = Code_NoHatchCoin;
                    Send(session, res);
                    return;
                }
                Send(session, update);
                for (uint i = 0; i < count; i++)
                {
                    session.Role.Spirits.Add(new SpriteInfo { m_strSingleID = session.Role.RoleID + "-" + (session.Role.Spirits.Count + 1), m_nConfigID = HatchSpirit, m_nLevel = 1, m_nStarLevel = HatchStars });
                    res.m_listHatchIDs.Add(HatchRow);
                }
                PushSpirits(session);
                Send(session, res);
            });
            // The spirit named leads; an empty id carries none.
            On<GameMsg_C2S_Sprite_ChangeCarried>(GameMsgType.MSG_C2S_Sprite_ChangeCarried, GameMsg_C2S_Sprite_ChangeCarried.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Sprite_ChangeCarriedRes res = new GameMsg_S2C_Sprite_ChangeCarriedRes { m_strSingleID = request.m_strSingleID };
                if (request.m_strSingleID != "" && !session.Role.Spirits.Exists(s => s.m_strSingleID == request.m_strSingleID))
                {
                    res.m_nResult = Code_NoSuchSpirit;
                }
                else
                {
                    foreach (SpriteInfo spirit in session.Role.Spirits)
                    {
                        spirit.m_nState = (byte)(spirit.m_strSingleID == request.m_strSingleID ? eSpiritState.Leading : eSpiritState.None);
                        spirit.m_nTakeSkillType = (byte)eSpiritSkillType.None;
                    }
                }
                Send(session, res);
            });
            // The carried spirit's skill starts or stops; with none carried it is refused.
            On<GameMsg_C2S_Sprite_UseStarSkill>(GameMsgType.MSG_C2S_Sprite_UseStarSkill, GameMsg_C2S_Sprite_UseStarSkill.CreateMsg, (session, request) =>
            {
                SpriteInfo carried = session.Role.Spirits.Find(s => s.m_nState == (byte)eSpiritState.Leading);
                GameMsg_S2C_Sprite_UseStarSkillRes res = new GameMsg_S2C_Sprite_UseStarSkillRes();
                if (carried == null)
                {
                    res.m_nRes = Code_NoSuchSpirit;
                }
                else
                {
                    carried.m_nTakeSkillType = request.m_bUse ? request.m_nSkillType : (byte)eSpiritSkillType.None;
                    res.m_nSkillType = carried.m_nTakeSkillType;
                }
                Send(session, res);
            });
        }

        private void RegisterCourtyard()
        {
            // The courtyard the player may go into (any role's the server knows), which it then
            // brings them into.
            On<GameMsg_C2S_CheckHomeVisit>(GameMsgType.MSG_C2S_CheckHomeVisit, GameMsg_C2S_CheckHomeVisit.CreateMsg, (session, request) =>
            {
                Role owner = RoleOf(request.m_nRoleID);
                GameMsg_S2C_CheckHomeVisitRes res = new GameMsg_S2C_CheckHomeVisitRes { m_nRoleID = request.m_nRoleID };
                if (owner == null)
                {
                    res.m_nResult = Code_NoSuchHome;
                }
                else
                {
                    Send(session, new GameMsg_S2C_SyncHomeInfo { m_nState = owner == session.Role ? HomeSelfIn : HomeOtherIn, m_HomeInfo = HomeOf(owner) });
                }
                Send(session, res);
            });
            // One of the own courtyard's pets goes on show at a place (0 or 1).
            On<GameMsg_C2S_ChangeHomePetShow>(GameMsgType.MSG_C2S_ChangeHomePetShow, GameMsg_C2S_ChangeHomePetShow.CreateMsg, (session, request) =>
            {
                HomeInfo home = HomeOf(session.Role);
                GameMsg_S2C_ChangeHomePetShowRes res = new GameMsg_S2C_ChangeHomePetShowRes { m_nPos = request.m_nPos, m_nType = request.m_nType };
                if (request.m_nType != 0 && !home.m_mapPet.ContainsKey(request.m_nType))
                {
                    res.m_nResult = Code_NoSuchPet;
                }
                else
                {
                    home.m_mapShowPetType[request.m_nPos] = request.m_nType;
                }
                Send(session, res);
            });
            On<GameMsg_C2S_ChangeHomePetName>(GameMsgType.MSG_C2S_ChangeHomePetName, GameMsg_C2S_ChangeHomePetName.CreateMsg, (session, request) =>
            {
                HomePetInfo pet;
                GameMsg_S2C_ChangeHomePetNameRes res = new GameMsg_S2C_ChangeHomePetNameRes { m_nType = request.m_nType, m_strName = request.m_strName };
                if (HomeOf(session.Role).m_mapPet.TryGetValue(request.m_nType, out pet))
                {
                    pet.m_strName = request.m_strName;
                }
                else
                {
                    res.m_nResult = Code_NoSuchPet;
                }
                Send(session, res);
            });
        }

        /// <summary>The role's courtyard: level 1, open to all, with one pet (t_home_pet's 1, made up).</summary>
        private HomeInfo HomeOf(Role role)
        {
            if (role.Home == null)
            {
                role.Home = new HomeInfo { m_nRoleID = role.RoleID, m_strName = role.Name, m_nLev = 1 };
                role.Home.m_mapPet[1] = new HomePetInfo { m_nTypeID = 1, m_strName = "Pet" };
            }
            return role.Home;
        }

        private void RegisterBaby()
        {
            On<GameMsg_C2S_GetBaby>(GameMsgType.MSG_C2S_GetBaby, GameMsg_C2S_GetBaby.CreateMsg, (session, request) => Send(session, BabiesOf(session.Role)));
            On<GameMsg_C2S_BabyBorn>(GameMsgType.MSG_C2S_BabyBorn, GameMsg_C2S_BabyBorn.CreateMsg, (session, request) =>
            {
                BabyInfo baby = BabyOf(session.Role, request.m_nBabyID);
                GameMsg_S2C_BabyBornRes res = new GameMsg_S2C_BabyBornRes { m_nMsgCode = Code_NoSuchBaby };
                if (baby != null && baby.m_nStage == BabyUnborn)
                {
                    baby.m_nStage = BabyBornStage;
                    res.m_nMsgCode = Code_OK;
                    res.m_baby = baby;
                    GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                    AddItem(session.Role, BabyFoodItem, 2, update);
                    Send(session, update);
                }
                Send(session, res);
            });
            On<GameMsg_C2S_BabyFeed>(GameMsgType.MSG_C2S_BabyFeed, GameMsg_C2S_BabyFeed.CreateMsg, (session, request) =>
            {
                BabyInfo baby = BabyOf(session.Role, request.m_nBabyID);
                GameMsg_S2C_BabyFeedRes res = new GameMsg_S2C_BabyFeedRes { m_nMsgCode = Code_NoSuchBaby, m_nBabyID = request.m_nBabyID };
                Item food = session.Role.Items.Find(i => i.m_nType == request.m_nItemID);
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                if (baby != null && baby.m_nStage != BabyUnborn && (food == null || !TakeItem(session.Role, food.m_nID, request.m_nCount, update)))
                {
                    res.m_nMsgCode = Code_NoFood;
                }
                else if (baby != null && baby.m_nStage != BabyUnborn)
                {
                    Send(session, update);
                    // A baby grows into a child, full of vitality, once its growth is full.
                    baby.m_nValue = System.Math.Min(baby.m_nValue + BabyFeedValue * request.m_nCount, baby.m_nStage == BabyChildStage ? BabyFullVitality : BabyGrowthValue);
                    if (baby.m_nStage == BabyBornStage && baby.m_nValue == BabyGrowthValue)
                    {
                        baby.m_nStage = BabyChildStage;
                        baby.m_nValue = BabyFullVitality;
                    }
                    res.m_nMsgCode = Code_OK;
                    res.m_nTotalValue = baby.m_nValue;
                    res.m_nStage = baby.m_nStage;
                }
                Send(session, res);
            });
            // The trip is told to both parents.
            On<GameMsg_C2S_BabyTravel>(GameMsgType.MSG_C2S_BabyTravel, GameMsg_C2S_BabyTravel.CreateMsg, (session, request) =>
            {
                BabyInfo baby = BabyOf(session.Role, request.m_nBabyID);
                GameMsg_S2C_BabyTravelRes res = new GameMsg_S2C_BabyTravelRes { code = Code_NoSuchBaby, babyId = request.m_nBabyID };
                if (baby == null || baby.m_nStage == BabyUnborn)
                {
                    Send(session, res);
                    return;
                }
                // The trip takes its vitality (t_baby_constant's travel cost) and the things it
                // takes along; it is refused when either falls short.
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                if (baby.m_nValue < BabyTravelEnergy || !request.m_listItem.TrueForAll(type => { Item item = session.Role.Items.Find(i => i.m_nType == type); return item != null && TakeItem(session.Role, item.m_nID, 1, update); }))
                {
                    res.code = Code_NoFood;
                    Send(session, res);
                    return;
                }
                Send(session, update);
                baby.m_nValue -= BabyTravelEnergy;
                res.code = Code_OK;
                res.energy = baby.m_nValue;
                Send(session, res);
                SendTo(session.Role.LoverID, res);
            });
        }

        /// <summary>The couple's babies: one, made up unborn when first asked for; none for a single role.</summary>
        private GameMsg_S2C_GetBabyRes BabiesOf(Role role)
        {
            GameMsg_S2C_GetBabyRes res = new GameMsg_S2C_GetBabyRes();
            if (role.LoverID != 0)
            {
                uint couple = System.Math.Min(role.RoleID, role.LoverID);
                BabyInfo baby;
                if (!m_Babies.TryGetValue(couple, out baby))
                {
                    baby = new BabyInfo { m_nID = m_nNextBabyID++, m_nStage = BabyUnborn };
                    m_Babies[couple] = baby;
                }
                res.m_listBaby[baby.m_nID] = baby;
            }
            return res;
        }

        private BabyInfo BabyOf(Role role, uint babyID)
        {
            BabyInfo baby;
            return BabiesOf(role).m_listBaby.TryGetValue(babyID, out baby) ? baby : null;
        }

        private void PushSpirits(Session session)
        {
            GameMsg_S2C_Sprite_SyncSelfSprites spirits = new GameMsg_S2C_Sprite_SyncSelfSprites();
            spirits.m_listSprites.AddRange(session.Role.Spirits);
            Send(session, spirits);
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
