namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the players the player may invite into the room; its fields
    /// travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetInviteeListRes : GameMsgBase
    {
        public byte m_nType;
        public List<PlayerInviteEnterRoom> m_listPlayer = new List<PlayerInviteEnterRoom>();

        public GameMsg_S2C_GetInviteeListRes() : base(GameMsgType.MSG_S2C_GetInviteeListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUShort((ushort)m_listPlayer.Count);
            foreach (PlayerInviteEnterRoom player in m_listPlayer)
            {
                DataOut.PutUInt(player.roleId);
                DataOut.PutString(player.name);
                DataOut.PutByte((byte)player.sexType);
                DataOut.PutUShort(player.level);
                DataOut.PutUShort(player.vipLv);
                DataOut.PutBool(player.isHideVIP);
                DataOut.PutUShort(player.frameID);
                DataOut.PutByte(player.constellation);
                DataOut.PutString(player.posName);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_listPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PlayerInviteEnterRoom player = new PlayerInviteEnterRoom();
                player.roleId = DataIn.GetUInt();
                player.name = DataIn.GetPerfixString();
                player.sexType = (Sex_Type)DataIn.GetByte();
                player.level = DataIn.GetUShort();
                player.vipLv = DataIn.GetUShort();
                player.isHideVIP = DataIn.GetBool();
                player.frameID = DataIn.GetUShort();
                player.constellation = DataIn.GetByte();
                player.posName = DataIn.GetPerfixString();
                m_listPlayer.Add(player);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInviteeListRes();
        }
    }
}
