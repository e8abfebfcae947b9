/*
 * Decrypts a Base64 DES ciphertext using a text key and the fixed Keys bytes as the IV, and
 * returns the UTF-8 text; when anything fails it returns the input unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace galbeto
{
    /// <summary>
    /// DES 解密: 下载的服务器 IP 列表(login.txt, gameserver_N.txt)是 Base64 的 DES 密文
    /// </summary>
    public class CryptoHelper
    {
        //默认密钥向量
        private static byte[] Keys = { 0x7C, 0x2F, 0x16, 0x1B, 0x99, 0x82, 0xF1, 0xF2 };

        /// <summary>DES 解密, 密钥取前 8 位; 失败时返回原文</summary>
        public static string DecryptDes(string decryptString, string decryptKey)
        {
            try
            {
                // The key is space-padded and then cut to 8 characters, so "abc" becomes "abc"
                // followed by five spaces.
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.PadRight(8).Substring(0, 8));
                byte[] inputByteArray = Convert.FromBase64String(decryptString.Trim());
                using (DES des = DES.Create())
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(rgbKey, Keys), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                    }
                    // The inner CryptoStream has already been disposed here, which writes the
                    // final block and strips its padding before ToArray reads the plaintext.
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            catch
            {
                return decryptString;
            }
        }
    }
}
