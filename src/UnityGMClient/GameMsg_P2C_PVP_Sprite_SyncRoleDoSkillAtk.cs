/*
 * Decodes a server-to-client message carrying two unsigned 32-bit values and a byte. CreateMsg
 * builds an empty instance, and doDecode fills its fields in the order they appear in the buffer.
 */
using System;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace UnityGMClient
{
    public class GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk : GameMsgBase
    {
        public UInt32 m_nRoleID;
        public UInt32 m_nSkillID;
        public Byte m_nPos;

        public GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk() : base(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleDoSkillAtk) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
           // Reads must follow this order: role ID, skill ID, then position. Swapping any of them
           // would assign the bytes to the wrong fields.
           m_nRoleID=DataIn.GetUInt();
			m_nSkillID=DataIn.GetUInt();
			m_nPos=DataIn.GetByte();
        return true;
        }

        public static GameMsgBase CreateMsg() {
            return new GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk();
        }

    }
}
