/*
 * Splits bytes from a NetReadBuffer into frames, builds a message object for each and puts it on
 * CGameClient's msgQueue. A frame is a 2-byte total size that counts itself, then a 2-byte type
 * id, then the body. A factory has to be registered for an id before its frames arrive, either by
 * GameMsgType through AddMsgConstructer or by raw id through AddMsgContructerById for Xlua
 * messages. HandleMsg then decodes frames back to back through deCodeMsg. NetMsgTypeDef holds the
 * 0x100-wide id block of each subsystem.
 */
namespace UnityGMClient.Network
{
	using System.Collections.Generic;
	using UnityGMClient.Network.Utility;


	public class MsgMap
	{
		public delegate GameMsgBase MsgConstruct();


		/// <summary>
		/// 生成Xlua消息体的代理，使用时一定要注意是否包含消息体ID
		/// </summary>
		/// <returns></returns>
		public delegate XLuaGameMsg MsgConstructXlua();


		/// <summary>
		/// Factories keyed by the ushort value of a GameMsgType; registering the same id again
		/// replaces the earlier factory.
		/// </summary>
		protected Dictionary<ushort, MsgConstruct> MsgConsDic = new Dictionary<ushort, MsgConstruct>();


		/// <summary>
		/// Xlua factories by raw id; in deCodeMsg an id found here wins over the same id in
		/// MsgConsDic.
		/// </summary>
		private Dictionary<ushort, MsgConstructXlua> MsgConsDicXlua = new Dictionary<ushort, MsgConstructXlua>();


		public void AddMsgConstructer(GameMsgType msgType, MsgConstruct constructer)
		{
			ushort msgId = (ushort)msgType;
			this.MsgConsDic[msgId] = constructer;
		}


		public void AddMsgContructerById(ushort msgId, MsgConstructXlua constructer)
		{
			this.MsgConsDicXlua[msgId] = constructer;
		}


		/// <summary>
		/// Calls deCodeMsg in a loop until it returns false (too few bytes) or returns true without
		/// moving the position, which would otherwise spin forever.
		/// </summary>
		public void HandleMsg(NetReadBuffer readBuffer)
		{
			while (true)
			{
				int pos = readBuffer.getPostion();
				if (deCodeMsg(readBuffer))
				{
					// 成功了，但是没有读取数据
					if (pos == readBuffer.getPostion())
					{ 
						CSingleton<CTrace>.Singleton.error("DecodeMsg failed. doDecode() can't return true when buffer is not consumed");
						break;
					}
				}
				else
				{
					break;
				}
			}
		}


		/// <summary>
		/// Returns false when fewer than 2 bytes remain or the frame is incomplete; in the second
		/// case it rewinds so the next call rereads the size.
		/// </summary>
		protected virtual bool deCodeMsg(NetReadBuffer readBuffer)
		{
			if (readBuffer.remaining() > 1)
			{
				int startPos = readBuffer.getPostion();
				int msgSize = readBuffer.GetUShort();
				// A size below 4 cannot hold even the size and type fields; true is returned with
				// only the two size bytes consumed.
				if (msgSize < 4 || msgSize > 0xffff)
				{
					// 完全不可能的大小，认为是消息体完整但是解析消息体有问题
					return true;
				}
				// Example: with msgSize 10 the 2 size bytes are already read, so at least 8 more
				// (2 type bytes plus 6 body bytes) must remain.
				if (msgSize - 2 <= readBuffer.remaining())
				{
					// 只处理已接受了整条消息的情况
					ushort msgType = readBuffer.GetUShort();
					CSingleton<CTrace>.Singleton.debug("Receive Message. Message Type = {0},{1}, size : {2}", msgType, ((GameMsgType)msgType).ToString(), msgSize);

					bool isXluaMsg = MsgConsDicXlua.ContainsKey(msgType); 
					if (MsgConsDic.ContainsKey(msgType) || isXluaMsg)
					{
						XLuaGameMsgBase msg = null;

                        if (isXluaMsg)
						{
							msg = MsgConsDicXlua[msgType]();
                        }
						else
						{
							msg = MsgConsDic[msgType]();
                        }
                        
						msg.SetSize(msgSize);
						if (msg.decodeMessage(readBuffer))
						{
							// len counts from before the size field, so a correct decode of a
							// 10-byte frame leaves len at 10; any other value drops the message
							// and jumps to the frame end so the next frame starts aligned.
							var len = readBuffer.getPostion() - startPos;
							if (len != msgSize)
							{
								CSingleton<CTrace>.Singleton.error("handleXQMsg position error, pos = {0}, read pos = {1}, size = {2}, id = {3}", readBuffer.getPostion().ToString(), startPos.ToString(), msgSize.ToString(), msgType.ToString());
								readBuffer.setPostion(startPos + msgSize);
							}
							else
							{
								CSingleton<CGameClient>.Singleton.msgQueue.Enqueue(msg);
							}
						}
						else
						{
							// After a failed decode the position is moved to the frame end, and
							// true is still returned.
							readBuffer.setPostion(startPos + msgSize);
							UnityEngine.Debug.LogError("Decode message failed, Message msgId" + msgType.ToString() + "===>" + msgSize.ToString());
						}
					}
					else
					{
						// Unregistered types are skipped whole by jumping past msgSize bytes, so
						// later frames still decode.
						readBuffer.setPostion(startPos + msgSize);
						UnityEngine.Debug.LogError("Parse message type failed, Message Type" + msgType.ToString());
					}
					return true;
				}
				else
				{
					readBuffer.setPostion(startPos);
				}
			}
			return false;
		}
	}
}

