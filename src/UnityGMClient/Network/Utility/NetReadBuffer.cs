namespace UnityGMClient.Network.Utility
{
    using System;
    using System.Text;

    /// <summary>
    /// Receive buffer: bytes from the socket are appended up to the data end (MaxDataPostion), and
    /// messages are read from the position on, little-endian. A string is a ushort byte count
    /// followed by its UTF-8 bytes.
    /// </summary>
    public class NetReadBuffer
    {
        private byte[] m_Buffer;
        private int m_nPostion;
        private int m_nMaxDataPostion;

        public NetReadBuffer() : this(0x20000)
        {
        }

        public NetReadBuffer(int capacity)
        {
            m_Buffer = new byte[capacity];
        }

        public NetReadBuffer(byte[] data, int length)
        {
            m_Buffer = data;
            m_nMaxDataPostion = length;
        }

        public byte[] GetBuffer()
        {
            return m_Buffer;
        }

        public int capacity()
        {
            return m_Buffer.Length;
        }

        public int getPostion()
        {
            return m_nPostion;
        }

        public void setPostion(int postion)
        {
            m_nPostion = postion;
        }

        public int getMaxDataPostion()
        {
            return m_nMaxDataPostion;
        }

        public void setMaxDataPostion(int postion)
        {
            m_nMaxDataPostion = postion;
        }

        public int remaining()
        {
            return m_nMaxDataPostion - m_nPostion;
        }

        /// <summary>
        /// Moves the unread bytes to the start, so the next receive appends after them.
        /// </summary>
        public void Settle()
        {
            int left = remaining();
            if (left > 0 && m_nPostion > 0)
            {
                Buffer.BlockCopy(m_Buffer, m_nPostion, m_Buffer, 0, left);
            }
            m_nPostion = 0;
            m_nMaxDataPostion = left > 0 ? left : 0;
        }

        private int Take(int size)
        {
            if (remaining() < size)
            {
                throw new IndexOutOfRangeException("NetReadBuffer: read past the data end");
            }
            int pos = m_nPostion;
            m_nPostion += size;
            return pos;
        }

        public byte GetByte()
        {
            return m_Buffer[Take(1)];
        }

        public sbyte GetSByte()
        {
            return (sbyte)m_Buffer[Take(1)];
        }

        public bool GetBool()
        {
            return GetByte() != 0;
        }

        public ushort GetUShort()
        {
            return BitConverter.ToUInt16(m_Buffer, Take(2));
        }

        public short GetShort()
        {
            return BitConverter.ToInt16(m_Buffer, Take(2));
        }

        public uint GetUInt()
        {
            return BitConverter.ToUInt32(m_Buffer, Take(4));
        }

        public int GetInt()
        {
            return BitConverter.ToInt32(m_Buffer, Take(4));
        }

        public ulong GetULong()
        {
            return BitConverter.ToUInt64(m_Buffer, Take(8));
        }

        public long GetLong()
        {
            return BitConverter.ToInt64(m_Buffer, Take(8));
        }

        public float GetFloat()
        {
            return BitConverter.ToSingle(m_Buffer, Take(4));
        }

        public double GetDouble()
        {
            return BitConverter.ToDouble(m_Buffer, Take(8));
        }

        public byte[] GetBytes(int size)
        {
            byte[] data = new byte[size];
            Buffer.BlockCopy(m_Buffer, Take(size), data, 0, size);
            return data;
        }

        public string GetPerfixString()
        {
            int size = GetUShort();
            return Encoding.UTF8.GetString(m_Buffer, Take(size), size);
        }
    }
}
