namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A role that asks to join the idol group: its idol level and stats, and its player info; its fields travel in the order declared.
    /// </summary>
    public class IdolApplyInfo
    {
        public uint roleId;
        public string name = "";
        public byte sex;
        public ushort idolLevel;
        public uint feel;
        public uint beat;
        public uint technique;
        public uint shape;
        public BasePlayerInfo playerInfo = new BasePlayerInfo();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(roleId);
            DataOut.PutString(name);
            DataOut.PutByte(sex);
            DataOut.PutUShort(idolLevel);
            DataOut.PutUInt(feel);
            DataOut.PutUInt(beat);
            DataOut.PutUInt(technique);
            DataOut.PutUInt(shape);
            playerInfo.doEncode(DataOut);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            roleId = DataIn.GetUInt();
            name = DataIn.GetPerfixString();
            sex = DataIn.GetByte();
            idolLevel = DataIn.GetUShort();
            feel = DataIn.GetUInt();
            beat = DataIn.GetUInt();
            technique = DataIn.GetUInt();
            shape = DataIn.GetUInt();
            playerInfo = new BasePlayerInfo();
            playerInfo.doDecode(DataIn);
            return true;
        }
    }
}
