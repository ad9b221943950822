namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's friends, black list and the friend requests waiting;
    /// its fields travel in the order declared. A friend travels as EncodeFriend writes it.
    /// </summary>
    public class GameMsg_S2C_SyncFriendList : GameMsgBase
    {
        public List<FriendInfo> m_listFriend = new List<FriendInfo>();
        public List<FriendInfo> m_listBlack = new List<FriendInfo>();
        public List<FriendInfo> m_listApply = new List<FriendInfo>();

        public GameMsg_S2C_SyncFriendList() : base(GameMsgType.MSG_S2C_SyncFriendList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            EncodeFriends(DataOut, m_listFriend);
            EncodeFriends(DataOut, m_listBlack);
            EncodeFriends(DataOut, m_listApply);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listFriend = DecodeFriends(DataIn);
            m_listBlack = DecodeFriends(DataIn);
            m_listApply = DecodeFriends(DataIn);
            return true;
        }

        private static void EncodeFriends(NetWriteBuffer DataOut, List<FriendInfo> list)
        {
            DataOut.PutUShort((ushort)list.Count);
            foreach (FriendInfo info in list)
            {
                EncodeFriend(DataOut, info);
            }
        }

        private static List<FriendInfo> DecodeFriends(NetReadBuffer DataIn)
        {
            List<FriendInfo> list = new List<FriendInfo>();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                list.Add(DecodeFriend(DataIn));
            }
            return list;
        }

        public static void EncodeFriend(NetWriteBuffer DataOut, FriendInfo info)
        {
            DataOut.PutUInt(info.RoleID);
            DataOut.PutString(info.Name);
            DataOut.PutString(info.Comment);
            DataOut.PutByte((byte)info.Sex);
            DataOut.PutUShort(info.Level);
            DataOut.PutUShort(info.VipLevel);
            DataOut.PutBool(info.IsHideVIP);
            DataOut.PutBool(info.IsOnline);
            DataOut.PutUInt(info.LeftTime);
            DataOut.PutString(info.CityName);
            DataOut.PutByte(info.Constellation);
            DataOut.PutString(info.DGName);
            DataOut.PutUShort(info.frameID);
        }

        public static FriendInfo DecodeFriend(NetReadBuffer DataIn)
        {
            FriendInfo info = new FriendInfo();
            info.RoleID = DataIn.GetUInt();
            info.Name = DataIn.GetPerfixString();
            info.Comment = DataIn.GetPerfixString();
            info.Sex = (Sex_Type)DataIn.GetByte();
            info.Level = DataIn.GetUShort();
            info.VipLevel = DataIn.GetUShort();
            info.IsHideVIP = DataIn.GetBool();
            info.IsOnline = DataIn.GetBool();
            info.LeftTime = DataIn.GetUInt();
            info.CityName = DataIn.GetPerfixString();
            info.Constellation = DataIn.GetByte();
            info.DGName = DataIn.GetPerfixString();
            info.frameID = DataIn.GetUShort();
            return info;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncFriendList();
        }
    }
}
