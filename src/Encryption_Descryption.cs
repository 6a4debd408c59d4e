/*
 * Derives a 16-byte AES key from a pass string with PBKDF2 over a fixed salt, then uses it to turn
 * UTF-8 text into Base64 ciphertext and back. Callers pass the result of GetHashKey to both
 * Encrypt and Decrypt, and a round trip only works when both get the same key.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Security.Cryptography;

namespace Downtime_Logs_System
{
    class Encryption_Descryption
    {
        public static byte[] GetHashKey(string hashKey)
        {
            UTF8Encoding encoder = new UTF8Encoding();
            String extraText = "DowntimeLogSalt";
            Byte[] text = encoder.GetBytes(extraText);
            Rfc2898DeriveBytes rfc2898 = new Rfc2898DeriveBytes(hashKey, text);
            // Sixteen bytes gives an AES-128 key, and it is also the length the IV assignments
            // below require, because an AES block is 16 bytes.
            return rfc2898.GetBytes(16);
        }
        public static string Encrypt(byte[] key, string dataToEncrypt)
        {
            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = key;
                // The key also serves as the IV, so the key must be exactly 16 bytes; a 24- or
                // 32-byte key is valid for AES but invalid as an IV and throws here.
                aesAlg.IV = key;
                using (MemoryStream memStream = new MemoryStream())
                using (CryptoStream crypStream = new CryptoStream(memStream, aesAlg.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] toEncrypt = UTF8Encoding.UTF8.GetBytes(dataToEncrypt);
                    crypStream.Write(toEncrypt, 0, toEncrypt.Length);
                    // FlushFinalBlock pads and writes the last block; without it, the Base64
                    // output would be missing that block.
                    crypStream.FlushFinalBlock();
                    crypStream.Close();
                    return Convert.ToBase64String(memStream.ToArray());
                }
            }
        }
        public static string Decrypt(byte[] key, string encryptedString)
        {
            using (AesManaged aesAlg = new AesManaged())
            {
                Byte[] decrypText = System.Convert.FromBase64String(encryptedString);
                aesAlg.Key = key;
                aesAlg.IV = key;
                using (MemoryStream memStream = new MemoryStream())
                using (CryptoStream crypStream = new CryptoStream(memStream, aesAlg.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    crypStream.Write(decrypText, 0, decrypText.Length);
                    crypStream.Flush();
                    // Closing the decrypting stream processes the final block and strips the
                    // padding, so memStream holds the complete plaintext only after this call; a
                    // wrong key or altered input can throw here.
                    crypStream.Close();
                    byte[] buffer = memStream.ToArray();
                    return UTF8Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                }
            }
        }
    }
}
