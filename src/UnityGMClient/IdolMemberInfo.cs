namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A member of an idol group; its fields travel in the order declared.
    /// </summary>
    public class IdolMemberInfo
    {
        public uint roleId;
        public string name = "";
        public byte sex;
        public ushort idolLevel;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(roleId);
            DataOut.PutString(name);
            DataOut.PutByte(sex);
            DataOut.PutUShort(idolLevel);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            roleId = DataIn.GetUInt();
            name = DataIn.GetPerfixString();
            sex = DataIn.GetByte();
            idolLevel = DataIn.GetUShort();
            return true;
        }
    }
}
