namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class BabyTravelPhoto
    {
        public uint photoId;
        public uint photoIndex;
        public byte sex;
        public List<uint> clothsList = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(photoId);
            DataOut.PutUInt(photoIndex);
            DataOut.PutByte(sex);
            DataOut.PutUShort((ushort)clothsList.Count);
            foreach (uint item in clothsList)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            photoId = DataIn.GetUInt();
            photoIndex = DataIn.GetUInt();
            sex = DataIn.GetByte();
            clothsList.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                clothsList.Add(item);
            }
            return true;
        }
    }
}
