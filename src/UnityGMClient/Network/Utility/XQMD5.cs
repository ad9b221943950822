namespace UnityGMClient.Network.Utility
{
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// MD5 of a string's UTF-8 bytes, as 32 lower-case hex digits.
    /// </summary>
    public class XQMD5
    {
        public static string getMd5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? ""));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    sb.Append(data[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
