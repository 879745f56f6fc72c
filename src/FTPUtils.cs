using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using FluentFTP;
using MjLib;

namespace Garbenix
{
    class FtpUtils
    {
        /// <summary>
        /// Raised once per stream transfer, before copying, with the size in KB from integer
        /// division. Example: 5000 bytes gives 4, and a 900-byte file gives 0.
        /// </summary>
        public event FTPDownloadTotalSizeHandle ftpDNTotalSizeEvt;
        /// <summary>
        /// Raised with the constant 300 whenever the chunk counter is above 300 when checked. That
        /// happens first after chunk 302 and then every 301 chunks. The value passed is 300, not
        /// the true chunk count.
        /// </summary>
        public event FTPDownloadReceivedSizeHandle ftpDNRcvSizeEvt;
        /// <summary>
        /// Raised with the transfer result by both Upload overloads and Download. In the stream
        /// Upload it is not raised when opening the request stream throws, because that exception
        /// is rethrown.
        /// </summary>
        public event FTPDownloadFinished ftpDNFinishEvt;

        /*  FTP Server 정보  */
        private string ftpServerIP = null;          //ftp목적지서버
        /// <summary>
        /// Used, together with ftpPassword, to build a new NetworkCredential for every request.
        /// </summary>
        private string ftpUserID = null;            //ftp목적지서버접속ID
        private string ftpPassword = null;          //ftp목적지서버접속암호
        /// <summary>
        /// Kept as a string and concatenated into each URI. Only the FluentFTP Upload overload
        /// parses it with int.Parse, which throws on a non-numeric value.
        /// </summary>
        private string ftpPort = null;              //ftp서버 Port번호
        /// <summary>
        /// Used to decode listing and delete responses. It does not affect file contents, which are
        /// copied as raw bytes.
        /// </summary>
        private System.Text.Encoding ftpEncoding = null;          //ftp서버 인코딩
        /// <summary>
        /// Replaced by the constructor argument, which defaults to true.
        /// </summary>
        private bool usePassive = false;            //True일경우 수동모드

        /// <summary>
        /// Only stores settings and does not contact the server. The encoding is chosen from the
        /// config setting once, at construction, so later setting changes need a new instance.
        /// </summary>
        public FtpUtils(string ip, string id, string pw, string port, bool passive = true)
        {
            ftpServerIP = ip;
            ftpUserID = id;
            ftpPassword = pw;
            ftpPort = port;

            // The mode applies to every FtpWebRequest here that sets it; the FluentFTP upload and
            // Upload(folder, ...), DeleteFTP and RemoveFile stay passive.
            usePassive = passive;

            // 패킹망리더기가 파일목록을 못받아 검색 불가능폴더가 생겼다고하여 파일리스트 euc-kr로 수신하도록 수정함.
            // 패킹리더기최신WINCE버젼 및 웹영상CMS에는 필요함.
            if (int.Parse(GVar.ConfigDB.GetValue("패킹사용자FTP_인코딩", "1")) == 1)
            {
                // The config value defaults to "1", so EUC-KR is used unless the setting says
                // otherwise. int.Parse throws in the constructor if the value isn't numeric.
                // On .NET euc-kr exists only once the code-page provider is registered.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                ftpEncoding = System.Text.Encoding.GetEncoding("euc-kr");
            }
            else
            {
                // Encoding.UTF8.CodePage is 65001, so this looks up UTF-8 by its code page.
                ftpEncoding = System.Text.Encoding.GetEncoding(Encoding.UTF8.CodePage);     // 유니코드default
            }
        }

        /// <summary>
        /// Sends NLST for subFolder and collects the names one per line. The collected text is not
        /// returned, so the caller learns only success or failure. On failure, returnReason is
        /// "service" for an empty listing, or the exception message.
        /// </summary>
        public bool GetRequest(string subFolder, ref string returnReason)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            try
            {
                FtpWebRequest FTPRequest;
                FTPRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + subFolder));

