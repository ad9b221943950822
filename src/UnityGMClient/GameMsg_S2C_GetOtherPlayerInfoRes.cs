namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: another player's profile (null when there is no such player); its
    /// fields travel in the order declared. A profile travels as EncodeInfo writes it, the clothes
    /// worn by item id.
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
                EncodeInfo(DataOut, m_Info);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Info = DataIn.GetBool() ? DecodeInfo(DataIn) : null;
            return true;
        }

        public static void EncodeInfo(NetWriteBuffer DataOut, OtherPlayerInfo info)
        {
            DataOut.PutUInt(info.RoleID);
            DataOut.PutUInt(info.SereverID);
            DataOut.PutString(info.Name);
            DataOut.PutByte((byte)info.RoleSex);
            DataOut.PutByte(info.ModelID);
            DataOut.PutUShort(info.Level);
            DataOut.PutUShort(info.VipLevel);
            DataOut.PutBool(info.IsHideVIP);
            DataOut.PutBool(info.IsOnline);
            DataOut.PutUShort(info.HeadFrame);
            DataOut.PutUShort((ushort)info.Equip.Count);
            foreach (ClientItemData item in info.Equip)
            {
                DataOut.PutUInt(item.ItemID);
            }
            DataOut.PutString(info.Signature);
            DataOut.PutByte(info.Mood);
            DataOut.PutUInt(info.Popularity);
            DataOut.PutUInt(info.Wealth);
            DataOut.PutString(info.BirthDay);
            DataOut.PutString(info.CityName);
            DataOut.PutUInt(info.Theme);
            DataOut.PutUInt(info.Background);
            DataOut.PutUInt(info.DanceGroupID);
            DataOut.PutString(info.DanceGroupName);
            DataOut.PutString(info.Position);
            DataOut.PutUInt(info.CoupleID);
            DataOut.PutUInt(info.CoupleDayData);
            DataOut.PutUInt(info.RingID);
            DataOut.PutBool(info.PresentInfo != null);
            if (info.PresentInfo != null)
            {
                info.PresentInfo.doEncode(DataOut);
            }
        }

        public static OtherPlayerInfo DecodeInfo(NetReadBuffer DataIn)
        {
            OtherPlayerInfo info = new OtherPlayerInfo();
            info.RoleID = DataIn.GetUInt();
            info.SereverID = DataIn.GetUInt();
            info.Name = DataIn.GetPerfixString();
            info.RoleSex = (Sex_Type)DataIn.GetByte();
            info.ModelID = DataIn.GetByte();
            info.Level = DataIn.GetUShort();
            info.VipLevel = DataIn.GetUShort();
            info.IsHideVIP = DataIn.GetBool();
            info.IsOnline = DataIn.GetBool();
            info.HeadFrame = DataIn.GetUShort();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ClientItemData item = ClientItemData.CreateItem(DataIn.GetUInt());
                if (item != null)
                {
                    info.Equip.Add(item);
                }
            }
            info.Signature = DataIn.GetPerfixString();
            info.Mood = DataIn.GetByte();
            info.Popularity = DataIn.GetUInt();
            info.Wealth = DataIn.GetUInt();
            info.BirthDay = DataIn.GetPerfixString();
            info.CityName = DataIn.GetPerfixString();
            info.Theme = DataIn.GetUInt();
            info.Background = DataIn.GetUInt();
            info.DanceGroupID = DataIn.GetUInt();
            info.DanceGroupName = DataIn.GetPerfixString();
            info.Position = DataIn.GetPerfixString();
            info.CoupleID = DataIn.GetUInt();
            info.CoupleDayData = DataIn.GetUInt();
            info.RingID = DataIn.GetUInt();
            if (DataIn.GetBool())
            {
                info.PresentInfo = new CRolePresentInfo();
                info.PresentInfo.doDecode(DataIn);
            }
            return info;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOtherPlayerInfoRes();
        }
    }
}
