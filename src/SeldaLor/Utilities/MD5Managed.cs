using System.Security.Cryptography;

namespace SeldaLor.Utilities
{
    /// <summary>
    /// The MD5 hash of a byte array, as the account requests send the password and the purchase
    /// reports sign their fields.
    /// </summary>
    public class MD5Managed
    {
        public byte[] ComputeHash(byte[] buffer)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(buffer);
            }
        }
    }
}
