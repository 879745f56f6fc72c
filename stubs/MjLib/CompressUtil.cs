// Stand-in for MjLib.CompressUtil, the vendor's compression helper (see README).
// GZip of the UTF-8 text, as Base64; UnZip is its inverse.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MjLib
{
    public static class CompressUtil
    {
        public static string ZipToBase64String(string _text)
        {
            if (string.IsNullOrEmpty(_text)) return string.Empty;

            byte[] data = Encoding.UTF8.GetBytes(_text);
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal, true))
                {
                    gz.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// ZipToBase64String 의 역. "" 이거나 풀 수 없는 글이면 "".
        /// </summary>
        public static string UnZipFromBase64String(string _base64)
        {
            if (string.IsNullOrEmpty(_base64)) return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(_base64.Trim());
                using (MemoryStream src = new MemoryStream(data))
                using (GZipStream gz = new GZipStream(src, CompressionMode.Decompress))
                using (MemoryStream dst = new MemoryStream())
                {
                    gz.CopyTo(dst);
                    return new UTF8Encoding(false, true).GetString(dst.ToArray());
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
