/*
 * Percent-encodes a string. ASCII letters and digits are copied unchanged. Every other character
 * is converted to its UTF-8 bytes, each written as "%" plus two uppercase hex digits. For example,
 * "a b" becomes "a%20b" and "é" becomes "%C3%A9".
 */
using System.Text;

public class URLEncoder
{
    private static bool NeedConvert(char c)
    {
        // Only ASCII letters and digits pass through, so even "-", "." and "_" are encoded.
        if (c >= 'a' && c <= 'z')
        {
            return false;
        }
        else if (c >= 'A' && c <= 'Z')
        {
            return false;
        }
        else if (c >= '0' && c <= '9')
        {
            return false;
        }
        else 
            return true;
    }
    public static string Encode(string str)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];   // 当前字符
            // 判断当前字符是否需要编码
            if (NeedConvert(c))
            {
                // 需要编码就取出当前字符（代理对则取两个char），然后转换为Byte类型。
                string s = c.ToString();
                // A valid surrogate pair is encoded as one four-byte UTF-8 sequence. A lone
                // surrogate is encoded by itself, and Encoding.UTF8 turns it into the replacement
                // bytes "%EF%BF%BD".
                if (char.IsHighSurrogate(c) && i + 1 < str.Length && char.IsLowSurrogate(str[i + 1]))
                {
                    s = str.Substring(i, 2);
                    // Skips the low surrogate that has already been encoded with its pair.
                    i++;
                }
                byte[] arr = Encoding.UTF8.GetBytes(s);
                foreach (var item in arr)
                {
                    // item是一个十进制的Byte值，现在变成16进制大写字母
                    sb.Append("%" + item.ToString("X2"));
                }
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
