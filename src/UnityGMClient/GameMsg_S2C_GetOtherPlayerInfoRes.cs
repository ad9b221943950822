namespace UnityGMClient
{
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: another player's profile (null when there is no such player);
    /// its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetOtherPlayerInfoRes : GameMsgBase
    {
        public OtherPlayerInfo m_Info;

        public GameMsg_S2C_GetOtherPlayerInfoRes() : base(GameMsgType.MSG_S2C_GetOtherPlayerInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_Info != null);
            if (m_Info != null)
            {
                Encode(DataOut, m_Info);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Info = DataIn.GetBool() ? Decode(DataIn) : null;
            return true;
        }

        public static void Encode(NetWriteBuffer DataOut, OtherPlayerInfo info)
        {
            DataOut.PutUInt(info.RoleID);
            DataOut.PutString(info.Name);
            DataOut.PutByte((byte)info.RoleSex);
            DataOut.PutByte(info.ModelID);
            DataOut.PutUShort(info.Level);
            DataOut.PutUShort(info.VipLevel);
            DataOut.PutBool(info.IsHideVIP);
            DataOut.PutBool(info.IsOnline);
            DataOut.PutUShort(info.HeadFrame);
            DataOut.PutString(info.Signature);
            DataOut.PutByte(info.Mood);
            DataOut.PutUInt(info.Popularity);
            DataOut.PutUInt(info.Wealth);
            DataOut.PutString(info.BirthDay);
            DataOut.PutString(info.CityName);
            DataOut.PutUInt(info.Theme);
            DataOut.PutUInt(info.Background);
            DataOut.PutUInt(info.CoupleID);
            DataOut.PutUInt(info.CoupleDayData);
            DataOut.PutUInt(info.RingID);
            DataOut.PutUShort((ushort)info.Equip.Count);
            foreach (ClientItemData item in info.Equip)
            {
                DataOut.PutUInt(item.ItemID);
            }
            DataOut.PutUShort((ushort)info.BadgeList.Count);
            foreach (uint badge in info.BadgeList)
            {
                DataOut.PutUInt(badge);
            }
            DataOut.PutUInt(info.DanceGroupID);
            DataOut.PutString(info.DanceGroupName);
            DataOut.PutString(info.Position);
            DataOut.PutBool(info.PresentInfo != null);
            if (info.PresentInfo != null)
            {
                info.PresentInfo.doEncode(DataOut);
            }
            info.BaseInfo.doEncode(DataOut);
            DataOut.PutUShort((ushort)info.ListAchievement.Count);
            foreach (AchievementInfo achievement in info.ListAchievement)
            {
                achievement.doEncode(DataOut);
            }
        }

        public static OtherPlayerInfo Decode(NetReadBuffer DataIn)
        {
            OtherPlayerInfo info = new OtherPlayerInfo();
            info.RoleID = DataIn.GetUInt();
            info.Name = DataIn.GetPerfixString();
            info.RoleSex = (Sex_Type)DataIn.GetByte();
            info.ModelID = DataIn.GetByte();
            info.Level = DataIn.GetUShort();
            info.VipLevel = DataIn.GetUShort();
            info.IsHideVIP = DataIn.GetBool();
            info.IsOnline = DataIn.GetBool();
            info.HeadFrame = DataIn.GetUShort();
            info.Signature = DataIn.GetPerfixString();
            info.Mood = DataIn.GetByte();
            info.Popularity = DataIn.GetUInt();
            info.Wealth = DataIn.GetUInt();
            info.BirthDay = DataIn.GetPerfixString();
            info.CityName = DataIn.GetPerfixString();
            info.Theme = DataIn.GetUInt();
            info.Background = DataIn.GetUInt();
            info.CoupleID = DataIn.GetUInt();
            info.CoupleDayData = DataIn.GetUInt();
            info.RingID = DataIn.GetUInt();
            ushort equips = DataIn.GetUShort();
            for (int i = 0; i < equips; ++i)
            {
                info.Equip.Add(ClientItemData.CreateItem(DataIn.GetUInt()));
            }
            ushort badges = DataIn.GetUShort();
            for (int i = 0; i < badges; ++i)
            {
                info.BadgeList.Add(DataIn.GetUInt());
            }
            info.DanceGroupID = DataIn.GetUInt();
            info.DanceGroupName = DataIn.GetPerfixString();
            info.Position = DataIn.GetPerfixString();
            if (DataIn.GetBool())
            {
                info.PresentInfo = new CRolePresentInfo();
                info.PresentInfo.doDecode(DataIn);
            }
            info.BaseInfo.doDecode(DataIn);
            ushort achievements = DataIn.GetUShort();
            for (int i = 0; i < achievements; ++i)
            {
                AchievementInfo achievement = new AchievementInfo();
                achievement.doDecode(DataIn);
                info.ListAchievement.Add(achievement);
            }
            return info;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOtherPlayerInfoRes();
        }
    }
}