namespace UnityGMClient.Network
{
	using System;

	/// <summary>
	/// Each subsystem owns a 0x100-wide id block, for example 0x1D05 &amp; MSG_SYSTEM_MASK =
	/// 0x1D00, the WORLDTOUR block.
	/// </summary>
	public class NetMsgTypeDef
	{
		public const ushort MSG_TYPE_SYSTEM = 0x0000;

		public const ushort MSG_TYPE_ACCOUNT = 0x0100;

		public const ushort MSG_TYPE_LOGIN = 0x0200;

		public const ushort MSG_TYPE_CHAT = 0x0300;

		public const ushort MSG_TYPE_SERVER = 0x0400;

		public const ushort MSG_TYPE_PLAYER = 0x0500;

		public const ushort MSG_TYPE_QUEST = 0x0600;

		public const ushort MSG_TYPE_ITEM = 0x0700;

		public const ushort MSG_TYPE_FRIEND = 0x0900;

		public const ushort MSG_TYPE_MAIL = 0x1200;

		public const ushort MSG_TYPE_MALL = 0x1300;  //最大值是：13ff

		public const ushort MSG_TYPE_ROOM = 0x1400;

		public const ushort MSG_TYPE_MARRIAGE = 0x1500;

		public const ushort MSG_TYPE_RANKING = 0x1600;

		public const ushort MSG_TYPE_VIP = 0x1800;

		public const ushort MSG_TYPE_CHECKIN = 0x1900;

		public const ushort MSG_TYPE_ACTIVITY = 0x1A00;

		public const ushort MSG_TYPE_DANCEGROUP = 0x1B00;

        public const ushort MSG_TYPE_PERFORM = 0x1C00;

        public const ushort MSG_TYPE_WORLDTOUR = 0x1D00;

        public const ushort MSG_TYPE_PARTY = 0x1F00;

        public const ushort MSG_TYPE_SPRITE = 0x2400;

        public const ushort MSG_TYPE_IDOL = 0x2500;

        public const ushort MSG_TYPE_NEWROOMBROADCAST = 0x2B00;

        public const ushort MSG_TYPE_STARSIGN = 0x2D00;

        public const ushort MSG_TYPE_ACHIEVEMENT = 0x2F00;

        public const ushort MSG_TYPE_BABY = 0x3100;

        public const ushort MSG_BLINDBOX_BEGIN = 0x3200;

        public const ushort MSG_TYPE_ANTIINDULGENCE = 0x3300;

        public const ushort MSG_TYPE_FAMILY = 0x3400;

        public const ushort MSG_TYPE_FISH = 0x3500;

        public const ushort MSG_TYPE_DISCOLOR = 0x3600;

        public const ushort MSG_TYPE_HOME = 0x3700;

        public const ushort MSG_TYPE_PVP = 0x3800;

        public const ushort MSG_TYPE_HOTRENEWAL = 0x3900;

        public const ushort MSG_TYPE_PVP_SERVER = 0x8000;

        public const ushort MSG_TYPE_DANCEPARTY = 0x3A00;
        
        public const ushort MSG_TYPE_MASTER = 0x3B00;

        public const ushort MSG_SYSTEM_MASK = 0xff00;
     }
}
