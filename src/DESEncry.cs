/*
 * Encrypts a string with DES and returns the ciphertext as Base64. The UTF-8 bytes of the constant
 * key serve as both the key and the IV, and the text's UTF-8 bytes pass through a CryptoStream
 * into a MemoryStream.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DESEncry
{
    //密钥
    private const string secretKey = "KEY_0000";

    //DES加密
    public static string Encry(string str)
    {
        byte[] keys = Encoding.UTF8.GetBytes(secretKey);    
        byte[] datas = Encoding.UTF8.GetBytes(str);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();

        //基于内存的数据流
        MemoryStream ms = new MemoryStream();

        //数据流和加密转换接口的连接
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(keys, keys), CryptoStreamMode.Write);

        //通过连接，加密数据
        cs.Write(datas, 0, datas.Length);
        // Writes the final padded block, so the MemoryStream must not be read before this call.
        cs.FlushFinalBlock();

        //加密数据转换成字节数组类型
        byte[] newDatas = ms.ToArray();

        //关流
        cs.Close();
        ms.Close();

        return System.Convert.ToBase64String(newDatas);
    }
}