                FTPRequest.UseBinary = true;
                FTPRequest.UsePassive = usePassive;
                FTPRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FTPRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                WebResponse response = FTPRequest.GetResponse();
                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);

                string Line = ftpReader.ReadLine();
                while (Line != null)
                {
                    result.Append(Line);
                    result.Append("\n");
                    Line = ftpReader.ReadLine();
                }

                ftpReader.Close();
                response.Close();

                // An empty listing counts as failure even though the request itself succeeded.
                if (result.ToString() == string.Empty)
                {
                    returnReason = "service";
                    return false;
                }
                result.Remove(result.ToString().LastIndexOf('\n'), 1);
                return true;
            }
            catch (Exception ex)
            {
                returnReason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks reachability only: the listing reply is opened and closed without being read.
        /// Only empty strings are rejected up front. Any other problem comes back as the exception
        /// message in returnReason.
        /// </summary>
        public bool GetRequest_NoService(string sRemot, ref string returnReason)
        {
            if (ftpServerIP == "" || ftpUserID == "" || ftpPassword == "" || ftpPort == "")
            {
                returnReason = "FTP 서버에 연결되지 않았습니다.";
                return false;
            }

            try
            {
                FtpWebRequest FTPRequest;
                FTPRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + sRemot));
                FTPRequest.UseBinary = true;
                FTPRequest.UsePassive = usePassive;
                FTPRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                FTPRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);

                WebResponse response = FTPRequest.GetResponse();

                response.Close();
            }
            catch (Exception ex)
            {
                returnReason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs LIST on ftpFilePath and looks for a non-directory entry whose name equals the last
        /// path segment with its spaces removed. A failed request returns false, but a path with no
        /// segments throws from GetFileName before the request is made.
        /// </summary>
        public bool IsFTPFileExsit(string ftpFilePath)
        {
            bool isExsit = false;
            string fileName = GetFileName(ftpFilePath);

            System.Text.StringBuilder result = new System.Text.StringBuilder();

            FtpWebRequest FTPRequest;
            FTPRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + ftpFilePath));
            FTPRequest.UseBinary = true;
            FTPRequest.UsePassive = usePassive;
            FTPRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            FTPRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

            FtpWebResponse ftpResponse = null;
            string listing = string.Empty;
            try
            {
                ftpResponse = FTPRequest.GetResponse() as FtpWebResponse;

                if (ftpResponse != null)
                {
                    StreamReader ftpReader = new StreamReader(ftpResponse.GetResponseStream(), ftpEncoding);
                    listing = ftpReader.ReadToEnd();
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
            }

            // Splits on "\r\n" (the FTP line end) or a bare "\n", whatever the local NewLine is.
            string[] tmp = listing.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string listedName = string.Empty;
            foreach (string str in tmp)
            {
                string[] tokens = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                // In Unix-style listings a line starting with 'd' is a directory, so those lines
                // are skipped. Lines in other formats pass this test.
                if (tokens[0][0] != 'd')
                {
                    listedName = "";

                    for (int i = 0; i < tokens.Length; i++)
                    {
                        // Takes the tokens from the first one containing "Recording" as the name.
                        // Spaces were removed by the split, so the target name has its spaces
                        // stripped before the compare. Example: "Recording 01.mp4" matches "Recording01.mp4".
                        if (tokens[i].Contains("Recording"))
                        {
                            listedName += string.Concat(tokens.Skip(i));
                            break;
                        }
                    }
                    // listedName stays empty unless some token contains "Recording", so only names
                    // containing that word can be reported as existing.
                    if (listedName == fileName.Replace(" ", ""))
                    {
                        isExsit = true;
                        break;
                    }
                }
            }

            return isExsit;
        }

        /// <summary>
        /// file 
        /// 만 읽기 위함
        /// </summary>
        /// <param name="ftpFilePath"></param>
        /// <returns></returns>
        private string GetFileName(string ftpFilePath)
        {
            // Returns the text after the last "/". Example: "a/b/Recording 01.mp4" gives
            // "Recording 01.mp4". An input made only of slashes, or an empty one, leaves no
            // segments, so indexing throws.
            string[] tmp = ftpFilePath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            return tmp[tmp.Length - 1];
        }

        /// <summary>
        /// FTP Credentials
        /// </summary>
        /// <returns></returns>
        private ICredentials GetCredentials()
        {
            return new NetworkCredential(ftpUserID, ftpPassword);
        }

        /// <summary>
        /// 서버로 파일 uploading
        /// </summary>
        /// <param name="filename"> 파일명 (전체경로명)</param>
        /// <returns></returns>
        public bool Upload(string folder, string filename, string sNewFileName = "")
        {
            FileInfo fileInf = new FileInfo(filename);
            string uri = "ftp://" + ftpServerIP + ":" + ftpPort + "/" + folder + "/" + fileInf.Name;

            FtpWebRequest reqFTP;
            Uri requestUri;

            if (sNewFileName == "")
            {
                requestUri = new Uri(uri);
            }
            else
            {
                requestUri = new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + folder + "/" + sNewFileName);
            }

            // FTP 서버로 업로드할 파일의 경로를 지정한다. 
            reqFTP = (FtpWebRequest)FtpWebRequest.Create(requestUri);

            // 접속할 FTP 서버의 계정아이디와 비밀번호 설정
            reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);

            // 요청 방식을 설정한다. 
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

            // 파일 전송을 위해 파일을 읽기 전용으로 연다. 
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            // 요청 스트림을 가져온다. 
            Stream rs;
            // If the request stream can't be opened, the local file is closed and the exception is
            // rethrown. The caller then sees an exception rather than false, and no finish event
            // is raised.
            try
            {
                rs = reqFTP.GetRequestStream();
            }
            catch
            {
                fs.Close();
                throw;
            }

            try
            {
                byte[] buffer = new byte[1024];
                long ldata = fs.Length;
                long totalSize = ldata / 1024;
                if (ftpDNTotalSizeEvt != null) ftpDNTotalSizeEvt(totalSize);
                int bufferSize;

                int chunkCount = 0;
                // Copies in reads of up to 1024 bytes. The chunk counter drives the throttled
                // progress ticks described at the event declaration.
                while ((bufferSize = fs.Read(buffer, 0, buffer.Length)) != 0)
                {
                    rs.Write(buffer, 0, bufferSize);

                    if (ftpDNRcvSizeEvt != null)
                    {
                        if (chunkCount > 300)
                        {
                            ftpDNRcvSizeEvt(300);
                            chunkCount = 0;
                        }
                    }
                    chunkCount++;
                }
                rs.Close();
                fs.Close();

                if (ftpDNFinishEvt != null) ftpDNFinishEvt(true);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while copying is passed to GMod.ExceptionCommon, then reported as
                // false both through the finish event and the return value.
                GMod.ExceptionCommon(ex, true);

                if (ftpDNFinishEvt != null) ftpDNFinishEvt(false);
                return false;
            }
        }

        /// <summary>
        /// Uploads through FluentFTP, with enc used as the client's encoding. Connect is outside
        /// any try, so connection errors propagate to the caller. The result is true only when
        /// UploadFile reports Success.
        /// </summary>
        public bool Upload(string remoteSubDir, string localFilepath, System.Text.Encoding enc)
        {
            FluentFTP.FtpClient ftp = new FluentFTP.FtpClient();
            ftp.Host = ftpServerIP;
            ftp.Port = int.Parse(ftpPort);
            ftp.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            ftp.Encoding = enc;            // euc-kr

            ftp.Connect();

            if (!ftp.IsConnected) return false;

            string remotePath = string.Empty;
            // With an empty subdirectory the bare file name is used, so the path is relative to
            // the login directory.
            if (remoteSubDir == string.Empty)
            {
                remotePath = Path.GetFileName(localFilepath);
            }
            else
            {
                // Example: "docs" and "docs/" both start without a slash and become "/docs/…". A
                // value already starting with "/" is used as given, e.g. "/docs" gives
                // "/docs/x.txt".
                if (!remoteSubDir.StartsWith("/")) remotePath = "/";
                remotePath = remotePath + remoteSubDir + "/" + Path.GetFileName(localFilepath);
            }

            // Overwrites an existing remote file, does not create missing remote directories, and
            // retries when verification of the upload fails.
            bool ret = ftp.UploadFile(localFilepath, remotePath, FtpRemoteExists.Overwrite, false, FtpVerify.Retry) == FtpStatus.Success;

            ftp.Disconnect();

            if (ftpDNFinishEvt != null) ftpDNFinishEvt(ret);

            return ret;
        }

        /// <summary>
        /// FTP 서버에서 파일삭제
        /// </summary>
        /// <param name="fileName"></param>
        public void DeleteFTP(string fileName)
        {
            // Sends DELE for fileName and swallows every error, so the caller can't tell whether
            // anything was deleted. RemoveFile depends on this to keep going past entries that
            // fail. KeepAlive false closes the control connection after each delete.
            try
            {
                string uri = "ftp://" + ftpServerIP + ":" + ftpPort + "/" + fileName;

                FtpWebRequest reqFTP;

                Uri requestUri = new Uri(uri);
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(requestUri);
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);

                reqFTP.KeepAlive = false;

                reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;

                string result = String.Empty;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                long size = response.ContentLength;
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream, ftpEncoding);
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
            }
            // 그대로 두어야 함
            catch
            {
            }
        }

        /// <summary>
        /// Sends MDTM. On success dt receives the server's modification time; on failure dt is left
        /// as the caller passed it.
        /// </summary>
        public bool GetFilesInfo(string filename, ref DateTime dt)
        {
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + filename));
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.GetDateTimestamp;

                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                dt = response.LastModified;
                response.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the raw LIST lines for subFolder. On an exception it returns whatever lines were
        /// read before the failure, which may be none, so an empty list can mean either an error or
        /// an empty directory.
        /// </summary>
        public List<string> GetFilesDetailList(string subFolder)
        {
            List<string> result = new List<string>();
            string str;

            try
            {
                FtpWebRequest FTPRequest;
                FTPRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + subFolder));
                FTPRequest.UseBinary = true;
                FTPRequest.UsePassive = usePassive;
                FTPRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FTPRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

                WebResponse response = FTPRequest.GetResponse();
                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);

                while ((str = ftpReader.ReadLine()) != null)
                {
                    result.Add(str);
                }

                ftpReader.Close();
                response.Close();

                return result;
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        ///  특정 디렉토리 아래 파일 "목록" 읽기
        /// </summary>
        /// <param name="subFolder"></param>
        /// <returns></returns>
        public string[] GetFileList(string subFolder, ref bool bResult)
        {
            // Returns the NLST names split on "\n". Example: "a\nb\n" loses its last "\n" and
            // gives ["a","b"]. An empty listing sets bResult false and returns [""]. An exception
            // returns null and leaves bResult unchanged.
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            try
            {
                FtpWebRequest FTPRequest;
                FTPRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + subFolder));
                FTPRequest.UseBinary = true;
                FTPRequest.UsePassive = usePassive;
                FTPRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FTPRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                WebResponse response = FTPRequest.GetResponse();
                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);

                string Line = ftpReader.ReadLine();
                while (Line != null)
                {
                    result.Append(Line);
                    result.Append("\n");
                    Line = ftpReader.ReadLine();
                }

                if (result.ToString() == string.Empty)
                {
                    bResult = false;
                }
                else
                {
                    bResult = true;
                    result.Remove(result.ToString().LastIndexOf('\n'), 1);
                }

                ftpReader.Close();
                response.Close();

                return result.ToString().Split('\n');
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Directory 존재 유무확인
        /// </summary>
        /// <param name="localFullPathFile"></param>
        /// <returns></returns>
        public bool checkDir(string localFullPathFile)
        {
            // When the local file doesn't exist, creates its parent directory if that is missing.
            // It returns true in every case that doesn't throw.
            FileInfo fileInfo = new FileInfo(localFullPathFile);
            if (!fileInfo.Exists)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(fileInfo.DirectoryName);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
            }
            return true;
        }

        /// <summary>
        /// 서버 Ftp 저장소의 특정 파일을 localFullPathFile에 다운로드
        /// </summary>
        /// <param name="localFullPathFile"></param>
        /// <param name="serverFullPathFile"></param>
        /// <returns></returns>
        public bool Download(string localFullPathFile, string serverFullPathFile)
        {
            // FileMode.Create creates or truncates the local file before the server is contacted.
            // A failed download therefore leaves that file empty or partly written.
            FtpWebRequest ftpWebRequest = null;
            FileStream _FileStream = null;
            Stream _Stream = null;
            FtpWebResponse ftpWebResponse = null;

            try
            {
                checkDir(localFullPathFile);           // 디렉토리 없으면 만듦

                _FileStream = new FileStream(localFullPathFile, FileMode.Create);

                ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + serverFullPathFile));
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpWebRequest.UseBinary = true;
                ftpWebRequest.UsePassive = usePassive;
                ftpWebRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);

                ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                _Stream = ftpWebResponse.GetResponseStream();

                // The size is reported in whole KB by integer division. Example: 5000 bytes gives
                // 4.
                long length = ftpWebResponse.ContentLength;
                long totalSize = length / 1024;
                if (ftpDNTotalSizeEvt != null) ftpDNTotalSizeEvt(totalSize);

                int bufferSize = 1024;
                int readCount;
                byte[] buffer = new byte[bufferSize];

                // The first read happens before the loop, and each pass writes the current buffer
                // before reading the next one. The loop ends when a read returns 0.
                readCount = _Stream.Read(buffer, 0, bufferSize);

                // 300개의 파일, 파일용량 다운로드 중 목록프로그레스바 100%오류가 나고 프로그레스바가 작동하지 않는 문제가 발생하여 진행률 표시를 300개까지만함
                int chunkCount = 0;
                while (readCount > 0)
                {
                    _FileStream.Write(buffer, 0, readCount);
                    readCount = _Stream.Read(buffer, 0, bufferSize);

                    if (ftpDNRcvSizeEvt != null)
                    {
                        if (chunkCount > 300)
                        {
                            ftpDNRcvSizeEvt(300);
                            chunkCount = 0;
                        }
                    }
                    chunkCount++;
                }

                _Stream.Close();
                _FileStream.Close();

                ftpWebResponse.Close();

                if (ftpDNFinishEvt != null) ftpDNFinishEvt(true);
                return true;
            }
            catch
            {
                if (_Stream != null) _Stream.Close();
                if (_FileStream != null) _FileStream.Close();
                if (ftpWebResponse != null) ftpWebResponse.Close();

                if (ftpDNFinishEvt != null) ftpDNFinishEvt(false);
                return false;
            }
        }

        /// <summary>
        /// FTP 서버에 있는 파일 용량
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public long GetFileSize(string filename)
        {
            FtpWebRequest reqFTP;
            long fileSize = 0;

            try
            {
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + filename));
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();

                fileSize = response.ContentLength;

                ftpStream.Close();
                response.Close();

                return fileSize;
            }
            catch
            {
                return fileSize;
            }
        }

        /// <summary>
        /// FTP 서버에 있는 파일을 다른 이름으로 바꾼다.
        /// </summary>
        /// <param name="currentFilename"></param>
        /// <param name="newFilename"></param>
        public void Rename(string currentFilename, string newFilename)
        {
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + currentFilename));
                reqFTP.Method = WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = newFilename;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// FTP 서버에 Directory를 생성
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public bool MakeDir(string dirName)
        {
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// FTP 서버에 Directory를 삭제
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public bool RemoveDir(string dirName)
        {
            RemoveFile(dirName);

            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.RemoveDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists the names under _dirName and sends DeleteFTP for each one. Errors in the listing
        /// are swallowed, and failures of single deletes are swallowed inside DeleteFTP.
        /// </summary>
        private void RemoveFile(string _dirName)
        {
            string result;
            string retFileName = string.Empty;

            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + _dirName));
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);
                result = ftpReader.ReadToEnd();

                // Only "\r\n" separates entries here. A reply using bare "\n" would come back as
                // one entry.
                string[] downloadFiles = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                ftpReader.Close();
                response.Close();

                for (int i = 0; i < downloadFiles.Length; i++)
                {
                    // Keeps the text after the last '/', for servers that return paths rather than
                    // bare names. Example: "pics/a.jpg" gives "a.jpg", deleted as "pics\a.jpg"
                    // because the name is joined with a backslash.
                    retFileName = downloadFiles[i].ToString().Substring(downloadFiles[i].ToString().LastIndexOf('/') + 1, downloadFiles[i].ToString().Length - downloadFiles[i].ToString().LastIndexOf('/') - 1);
                    DeleteFTP(_dirName + "\\" + retFileName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when any NLST entry under rootPath equals dirName exactly. The compare is
        /// case-sensitive, and files match as well as directories. Entries are split on "\r\n"
        /// only, and any failure returns false.
        /// </summary>
        public bool CheckFtpDir(string rootPath, string dirName)
        {
            try
            {
                string result;
                string[] downloadFiles;

                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + rootPath));
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);
                result = ftpReader.ReadToEnd();
                downloadFiles = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                ftpReader.Close();
                response.Close();

                for (int i = 0; i < downloadFiles.Length; i++)
                {
                    if (downloadFiles[i].ToString() == dirName)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the NLST entries under rootPath, split on "\r\n" with empty entries dropped. It
        /// returns null when the request or the read fails before the split.
        /// </summary>
        public string[] GetProdLowRank(string rootPath)
        {
            string[] dirFiles = null;

            try
            {
                string result;

                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + rootPath));
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                StreamReader ftpReader = new StreamReader(response.GetResponseStream(), ftpEncoding);
                result = ftpReader.ReadToEnd();
                dirFiles = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                ftpReader.Close();
                response.Close();

                return dirFiles;
            }
            catch
            {
                return dirFiles;
            }
        }
    }
}
