/*
 * Encrypts and decrypts strings with AES, deriving both key and IV from one passphrase. The
 * 32-byte SHA-256 digest of its UTF-8 bytes becomes the key, giving AES-256, and the 16-byte MD5
 * digest becomes the IV. Mode and padding are the provider defaults, CBC with PKCS7. Both methods
 * swallow every exception, including a null argument, and return an empty string.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

namespace MQTTService
{
    public static class StringEncrypt
    {

        //AES加密
        public static string aesEncryptBase64(string SourceStr, string CryptoKey)
        {
            string EncryptString = "";
            try
            {
                AesCryptoServiceProvider RM = new AesCryptoServiceProvider();
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();


                byte[] key_pad = sha256.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                byte[] iv_pad = md5.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));

                RM.Key = key_pad;
                RM.IV = iv_pad;

                byte[] input_str = System.Text.Encoding.UTF8.GetBytes(SourceStr);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, RM.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(input_str, 0, input_str.Length);
                        cryptoStream.FlushFinalBlock();
                        // ToArray is read only after FlushFinalBlock has written the padded last
                        // block. A 5-byte input gives 16 ciphertext bytes, which is 24 Base64
                        // characters.
                        EncryptString = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return EncryptString;
        }

        //AES解密
        public static string aesDecryptBase64(string SourceStr, string CryptoKey)
        {
            string DecryptString = "";
            try
            {
                AesCryptoServiceProvider RM = new AesCryptoServiceProvider();
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();


                byte[] key_pad = sha256.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
                byte[] iv_pad = md5.ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));

                RM.Key = key_pad;
                RM.IV = iv_pad;
                // Invalid Base64 throws here. A wrong key usually fails the padding check in
                // FlushFinalBlock. Both cases end in the catch and return "".
                byte[] input_str = System.Convert.FromBase64String(SourceStr);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, RM.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(input_str, 0, input_str.Length);
                        cryptoStream.FlushFinalBlock();
                        DecryptString = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                    }
                }

            }
            catch (Exception ex)
            {

            }
            return DecryptString;
        }
    }
}
