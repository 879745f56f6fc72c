/*
 * Uploads one local file over FTP into a remote folder built from the image registration ID plus
 * "_j3" and then PackingFile. The local file is streamed straight into the request stream, and any
 * failure is written to the console and rethrown to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Garbenix.BaseClasses
{
    public static class FtpHelperAsync
    {
        public static async Task UploadFileAsync(string _sFileName, string _sFtpUrl, string _sUserName, string _sPassword, string _sPort, string _sRemot, string _sFilePath)
        {
            try
            {
                var sFtpHead = GVar.License.RegisterID_Image + "_j3";
                var sFtpRootPath = "PackingFile";
                // No separator is added after _sRemot, so it must be empty or end with "/"; for
                // example "r/" gives r/<id>_j3/PackingFile.
                var sFtpPath = _sRemot + sFtpHead + "/" + sFtpRootPath;

                // Only the file-name part of _sFileName goes into the URL, while the full value is
                // combined with _sFilePath for the local read below.
                var request = (FtpWebRequest)WebRequest.Create($"{_sFtpUrl}:{_sPort}/{sFtpPath}/{Path.GetFileName(_sFileName)}");
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(_sUserName, _sPassword);
                request.UsePassive = true;
                request.UseBinary = true;
                request.KeepAlive = false;

                var sOutPutFileFullName = Path.Combine(_sFilePath, _sFileName);
                
                using (var fileStream = File.OpenRead(sOutPutFileFullName))
                using (var ftpStream = await request.GetRequestStreamAsync())
                {
                    await fileStream.CopyToAsync(ftpStream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"FTP 업로드 중 오류 발생: {ex.Message}");
                throw;
            }
        }
    }
}
