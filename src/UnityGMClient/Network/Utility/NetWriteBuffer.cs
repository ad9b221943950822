namespace UnityGMClient.Network.Utility
{
    using System;
    using System.Text;

    /// <summary>
    /// Send buffer, written little-endian in the layout NetReadBuffer reads.
    /// </summary>
    public class NetWriteBuffer
    {
        private byte[] m_Buffer;
        private int m_nPostion;

        public NetWriteBuffer() : this(1024)
        {
        }

        public NetWriteBuffer(int capacity)
        {
            m_Buffer = new byte[capacity];
        }

        public byte[] GetBuffer()
        {
            return m_Buffer;
        }

        public int getPostion()
        {
            return m_nPostion;
        }

        public void Reset()
        {
            m_nPostion = 0;
        }

        private int Reserve(int size)
        {
            if (m_nPostion + size > m_Buffer.Length)
            {
                Array.Resize(ref m_Buffer, Math.Max(m_Buffer.Length * 2, m_nPostion + size));
            }
            int pos = m_nPostion;
            m_nPostion += size;
            return pos;
        }

        private void PutRaw(byte[] data)
        {
            Buffer.BlockCopy(data, 0, m_Buffer, Reserve(data.Length), data.Length);
        }

        public void PutByte(byte value)
        {
            m_Buffer[Reserve(1)] = value;
        }

        public void PutSByte(sbyte value)
        {
            PutByte((byte)value);
        }

        public void PutBool(bool value)
        {
            PutByte(value ? (byte)1 : (byte)0);
        }

        public void PutUShort(ushort value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Overwrites two bytes already written, such as a message's size prefix.
        /// </summary>
        public void PutUShort(int postion, ushort value)
        {
            BitConverter.GetBytes(value).CopyTo(m_Buffer, postion);
        }

        public void PutShort(short value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutUInt(uint value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutInt(int value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutULong(ulong value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutLong(long value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutFloat(float value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutDouble(double value)
        {
            PutRaw(BitConverter.GetBytes(value));
        }

        public void PutBytes(byte[] data)
        {
            PutRaw(data);
        }

        public void PutString(string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value ?? "");
            PutUShort((ushort)data.Length);
            PutRaw(data);
        }
    }
}
