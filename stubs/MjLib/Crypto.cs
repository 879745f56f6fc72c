// Stand-in for MjLib.Crypto, the vendor's encryption and hash helper (see README).
// Own format, written from the callers: Base64 of the CBC/PKCS7 cipher text of the UTF-8 text
// followed by the first 4 bytes of its SHA-256 (so Decrypt can tell its own cipher text).
// The key and IV are derived from the key string with SHA-256 (AES-128) or MD5 (DES).
// Hashes are lower-case hex, like MySQL's SHA2(x, 256) and MD5(x).
using System;
using System.Security.Cryptography;
using System.Text;

namespace MjLib
{
    public static class Crypto
    {
        private const int CHECK_LEN = 4;

        public static string EncryptAES128(string _plain, string _key)
        {
            byte[] kv = SHA256.HashData(Encoding.UTF8.GetBytes(_key ?? string.Empty));
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 128;
                aes.Key = Slice(kv, 0, 16);
                aes.IV = Slice(kv, 16, 16);
                return Encrypt(aes, _plain);
            }
        }

        /// <summary>
        /// EncryptAES128 의 역. "" 이거나 이 형식의 암호문이 아니면 "".
        /// </summary>
        public static string DecryptAES128(string _cipher, string _key)
        {
            byte[] kv = SHA256.HashData(Encoding.UTF8.GetBytes(_key ?? string.Empty));
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 128;
                aes.Key = Slice(kv, 0, 16);
                aes.IV = Slice(kv, 16, 16);
                return Decrypt(aes, _cipher);
            }
        }

        public static string EncryptDES(string _plain, string _key)
        {
            byte[] kv = MD5.HashData(Encoding.UTF8.GetBytes(_key ?? string.Empty));
            using (DES des = DES.Create())
            {
                des.Key = Slice(kv, 0, 8);
                des.IV = Slice(kv, 8, 8);
                return Encrypt(des, _plain);
            }
        }

        /// <summary>
        /// EncryptDES 의 역. "" 이거나 이 형식의 암호문이 아니면 "".
        /// </summary>
        public static string DecryptDES(string _cipher, string _key)
        {
            byte[] kv = MD5.HashData(Encoding.UTF8.GetBytes(_key ?? string.Empty));
            using (DES des = DES.Create())
            {
                des.Key = Slice(kv, 0, 8);
                des.IV = Slice(kv, 8, 8);
                return Decrypt(des, _cipher);
            }
        }

        public static string GetSHA256Hash(string _text)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_text ?? string.Empty))).ToLowerInvariant();
        }

        public static string GetMD5Hash(string _text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(_text ?? string.Empty))).ToLowerInvariant();
        }

        private static byte[] Slice(byte[] _src, int _offset, int _len)
        {
            byte[] b = new byte[_len];
            Buffer.BlockCopy(_src, _offset, b, 0, _len);
            return b;
        }

        private static string Encrypt(SymmetricAlgorithm _alg, string _plain)
        {
            if (string.IsNullOrEmpty(_plain)) return string.Empty;

            byte[] text = Encoding.UTF8.GetBytes(_plain);
            byte[] check = SHA256.HashData(text);
            byte[] data = new byte[text.Length + CHECK_LEN];
            Buffer.BlockCopy(text, 0, data, 0, text.Length);
            Buffer.BlockCopy(check, 0, data, text.Length, CHECK_LEN);

            using (ICryptoTransform enc = _alg.CreateEncryptor())
            {
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string Decrypt(SymmetricAlgorithm _alg, string _cipher)
        {
            if (string.IsNullOrEmpty(_cipher)) return string.Empty;
            try
            {
                byte[] cipher = Convert.FromBase64String(_cipher.Trim());
                if (cipher.Length == 0 || cipher.Length % (_alg.BlockSize / 8) != 0) return string.Empty;

                byte[] data;
                using (ICryptoTransform dec = _alg.CreateDecryptor())
                {
                    data = dec.TransformFinalBlock(cipher, 0, cipher.Length);
                }
                if (data.Length < CHECK_LEN) return string.Empty;

                int len = data.Length - CHECK_LEN;
                byte[] check = SHA256.HashData(new ReadOnlySpan<byte>(data, 0, len));
                for (int i = 0; i < CHECK_LEN; i++)
                {
                    if (check[i] != data[len + i]) return string.Empty;
                }
                return new UTF8Encoding(false, true).GetString(data, 0, len);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
