/*
 * Routes World Tour server results to callback fields. RegMsgConstruct registers a factory for
 * each of these types on the shared msgMap, so their frames decode instead of being skipped as
 * unknown; it has to run before such frames arrive. ContainsMsgProcesser claims every id in the
 * WORLDTOUR block. DispatchMsg then picks the callback by exact type and casts the message to its
 * class. Callers set the public Action fields to receive results, and a field left null means that
 * type is dropped.
 */
namespace UnityGMClient.Network
{
	using UnityGMClient.Network.Utility;

	public class WorldMsgProgresser : IMsgProcesser
	{
		/// <summary>
		/// One callback per message type, each a plain public delegate field: assigning with =
		/// replaces whatever was set, while += chains several handlers that all run on dispatch.
		/// </summary>
		public System.Action<GameMsg_S2C_WorldTour_GetExchangeListRes> GetExchangeListResHandler;
		public System.Action<GameMsg_S2C_WorldTour_ExchangeRefreshRes> GetExchangeRefreshResHandler;
		public System.Action<GameMsg_S2C_WorldTour_ExchangeRes> GetExchangeResHandler;
		public System.Action<GameMsg_S2C_WorldTour_LightFireworkRes> LightFirworkHandler;
		public System.Action<GameMsg_S2C_WorldTour_UpdateSoulRes> updateSoulResHandler;
		public System.Action<GameMsg_S2C_WorldTour_JigsawRes> WorldTour_JigsawRes;
		public System.Action<GameMsg_S2C_WorldTour_JigsawOpenRes> WorldTour_JigsawOpenRes;
		public System.Action<GameMsg_S2C_WorldTour_JigsawLockRes> WorldTour_JigsawLockRes;
		public System.Action<GameMsg_S2C_WorldTour_GetJigsawDailyRes> WorldTour_GetJigsawDailyRes;
		public System.Action<GameMsg_S2C_WorldTour_JigsawInteractionRes> WorldTour_JigsawInteractionRes;
		public System.Action<GameMsg_S2C_WorldTour_JigsawExchangeRes> WorldTour_JigsawExchangeRes;
		public System.Action<GameMsg_S2C_WorldTour_JigsawSendRes> WorldTour_JigsawSendRes;
		/// <summary>
		/// The fields are independent, so a caller can subscribe to only the results it needs and
		/// leave the rest null.
		/// </summary>
		public System.Action<GameMsg_S2C_WorldTour_GetScenePayRes> WorldTour_GetScenePayRes;
		public System.Action<GameMsg_S2C_WorldTour_UseTicketRes> WorldTour_UseTicketRes;
		public System.Action<GameMsg_S2C_WorldTour_InviteUserRes> WorldTour_InviteUserRes;
		public System.Action<GameMsg_S2C_WorldTour_NotifyInviteUser> WorldTour_NotifyInviteUser;
		public System.Action<GameMsg_S2C_WorldTour_CheckPaySceneRes> WorldTour_CheckPaySceneRes;
		public System.Action<GameMsg_S2C_WorldTour_ParachutingRes> WorldTour_ParachutingRes;
		public System.Action<GameMsg_S2C_WorldTour_ParachutingFinishRes> WorldTour_ParachutingFinishRes;


		/// <summary>
		/// The indexer-based AddMsgConstructer is used, so calling this twice just overwrites the
		/// same entries rather than throwing.
		/// </summary>
		public void RegMsgConstruct()
		{
			// Each CreateMsg is passed as a MsgConstruct delegate; deCodeMsg calls it once per
			// received frame of that type and decodes into whatever it returns.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_GetExchangeListRes, GameMsg_S2C_WorldTour_GetExchangeListRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_ExchangeRefreshRes, GameMsg_S2C_WorldTour_ExchangeRefreshRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_ExchangeRes, GameMsg_S2C_WorldTour_ExchangeRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_LightFireworkRes, GameMsg_S2C_WorldTour_LightFireworkRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_UpdateSoulRes, GameMsg_S2C_WorldTour_UpdateSoulRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawRes, GameMsg_S2C_WorldTour_JigsawRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawOpenRes, GameMsg_S2C_WorldTour_JigsawOpenRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawLockRes, GameMsg_S2C_WorldTour_JigsawLockRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_GetJigsawDailyRes, GameMsg_S2C_WorldTour_GetJigsawDailyRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawInteractionRes, GameMsg_S2C_WorldTour_JigsawInteractionRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawExchangeRes, GameMsg_S2C_WorldTour_JigsawExchangeRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_JigsawSendRes, GameMsg_S2C_WorldTour_JigsawSendRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_GetScenePayRes, GameMsg_S2C_WorldTour_GetScenePayRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_UseTicketRes, GameMsg_S2C_WorldTour_UseTicketRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_InviteUserRes, GameMsg_S2C_WorldTour_InviteUserRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_NotifyInviteUser, GameMsg_S2C_WorldTour_NotifyInviteUser.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_CheckPaySceneRes, GameMsg_S2C_WorldTour_CheckPaySceneRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_ParachutingRes, GameMsg_S2C_WorldTour_ParachutingRes.CreateMsg);
			// These 19 registrations are the same 19 types that DispatchMsg has branches for, in
			// the same order.
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WorldTour_ParachutingFinishRes, GameMsg_S2C_WorldTour_ParachutingFinishRes.CreateMsg);
		}


