// Stand-in for MjLib.FileDir, the vendor's file and folder helper (see README).
using System;
using System.IO;

namespace MjLib
{
    public static class FileDir
    {
        /// <summary>
        /// 폴더가 없으면 만든다. 있거나 만들었으면 true.
        /// </summary>
        public static bool CreateDirectoryIfNotExist(string _path)
        {
            if (string.IsNullOrEmpty(_path)) return false;
            try
            {
                if (!Directory.Exists(_path)) Directory.CreateDirectory(_path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 파일 전체를 읽는다. 없거나, _maxBytes(0보다 클 때)보다 크거나, 읽지 못하면 null 과 _err.
        /// </summary>
        public static byte[] ReadFileAllBytes(string _path, out string _err, long _maxBytes)
        {
            _err = string.Empty;
            try
            {
                FileInfo fi = new FileInfo(_path);
                if (!fi.Exists)
                {
                    _err = "File not found: " + _path;
                    return null;
                }
                if (_maxBytes > 0 && fi.Length > _maxBytes)
                {
                    _err = string.Format("File is too large: {0:N0} bytes (max {1:N0} bytes)", fi.Length, _maxBytes);
                    return null;
                }
                return File.ReadAllBytes(_path);
            }
            catch (Exception ex)
            {
                _err = ex.Message;
                return null;
            }
        }
    }
}
