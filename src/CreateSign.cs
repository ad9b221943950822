/*
 * Returns the Base64 HMAC-SHA1 of content's UTF-8 bytes, keyed with key's UTF-8 bytes, or "_" if
 * anything throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

  public class CreateSign
    {
        public static string Sign(string content, string key)
        {
            string signstr = "";
            try
            {
                byte[] b_key = Encoding.UTF8.GetBytes(key);
                byte[] b_content = Encoding.UTF8.GetBytes(content);
                using (HMACSHA1 hmac = new HMACSHA1(b_key))
                {
                    signstr = Convert.ToBase64String(hmac.ComputeHash(b_content));
                }
            }
            catch (Exception e)
            {
                // A real 20-byte digest encodes to 28 Base64 characters, so "_" cannot be mistaken
                // for one.
                signstr = "_";
            }
            return signstr;
        }
}
