/*
 * Decodes a one-byte server-to-client message into m_fMp. CreateMsg builds an empty instance,
 * which doDecode then fills from the buffer.
 */
using System;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace UnityGMClient
{
    public class GameMsg_P2C_PVP_Sprite_SyncBossMpChange : GameMsgBase
    {
        public Byte m_fMp;

        public GameMsg_P2C_PVP_Sprite_SyncBossMpChange() : base(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossMpChange) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
           // A single byte is read, so the value is limited to 0 through 255.
           m_fMp=DataIn.GetByte();
        return true;
        }

        public static GameMsgBase CreateMsg() {
            return new GameMsg_P2C_PVP_Sprite_SyncBossMpChange();
        }

    }
}
