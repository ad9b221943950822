/*
 * Defines a server-to-client message with no payload, so its type alone carries the signal.
 */
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace UnityGMClient
{
    public class GameMsg_P2C_PVP_Sprite_SyncStartAtk : GameMsgBase
    {
        public GameMsg_P2C_PVP_Sprite_SyncStartAtk() : base(GameMsgType.MSG_P2C_PVP_Sprite_SyncStartAtk) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
        // Succeeds without reading from the buffer, since there is no body to decode.
        return true;
        }

        public static GameMsgBase CreateMsg() {
            return new GameMsg_P2C_PVP_Sprite_SyncStartAtk();
        }

    }
}
