using System.Security.Cryptography;

namespace SeldaLor.Utilities
{
    /// <summary>
    /// The MD5 hash that the sign-in, registration and purchase reports sign with, as a
    /// HashAlgorithm; the digest itself is the platform's MD5.
    /// </summary>
    public class MD5Managed : HashAlgorithm
    {
        private readonly MD5 m_Md5 = MD5.Create();

        public MD5Managed()
        {
            HashSizeValue = 128;
        }

        public override void Initialize()
        {
            m_Md5.Initialize();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            m_Md5.TransformBlock(array, ibStart, cbSize, null, 0);
        }

        protected override byte[] HashFinal()
        {
            m_Md5.TransformFinalBlock(new byte[0], 0, 0);
            byte[] hash = m_Md5.Hash;
            m_Md5.Initialize();
            return hash;
        }
    }
}
