/*
 * Forwards Perform-prefixed responses to five caller-assigned Action handlers. RegMsgConstruct
 * puts a CreateMsg factory for each of them in the shared msgMap, ContainsMsgProcesser takes ids
 * whose high byte is 0x1C, and DispatchMsg picks the handler by msg.Type. A handler left null
 * drops its response silently, and any unlisted type only produces a warning.
 */
using System;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network {
    public class StarlightTheatreMsgProgresser : IMsgProcesser {
        /// <summary>
        /// Public fields read at dispatch time, so a handler set after registration still receives
        /// later responses; assigning with = replaces an earlier one.
        /// </summary>
        public Action<GameMsg_S2C_Perform_GetAlbumInfoRes> GetAlbumInfoResHandler;
        public Action<GameMsg_S2C_Perform_GetMusicInfoRes> GetMusicInfoResHandler;
        public Action<GameMsg_S2C_Perform_GetAlbumRewardRes> GetAlbumRewardResHandler;
        public Action<GameMsg_S2C_Perform_GetAssistedRes> GetAssistedResHandler;
        public Action<GameMsg_S2C_Perform_StartMusicRes> StartMusicResHandler;

        /// <summary>
        /// Each registration pairs with a branch in DispatchMsg; a type added here without a branch
        /// falls through to the warning there.
        /// </summary>
        public void RegMsgConstruct() {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Perform_GetAlbumInfoRes, GameMsg_S2C_Perform_GetAlbumInfoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Perform_GetMusicInfoRes, GameMsg_S2C_Perform_GetMusicInfoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Perform_GetAlbumRewardRes, GameMsg_S2C_Perform_GetAlbumRewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Perform_GetAssistedRes, GameMsg_S2C_Perform_GetAssistedRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Perform_StartMusicRes, GameMsg_S2C_Perform_StartMusicRes.CreateMsg);
        }

        /// <summary>
        /// Only the high byte counts: 0x1C05 &amp; 0xff00 = 0x1C00 gives true, while 0x1D05 gives
        /// 0x1D00 and false.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId) {
            //只有这个msgid列表可以用
            uint msg = (uint)(msgId & 0xff00);

            if (msg == 0x1C00) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests the types in order and stops at the first match, casting with as before calling
        /// the handler only when it is set.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg) {
            if (msg.Type == GameMsgType.MSG_S2C_Perform_GetAlbumInfoRes) {
                var getAlbumInfoRes = msg as GameMsg_S2C_Perform_GetAlbumInfoRes;
                if (GetAlbumInfoResHandler != null) {
                    GetAlbumInfoResHandler(getAlbumInfoRes);
                }
            } else if (msg.Type == GameMsgType.MSG_S2C_Perform_GetMusicInfoRes) {
                var getMusicInfoRes = msg as GameMsg_S2C_Perform_GetMusicInfoRes;
                if (GetMusicInfoResHandler != null) {
                    GetMusicInfoResHandler(getMusicInfoRes);
                }
            } else if (msg.Type == GameMsgType.MSG_S2C_Perform_GetAlbumRewardRes) {
                var getAlbumRewardRes = msg as GameMsg_S2C_Perform_GetAlbumRewardRes;
                if (GetAlbumRewardResHandler != null) {
                    GetAlbumRewardResHandler(getAlbumRewardRes);
                }
            } else if (msg.Type == GameMsgType.MSG_S2C_Perform_GetAssistedRes) {
                var getAssistedRes = msg as GameMsg_S2C_Perform_GetAssistedRes;
                if (GetAssistedResHandler != null) {
                    GetAssistedResHandler(getAssistedRes);
                }
            } else if (msg.Type == GameMsgType.MSG_S2C_Perform_StartMusicRes) {
                var startMusicRes = msg as GameMsg_S2C_Perform_StartMusicRes;
                if (StartMusicResHandler != null) {
                    StartMusicResHandler(startMusicRes);
                }
            } else {
                // Unmatched types are logged with Type and MsgId, then ignored.
                CSingleton<CTrace>.Singleton.warn("StarlightTheatreMsgProgresser ingore msg, msg type = {0}, msg id = {1}",
                                                  msg.Type, msg.MsgId);
            }
        }
    }
}
