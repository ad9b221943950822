/*
 * Routes sprite-related server messages to client handlers held in public delegate fields.
 * RegMsgConstruct hands the shared CGameClient message map one factory per message type.
 * ContainsMsgProcesser claims a message id by its high byte alone. DispatchMsg compares the built
 * message's Type against a chain of constants and calls the matching handler with the message cast
 * to its concrete class. The only state is the set of handler fields, which outside code assigns
 * and DispatchMsg reads on every call; a field left null means that message is dropped without
 * notice, and a Type with no branch is logged as a warning.
 */
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
	/// <summary>
	/// Implements IMsgProcesser for one id range. Adding a message type takes three matching edits:
	/// a registration in RegMsgConstruct, a handler field, and a branch in DispatchMsg that tests
	/// the same GameMsgType constant and casts to the same class the registered CreateMsg builds.
	/// </summary>
	public class SpriteMsgProgresser : IMsgProcesser
	{

		/// <summary>
		/// These 31 fields use delegate types declared on CClientCore, and each is invoked by
		/// exactly one branch of DispatchMsg. Because they are public fields rather than events,
		/// any caller can overwrite them with = and so remove earlier subscribers, while += adds
		/// another target to the multicast delegate.
		/// </summary>
		public CClientCore.PushMsgSpriteSelfSprites onPushMsgSpriteSelfSprites;
		/// <summary>
		/// Read only by the CarrySkillTrigger branch, which is set in the same list as the response
		/// callbacks even though its name starts with onPush.
		/// </summary>
		public CClientCore.PushMsgSpriteCarrySkillTrigger onPushMsgSpriteCarrySkillTrigger;
		public CClientCore.MsgCallbackSpriteSummonRes onSpriteSummonResCallback;
		public CClientCore.MsgCallbackSpriteChangeCarriedRes onSpriteChangeCarriedResCallback;
		public CClientCore.MsgCallbackSpriteChangeNameRes onSpriteChangeNameResCallback;
		public CClientCore.MsgCallbackSpriteFeedingRes onSpriteFeedingResCallback;
		public CClientCore.MsgCallbackSpriteLevelUpRes onSpriteLevelUpResCallback;
		public CClientCore.MsgCallbackSpriteEvolveRes onSpriteEvolveResCallback;
		public CClientCore.MsgCallbackSpriteHatchRes onSpriteHatchResCallback;
		public CClientCore.MsgCallbackSpriteGetExchangeListRes onSpriteGetExchangeListResCallback;
		public CClientCore.MsgCallbackSpriteExchangeRefreshRes onSpriteExchangeRefreshResCallback;
		public CClientCore.MsgCallbackSpriteExchangeUnlockRes onSpriteExchangeUnlockResCallback;
		public CClientCore.MsgCallbackSpriteExchangeRes onSpriteExchangeResCallback;
		public CClientCore.MsgCallbackSpriteGetMagicArrayListRes onSpriteGetMagicArrayListResCallback;
		public CClientCore.MsgCallbackSpriteMagicArrayUnlockRes onSpriteMagicArrayUnlockResCallback;
		public CClientCore.MsgCallbackSpriteMagicArrayReplaceRes onSpriteMagicArrayReplaceResCallback;
		public CClientCore.MsgCallbackSpriteMagicArraySpeedUpRes onSpriteMagicArraySpeedUpResCallback;
		public CClientCore.MsgCallbackSpriteMagicArrayReceiveRes onSpriteMagicArrayReceiveResCallback;
		public CClientCore.MsgCallbackSpriteGetCarrySkillRewardRes onSpriteGetCarrySkillRewardResCallback;
		public CClientCore.MsgCallbackSpriteCatchRes onSpriteCatchResCallback;
		public CClientCore.MsgCallbackSpriteDoSlotMachineRes onSpriteDoSlotMachineCallback;
		public CClientCore.MsgCallbackSpriteDoSportsMeeting onSpriteDoSportsMeetingCallback;
		public CClientCore.MsgCallbackSpriteSportsBettingRes onSpriteSportsBettingCallback;
		public CClientCore.MsgCallbackSpriteDoTest onSpriteDoTestCallback;
		public CClientCore.MsgCallbackSpriteDestinyRandom onSpriteDestinyRandomCallback;
		public CClientCore.MsgCallbackSpriteDestinyOpenBox onSpriteDestinyOpenBoxCallback;
		/// <summary>
		/// The field name is spelled differently from the ChallengeWitchRes message it serves;
		/// search for this exact spelling when wiring the handler.
		/// </summary>
		public CClientCore.MsgCallbackSpriteChallengeWithchRes onSpriteChallengeWithchResCallback;
		public CClientCore.MsgCallbackSpriteUseStarSkill onSpriteUseStarSkillCallback;
		public CClientCore.MsgCallbackSpiritDoNewTest onSpiritDoNewTestCallback;
		public CClientCore.MsgCallbackDoNewTestOpenBox onDoNewTestOpenBoxCallback;
		public CClientCore.MsgCallbackSpriteChangeArea onSpriteChangeAreaCallback;

		/// <summary>
		/// These 17 fields use Action&lt;T&gt; with the concrete message class as T, so a
		/// subscriber gets the typed message without casting. DispatchMsg calls them with ?.Invoke,
		/// which skips a null field the same way the explicit null checks do for the fields above.
		/// </summary>
		public Action<GameMsg_S2C_GetRoleSpriteTeamInfoRes> onGetRoleSpriteTeamInfoRes;
		public Action<GameMsg_S2C_GetOtherSpriteRoleInfoRes> onGetOtherRoleSpriteTeamInfoRes;
		public Action<GameMsg_S2C_BreakRoleRes> onSendBreakRoleRes;
		public Action<GameMsg_S2C_EditSpriteTeamRes> onSendEditSpriteTeamRes;
		public Action<GameMsg_S2C_ChoiceSpriteTeamRes> onSendChoiceSpriteTeamRes;
		public Action<GameMsg_S2C_UseSpriteItemRes> onSendUseSpriteItemRes;
		public Action<GameMsg_S2C_LockSpriteRes> onSendLockSpriteRes;
		public Action<GameMsg_S2C_LearnSpriteSkillRes> onSendLearnSpriteSkillRes;
		public Action<GameMsg_S2C_SpriteSkillUpLevelRes> onSendSpriteSkillUpLevelRes;
		/// <summary>
		/// The reg prefix on this field and the next two does not change how they are called:
		/// DispatchMsg invokes them exactly like the on-prefixed handlers.
		/// </summary>
		public Action<GameMsg_S2C_UpdateSpriteRoleInfo> regPushUpdateSpriteTrainerInfoRes;
		public Action<GameMsg_S2C_Sprite_SyncBreakSkill> regPushSpriteSyncBreakSkillRes;
		public Action<GameMsg_S2C_Sprite_SummonSuc> regPushSpriteSummonSucRes;
		public Action<GameMsg_S2C_GetSpriteRolePowerInfoRes> onSendGetSpriteRolePowerInfoRes;
		public Action<GameMsg_S2C_GetSpriteShopExchangeInfoRes> onGetSpriteShopExchangeInfoRes;
		public Action<GameMsg_S2C_SpriteShopExchangeItemRes> onSpriteShopExchangeItemRes;
		public Action<GameMsg_S2C_SpriteGatherRes> onSendSpiritCityGatherRes;
		public Action<GameMsg_S2C_EndGatherRes> onSendEndSpiritCityGatherRes;

		/// <summary>
		/// Registers a factory for each of the 48 message types this class dispatches, keyed by
		/// GameMsgType in the message map of the CGameClient singleton. It must run before
		/// DispatchMsg can see these messages as their concrete classes, because the cast in each
		/// DispatchMsg branch relies on the object having been built by the matching CreateMsg.
		/// </summary>
		public void RegMsgConstruct()
		{
			// The singleton and its msgMap are fetched again on every line; each call passes a
			// method group, so the map stores a delegate to CreateMsg and not a built message.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_SyncSelfSprites, GameMsg_S2C_Sprite_SyncSelfSprites.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_SummonRes, GameMsg_S2C_Sprite_SummonRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ChangeCarriedRes, GameMsg_S2C_Sprite_ChangeCarriedRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ChangeNameRes, GameMsg_S2C_Sprite_ChangeNameRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_FeedingRes, GameMsg_S2C_Sprite_FeedingRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_LevelUpRes, GameMsg_S2C_Sprite_LevelUpRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_EvolveRes, GameMsg_S2C_Sprite_EvolveRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_HatchRes, GameMsg_S2C_Sprite_HatchRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_GetExchangeListRes, GameMsg_S2C_Sprite_GetExchangeListRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ExchangeRefreshRes, GameMsg_S2C_Sprite_ExchangeRefreshRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ExchangeUnlockRes, GameMsg_S2C_Sprite_ExchangeUnlockRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ExchangeRes, GameMsg_S2C_Sprite_ExchangeRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_GetMagicArrayListRes, GameMsg_S2C_Sprite_GetMagicArrayListRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_MagicArrayUnlockRes, GameMsg_S2C_Sprite_MagicArrayUnlockRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_MagicArrayReplaceRes, GameMsg_S2C_Sprite_MagicArrayReplaceRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_MagicArraySpeedUpRes, GameMsg_S2C_Sprite_MagicArraySpeedUpRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_MagicArrayReceiveRes, GameMsg_S2C_Sprite_MagicArrayReceiveRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_CarrySkillTrigger, GameMsg_S2C_Sprite_CarrySkillTrigger.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_GetCarrySkillRewardRes, GameMsg_S2C_Sprite_GetCarrySkillRewardRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_CatchRes, GameMsg_S2C_Sprite_CatchRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_DoSlotMachineRes, GameMsg_S2C_Sprite_DoSlotMachineRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_DoSportsMeetingRes, GameMsg_S2C_Sprite_DoSportsMeetingRes.CreateMsg);
			// This constant is spelled with a lowercase c, and DispatchMsg tests the same
			// spelling, so a rename has to change both places.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2c_Sprite_SportsBettingRes, GameMsg_S2C_Sprite_SportsBettingRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_DoTestRes, GameMsg_S2C_Sprite_DoTestRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_DestinyRandomRes, GameMsg_S2C_Sprite_DestinyRandomRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_DestinyOpenBoxRes, GameMsg_S2C_Sprite_DestinyOpenBoxRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ChallengeWitchRes, GameMsg_S2C_Sprite_ChallengeWitchRes.CreateMsg);
			// The key is the S2S-prefixed constant while the class is S2C; DispatchMsg pairs them
			// the same way, so the two stay consistent.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2S_Sprite_UseStarSkillRes, GameMsg_S2C_Sprite_UseStarSkillRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_NewDoTestRes, GameMsg_S2C_Sprite_NewDoTestRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_NewDoTestOpenBoxRes, GameMsg_S2C_Sprite_NewDoTestOpenBoxRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_ChangeAreaRes, GameMsg_S2C_Sprite_ChangeAreaRes.CreateMsg);
			// From here on, the registered types are the ones whose handlers are the Action<T>
			// fields.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetRoleSpriteTeamInfoRes, GameMsg_S2C_GetRoleSpriteTeamInfoRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetOtherSpriteRoleInfoRes, GameMsg_S2C_GetOtherSpriteRoleInfoRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_BreakRoleRes, GameMsg_S2C_BreakRoleRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_EditSpriteTeamRes, GameMsg_S2C_EditSpriteTeamRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ChoiceSpriteTeamRes, GameMsg_S2C_ChoiceSpriteTeamRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UseSpriteItemRes, GameMsg_S2C_UseSpriteItemRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_LockSpriteRes, GameMsg_S2C_LockSpriteRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_LearnSpriteSkillRes, GameMsg_S2C_LearnSpriteSkillRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SpriteSkillUpLevelRes, GameMsg_S2C_SpriteSkillUpLevelRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateSpriteRoleInfo, GameMsg_S2C_UpdateSpriteRoleInfo.CreateMsg);
			// The constant has no Sprite_ segment but the class does; the DispatchMsg branch uses
			// this same pairing.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncBreakSkill, GameMsg_S2C_Sprite_SyncBreakSkill.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Sprite_SummonSuc, GameMsg_S2C_Sprite_SummonSuc.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetSpriteRolePowerInfoRes, GameMsg_S2C_GetSpriteRolePowerInfoRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetSpriteShopExchangeInfoRes, GameMsg_S2C_GetSpriteShopExchangeInfoRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SpriteShopExchangeItemRes, GameMsg_S2C_SpriteShopExchangeItemRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SpriteGatherRes, GameMsg_S2C_SpriteGatherRes.CreateMsg);
			// Registration order has no link to branch order in DispatchMsg; the two lists only
			// need to contain the same constants.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_EndGatherRes, GameMsg_S2C_EndGatherRes.CreateMsg);
		}

		/// <summary>
		/// Claims an id by its high byte alone, so all 256 ids from 0x2400 to 0x24FF count as
		/// handled here, whether or not DispatchMsg has a branch for them.
		/// </summary>
		public bool ContainsMsgProcesser(ushort msgId)
		{
			// Masking with 0xFF00 clears the low byte. For example, 0x2413 & 0xFF00 gives 0x2400
			// and returns true, while 0x2513 gives 0x2500 and falls through to false.
			if ((msgId & 0xFF00) == 0x2400)
				return true;
			return false;
		}

		/// <summary>
		/// Walks an if-else chain over msg.Type and stops at the first matching constant, so each
		/// message reaches at most one handler field. msg must not be null, because the first test
		/// reads msg.Type. An exception thrown by a handler propagates to the caller of
		/// DispatchMsg, and with a multicast delegate any later targets are then skipped. Nothing
		/// is returned, so the caller cannot tell a handled message from a dropped one.
		/// </summary>
		public void DispatchMsg(GameMsgBase msg)
		{
			// Each branch casts with as, which yields null instead of throwing when msg is not
			// that class. The handler would then be called with null, so the factory registered
			// for this Type has to build this exact class.
			if (GameMsgType.MSG_S2C_Sprite_SyncSelfSprites == msg.Type) {
				GameMsg_S2C_Sprite_SyncSelfSprites data = msg as GameMsg_S2C_Sprite_SyncSelfSprites;
				// A null field means nothing subscribed, and the message is discarded without a
				// log entry; only an unmatched Type reaches the warning at the end.
				if (null != onPushMsgSpriteSelfSprites)
					onPushMsgSpriteSelfSprites(data);
			} else if (GameMsgType.MSG_S2C_Sprite_SummonRes == msg.Type) {
				GameMsg_S2C_Sprite_SummonRes data = msg as GameMsg_S2C_Sprite_SummonRes;
				if (null != onSpriteSummonResCallback)
					onSpriteSummonResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ChangeCarriedRes == msg.Type) {
				GameMsg_S2C_Sprite_ChangeCarriedRes data = msg as GameMsg_S2C_Sprite_ChangeCarriedRes;
				if (null != onSpriteChangeCarriedResCallback)
					onSpriteChangeCarriedResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ChangeNameRes == msg.Type) {
				GameMsg_S2C_Sprite_ChangeNameRes data = msg as GameMsg_S2C_Sprite_ChangeNameRes;
				if (null != onSpriteChangeNameResCallback)
					onSpriteChangeNameResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_FeedingRes == msg.Type) {
				GameMsg_S2C_Sprite_FeedingRes data = msg as GameMsg_S2C_Sprite_FeedingRes;
				if (null != onSpriteFeedingResCallback)
					onSpriteFeedingResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_LevelUpRes == msg.Type) {
				GameMsg_S2C_Sprite_LevelUpRes data = msg as GameMsg_S2C_Sprite_LevelUpRes;
				if (null != onSpriteLevelUpResCallback)
					onSpriteLevelUpResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_EvolveRes == msg.Type) {
				GameMsg_S2C_Sprite_EvolveRes data = msg as GameMsg_S2C_Sprite_EvolveRes;
				if (null != onSpriteEvolveResCallback)
					onSpriteEvolveResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_HatchRes == msg.Type) {
				GameMsg_S2C_Sprite_HatchRes data = msg as GameMsg_S2C_Sprite_HatchRes;
				if (null != onSpriteHatchResCallback)
					onSpriteHatchResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_GetExchangeListRes == msg.Type) {
				GameMsg_S2C_Sprite_GetExchangeListRes data = msg as GameMsg_S2C_Sprite_GetExchangeListRes;
				if (null != onSpriteGetExchangeListResCallback)
					onSpriteGetExchangeListResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ExchangeRefreshRes == msg.Type) {
				GameMsg_S2C_Sprite_ExchangeRefreshRes data = msg as GameMsg_S2C_Sprite_ExchangeRefreshRes;
				if (null != onSpriteExchangeRefreshResCallback)
					onSpriteExchangeRefreshResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ExchangeUnlockRes == msg.Type) {
				GameMsg_S2C_Sprite_ExchangeUnlockRes data = msg as GameMsg_S2C_Sprite_ExchangeUnlockRes;
				if (null != onSpriteExchangeUnlockResCallback)
					onSpriteExchangeUnlockResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ExchangeRes == msg.Type) {
				GameMsg_S2C_Sprite_ExchangeRes data = msg as GameMsg_S2C_Sprite_ExchangeRes;
				if (null != onSpriteExchangeResCallback)
					onSpriteExchangeResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_GetMagicArrayListRes == msg.Type) {
				GameMsg_S2C_Sprite_GetMagicArrayListRes data = msg as GameMsg_S2C_Sprite_GetMagicArrayListRes;
				if (null != onSpriteGetMagicArrayListResCallback)
					onSpriteGetMagicArrayListResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_MagicArrayUnlockRes == msg.Type) {
				GameMsg_S2C_Sprite_MagicArrayUnlockRes data = msg as GameMsg_S2C_Sprite_MagicArrayUnlockRes;
				if (null != onSpriteMagicArrayUnlockResCallback)
					onSpriteMagicArrayUnlockResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_MagicArrayReplaceRes == msg.Type) {
				GameMsg_S2C_Sprite_MagicArrayReplaceRes data = msg as GameMsg_S2C_Sprite_MagicArrayReplaceRes;
				if (null != onSpriteMagicArrayReplaceResCallback)
					onSpriteMagicArrayReplaceResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_MagicArraySpeedUpRes == msg.Type) {
				GameMsg_S2C_Sprite_MagicArraySpeedUpRes data = msg as GameMsg_S2C_Sprite_MagicArraySpeedUpRes;
				if (null != onSpriteMagicArraySpeedUpResCallback)
					onSpriteMagicArraySpeedUpResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_MagicArrayReceiveRes == msg.Type) {
				GameMsg_S2C_Sprite_MagicArrayReceiveRes data = msg as GameMsg_S2C_Sprite_MagicArrayReceiveRes;
				if (null != onSpriteMagicArrayReceiveResCallback)
					onSpriteMagicArrayReceiveResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_CarrySkillTrigger == msg.Type) {
				GameMsg_S2C_Sprite_CarrySkillTrigger data = msg as GameMsg_S2C_Sprite_CarrySkillTrigger;
				if (null != onPushMsgSpriteCarrySkillTrigger)
					onPushMsgSpriteCarrySkillTrigger(data);
			} else if (GameMsgType.MSG_S2C_Sprite_GetCarrySkillRewardRes == msg.Type) {
				GameMsg_S2C_Sprite_GetCarrySkillRewardRes data = msg as GameMsg_S2C_Sprite_GetCarrySkillRewardRes;
				if (null != onSpriteGetCarrySkillRewardResCallback)
					onSpriteGetCarrySkillRewardResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_CatchRes == msg.Type) {
				GameMsg_S2C_Sprite_CatchRes data = msg as GameMsg_S2C_Sprite_CatchRes;
				if (null != onSpriteCatchResCallback)
					onSpriteCatchResCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_DoSlotMachineRes == msg.Type) {
				GameMsg_S2C_Sprite_DoSlotMachineRes data = msg as GameMsg_S2C_Sprite_DoSlotMachineRes;
				if (null != onSpriteDoSlotMachineCallback)
					onSpriteDoSlotMachineCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_DoSportsMeetingRes == msg.Type) {
				GameMsg_S2C_Sprite_DoSportsMeetingRes data = msg as GameMsg_S2C_Sprite_DoSportsMeetingRes;
				if (null != onSpriteDoSportsMeetingCallback)
					onSpriteDoSportsMeetingCallback(data);
			} else if (GameMsgType.MSG_S2c_Sprite_SportsBettingRes == msg.Type) {
				GameMsg_S2C_Sprite_SportsBettingRes data = msg as GameMsg_S2C_Sprite_SportsBettingRes;
				if (null != onSpriteSportsBettingCallback)
					onSpriteSportsBettingCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_DoTestRes == msg.Type) {
				GameMsg_S2C_Sprite_DoTestRes data = msg as GameMsg_S2C_Sprite_DoTestRes;
				if (null != onSpriteDoTestCallback)
					onSpriteDoTestCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_DestinyRandomRes == msg.Type) {
				GameMsg_S2C_Sprite_DestinyRandomRes data = msg as GameMsg_S2C_Sprite_DestinyRandomRes;
				if (null != onSpriteDestinyRandomCallback)
					onSpriteDestinyRandomCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_DestinyOpenBoxRes == msg.Type) {
				GameMsg_S2C_Sprite_DestinyOpenBoxRes data = msg as GameMsg_S2C_Sprite_DestinyOpenBoxRes;
				if (null != onSpriteDestinyOpenBoxCallback)
					onSpriteDestinyOpenBoxCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ChallengeWitchRes == msg.Type) {
				GameMsg_S2C_Sprite_ChallengeWitchRes data = msg as GameMsg_S2C_Sprite_ChallengeWitchRes;
				if (null != onSpriteChallengeWithchResCallback)
					onSpriteChallengeWithchResCallback(data);
			} else if (GameMsgType.MSG_S2S_Sprite_UseStarSkillRes == msg.Type) {
				GameMsg_S2C_Sprite_UseStarSkillRes data = msg as GameMsg_S2C_Sprite_UseStarSkillRes;
				if (null != onSpriteUseStarSkillCallback)
					onSpriteUseStarSkillCallback(data);
			}else if (GameMsgType.MSG_S2C_Sprite_NewDoTestRes == msg.Type) {
				GameMsg_S2C_Sprite_NewDoTestRes data = msg as GameMsg_S2C_Sprite_NewDoTestRes;
				if (null != onSpiritDoNewTestCallback)
					onSpiritDoNewTestCallback(data);
			}else if (GameMsgType.MSG_S2C_Sprite_NewDoTestOpenBoxRes == msg.Type) {
				GameMsg_S2C_Sprite_NewDoTestOpenBoxRes data = msg as GameMsg_S2C_Sprite_NewDoTestOpenBoxRes;
				if (null != onDoNewTestOpenBoxCallback)
					onDoNewTestOpenBoxCallback(data);
			} else if (GameMsgType.MSG_S2C_Sprite_ChangeAreaRes == msg.Type) {
				GameMsg_S2C_Sprite_ChangeAreaRes data = msg as GameMsg_S2C_Sprite_ChangeAreaRes;
				if (null != onSpriteChangeAreaCallback)
					onSpriteChangeAreaCallback(data);
			} else if (GameMsgType.MSG_S2C_GetRoleSpriteTeamInfoRes == msg.Type)
			{
				// From here the branches use ?.Invoke on the Action<T> fields; the null check and
				// the call are one expression, with the same outcome as the explicit checks above.
				var info = msg as GameMsg_S2C_GetRoleSpriteTeamInfoRes;
				onGetRoleSpriteTeamInfoRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_BreakRoleRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_BreakRoleRes;
				onSendBreakRoleRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_EditSpriteTeamRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_EditSpriteTeamRes;
				onSendEditSpriteTeamRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_ChoiceSpriteTeamRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_ChoiceSpriteTeamRes;
				onSendChoiceSpriteTeamRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_UseSpriteItemRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_UseSpriteItemRes;
				onSendUseSpriteItemRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_LockSpriteRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_LockSpriteRes;
				onSendLockSpriteRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_LearnSpriteSkillRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_LearnSpriteSkillRes;
				onSendLearnSpriteSkillRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_SpriteSkillUpLevelRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_SpriteSkillUpLevelRes;
				onSendSpriteSkillUpLevelRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_UpdateSpriteRoleInfo == msg.Type)
			{
				// The message is UpdateSpriteRoleInfo, but the handler that receives it is the
				// field named for trainer info.
				var info = msg as GameMsg_S2C_UpdateSpriteRoleInfo;
				regPushUpdateSpriteTrainerInfoRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_SyncBreakSkill == msg.Type) {
				// Tests the constant without the Sprite_ segment and casts to the Sprite_ class,
				// the same pairing as its registration.
				var info = msg as GameMsg_S2C_Sprite_SyncBreakSkill;
				regPushSpriteSyncBreakSkillRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_GetSpriteShopExchangeInfoRes == msg.Type) {
				var info = msg as GameMsg_S2C_GetSpriteShopExchangeInfoRes;
				onGetSpriteShopExchangeInfoRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_SpriteShopExchangeItemRes == msg.Type) {
				var info = msg as GameMsg_S2C_SpriteShopExchangeItemRes;
				onSpriteShopExchangeItemRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_SpriteGatherRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_SpriteGatherRes;
				onSendSpiritCityGatherRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_EndGatherRes == msg.Type)
			{
				var info = msg as GameMsg_S2C_EndGatherRes;
				onSendEndSpiritCityGatherRes?.Invoke(info);
			}
			else if (GameMsgType.MSG_S2C_GetOtherSpriteRoleInfoRes == msg.Type)
			{
				// This type is second among the Action registrations but comes near the end of the
				// chain. Branch position only changes how many comparisons run, unless two
				// constants share a value, in which case only the earlier branch would ever run.
				var data = msg as GameMsg_S2C_GetOtherSpriteRoleInfoRes;
				onGetOtherRoleSpriteTeamInfoRes?.Invoke(data);
			}
			else if (GameMsgType.MSG_S2C_Sprite_SummonSuc == msg.Type)
			{
				var data = msg as GameMsg_S2C_Sprite_SummonSuc;
				regPushSpriteSummonSucRes?.Invoke(data);
			}
			else if (GameMsgType.MSG_S2C_GetSpriteRolePowerInfoRes == msg.Type)
			{
				// Last matched branch; any other Type goes on to the warning below.
				var data = msg as GameMsg_S2C_GetSpriteRolePowerInfoRes;
				onSendGetSpriteRolePowerInfoRes?.Invoke(data);
			} else {
				// Reached only when no branch matches msg.Type, for example an id in the claimed
				// 0x24xx range that has no branch. It logs Type and MsgId through the CTrace
				// singleton, and no handler is called.
				CSingleton<CTrace>.Singleton.warn("SpriteMsgProgresser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
			}
		}
	}
}