		/// <summary>
		/// Only the high byte is checked: 0x1D07 &amp; 0xFF00 = 0x1D00 gives true, and 0x1C07 gives
		/// 0x1C00, which is false. An id in the block with no branch in DispatchMsg still returns
		/// true and ends at the warning there.
		/// </summary>
		public bool ContainsMsgProcesser(ushort msgId)
		{
			return (msgId & NetMsgTypeDef.MSG_SYSTEM_MASK) == NetMsgTypeDef.MSG_TYPE_WORLDTOUR;
		}


		/// <summary>
		/// Compares msg.Type against each known type in turn; a matched type runs its callback and
		/// returns.
		/// </summary>
		public void DispatchMsg(GameMsgBase msg)
		{
			// If the callback is null, the branch ends without logging, so a matched type with no
			// handler is dropped silently; only types outside this list reach the warning at the
			// end.
			if (msg.Type == GameMsgType.MSG_S2C_WorldTour_GetExchangeListRes)
			{
				if (GetExchangeListResHandler != null)
				{
					// The as cast gives null when msg is not of the named class, so in that case
					// the callback receives null rather than an exception being thrown.
					GetExchangeListResHandler(msg as GameMsg_S2C_WorldTour_GetExchangeListRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_ExchangeRefreshRes)
			{
				if (GetExchangeRefreshResHandler != null)
				{
					GetExchangeRefreshResHandler(msg as GameMsg_S2C_WorldTour_ExchangeRefreshRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_ExchangeRes)
			{
				if (GetExchangeResHandler != null)
				{
					GetExchangeResHandler(msg as GameMsg_S2C_WorldTour_ExchangeRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_LightFireworkRes)
			{
				if (LightFirworkHandler != null)
				{
					LightFirworkHandler(msg as GameMsg_S2C_WorldTour_LightFireworkRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_UpdateSoulRes)
			{
				if (updateSoulResHandler != null)
				{
					// Exactly one callback invocation happens per message, and an exception thrown
					// by a handler propagates out of DispatchMsg uncaught.
					updateSoulResHandler(msg as GameMsg_S2C_WorldTour_UpdateSoulRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawRes)
			{
				if (WorldTour_JigsawRes != null)
				{
					WorldTour_JigsawRes(msg as GameMsg_S2C_WorldTour_JigsawRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawOpenRes)
			{
				if (WorldTour_JigsawOpenRes != null)
				{
					WorldTour_JigsawOpenRes(msg as GameMsg_S2C_WorldTour_JigsawOpenRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawLockRes)
			{
				if (WorldTour_JigsawLockRes != null)
				{
					WorldTour_JigsawLockRes(msg as GameMsg_S2C_WorldTour_JigsawLockRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_GetJigsawDailyRes)
			{
				if (WorldTour_GetJigsawDailyRes != null)
				{
					WorldTour_GetJigsawDailyRes(msg as GameMsg_S2C_WorldTour_GetJigsawDailyRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawInteractionRes)
			{
				if (WorldTour_JigsawInteractionRes != null)
				{
					WorldTour_JigsawInteractionRes(msg as GameMsg_S2C_WorldTour_JigsawInteractionRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawExchangeRes)
			{
				if (WorldTour_JigsawExchangeRes != null)
				{
					WorldTour_JigsawExchangeRes(msg as GameMsg_S2C_WorldTour_JigsawExchangeRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_JigsawSendRes)
			{
				if (WorldTour_JigsawSendRes != null)
				{
					WorldTour_JigsawSendRes(msg as GameMsg_S2C_WorldTour_JigsawSendRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_GetScenePayRes)
			{
				if (WorldTour_GetScenePayRes != null)
				{
					WorldTour_GetScenePayRes(msg as GameMsg_S2C_WorldTour_GetScenePayRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_UseTicketRes)
			{
				if (WorldTour_UseTicketRes != null)
				{
					WorldTour_UseTicketRes(msg as GameMsg_S2C_WorldTour_UseTicketRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_InviteUserRes)
			{
				if (WorldTour_InviteUserRes != null)
				{
					WorldTour_InviteUserRes(msg as GameMsg_S2C_WorldTour_InviteUserRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_NotifyInviteUser)
			{
				if (WorldTour_NotifyInviteUser != null)
				{
					// NotifyInviteUser reaches this branch the same way as the others, because
					// RegMsgConstruct registered its factory.
					WorldTour_NotifyInviteUser(msg as GameMsg_S2C_WorldTour_NotifyInviteUser);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_CheckPaySceneRes)
			{
				if (WorldTour_CheckPaySceneRes != null)
				{
					WorldTour_CheckPaySceneRes(msg as GameMsg_S2C_WorldTour_CheckPaySceneRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_ParachutingRes)
			{
				if (WorldTour_ParachutingRes != null)
				{
					WorldTour_ParachutingRes(msg as GameMsg_S2C_WorldTour_ParachutingRes);
					return;
				}
			}
			else if (msg.Type == GameMsgType.MSG_S2C_WorldTour_ParachutingFinishRes)
			{
				// This is the last matched branch. Adding a World Tour type needs a factory line
				// in RegMsgConstruct, a field and a branch here. Without the branch it ends in the
				// warning below, and without the factory deCodeMsg skips it.
				if (WorldTour_ParachutingFinishRes != null)
				{
					WorldTour_ParachutingFinishRes(msg as GameMsg_S2C_WorldTour_ParachutingFinishRes);
					return;
				}
			}
			else
			{
				// Reached only for types with no branch above; msg.Type prints its enum name, or
				// the number for a value the enum does not name.
				CSingleton<Network.Utility.CTrace>.Singleton.warn("WorldMsgProgresser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
			}
		}
	}
}
