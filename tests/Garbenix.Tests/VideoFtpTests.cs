using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using Garbenix.BaseClasses;
using Garbenix.DbObject;
using MjLib;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>Packing videos shared through the FTP server (GARBENIX_FTP_*).</summary>
    public class VideoFtpTests
    {
        // The image registration id names the licence's FTP folder ("<id>_j3"). ModVideoFtp reads it once,
        // so every test here sets the same value before touching ModVideoFtp. It is a folder name, not a key.
        private const string IMAGE_ID = "tpacktest";

        private static string Host => TestDb.Env("GARBENIX_FTP_HOST", "127.0.0.1");
        private static string Port => TestDb.Env("GARBENIX_FTP_PORT", "2121");
        private static string User => TestDb.Env("GARBENIX_FTP_USER", "ftpuser");
        private static string Passwd => TestDb.Env("GARBENIX_FTP_PASSWD", "ftppw");

        /// <summary>Company options as App loads them, with the FTP settings saved the way PrefPanel_03_DB saves them.</summary>
        private static void SaveFtpOptionsAsPrefPanel()
        {
            GVar.License.RegisterID_Image = IMAGE_ID;
            Options options = new Options(TestDb.Open());
            Assert.True(options.LoadAllOptions());
            options.SetValue("Pack_Ftp서버사용", "1");
            options.SetValue("패킹사용자FTP_인코딩", "1");
            options.SetValue("패킹사용자FTP_주소", Host);
            options.SetValue("패킹사용자FTP_ID", User);
            options.SetValue("패킹사용자FTP_PWD", Crypto.EncryptAES128(Passwd, GVar.CRYPT_KEY));
            options.SetValue("패킹사용자FTP_Remote", "");
            options.SetValue("패킹사용자FTP_포트", Port);
            options.SetValue("패킹사용자FTP_PassMode", "True");
            GVar.ConfigDB = options;
        }

        private static string Field(string _name)
        {
            return (string)typeof(ModVideoFtp).GetField(_name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static void SetField(string _name, object _value)
        {
            typeof(ModVideoFtp).GetField(_name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _value);
        }

        /// <summary>
        /// The preferences panel's FTP check (PrefPanel_03_DB.IsValid, silent form of ModVideoFtp.IsVideoFtpConnect):
        /// the right account connects; a wrong password or an empty field does not.
        /// </summary>
        [Fact]
        public void Ftp_check_accepts_only_a_complete_right_account()
        {
            SaveFtpOptionsAsPrefPanel();

            Assert.True(ModVideoFtp.IsVideoFtpConnect(false, Host, User, Passwd, Port, "", true, false));
            Assert.False(ModVideoFtp.IsVideoFtpConnect(false, Host, User, Passwd + "x", Port, "", true, false));
            Assert.False(ModVideoFtp.IsVideoFtpConnect(false, Host, User, "", Port, "", true, false));
        }

        /// <summary>
        /// Job: the packing report uploads a recorded video (ModVideoFtp.Upload of the queue row) and plays one
        /// that is not on this PC after Download_Det brings it back into the video folder, with the connection
        /// read from the options as the preferences panel saved them (password AES-encrypted).
        /// Windows only as written: the local file is m_sLocalFilePath + "\" + name, and FtpUtils.Upload sends
        /// FileInfo.Name. On Linux "\" is no separator (the name would be "\패킹영상\file"), so the test points
        /// the video folder at a temp folder written with a trailing "/": the local file is then "dir/\file",
        /// and its name reaches the server as "PackingFile/\file" = "PackingFile//file".
        /// Rules: a missing local file is not uploaded; a file not on the server is not downloaded.
        /// </summary>
        [Fact]
        public void Upload_then_Download_Det_brings_the_video_back()
        {
            SaveFtpOptionsAsPrefPanel();
            Assert.True(ModVideoFtp.isFtpConnection());      // as the report's upload button connects
            Assert.Equal(Passwd, Field("m_sFtpPassword"));
            Assert.Equal(IMAGE_ID + "_j3", Field("m_sFtpHead"));

            string invoice = "TP" + DateTime.Now.ToString("HHmmssfff");
            string fileName = invoice + string.Format("_Recording_{0:yyyyMMddHHmmss}.mp4", DateTime.Now);
            string localDir = Path.Combine(Path.GetTempPath(), "tpack-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(localDir);
            string originalDir = Field("m_sLocalFilePath");
            SetField("m_sLocalFilePath", localDir);
            string localFile = localDir + "\\" + fileName;
            byte[] video = Encoding.ASCII.GetBytes("packing video " + invoice);

            // The upload queue row of PackingReprotUC (GetSLErrEmptyTable(1)).
            DataTable queue = new DataTable();
            queue.Columns.Add(new DataColumn("invoiceno_det_moto", typeof(string)));
            queue.Columns.Add(new DataColumn("filename", typeof(string)));
            DataRow row = queue.NewRow();
            row["invoiceno_det_moto"] = invoice;
            row["filename"] = fileName;
            queue.Rows.Add(row);

            try
            {
                Assert.False(ModVideoFtp.Upload(row));              // nothing recorded on this PC yet

                File.WriteAllBytes(localFile, video);
                Assert.True(ModVideoFtp.Upload(row));
                File.Delete(localFile);

                Assert.True(ModVideoFtp.Download_Det(fileName));
                Assert.Equal(video, File.ReadAllBytes(localFile));

                Assert.False(ModVideoFtp.Download_Det("X" + fileName));
            }
            finally
            {
                SetField("m_sLocalFilePath", originalDir);
                Directory.Delete(localDir, true);
                new FtpUtils(Host, User, Passwd, Port).DeleteFTP(IMAGE_ID + "_j3/PackingFile/" + fileName);
            }
        }

        /// <summary>
        /// Rule of FtpUtils.IsFTPFileExsit, which Download_Det asks before it downloads: a video whose name holds
        /// a space is found, though the listing line is split on spaces.
        /// </summary>
        [Fact]
        public void A_video_whose_name_has_a_space_is_found_on_the_server()
        {
            FtpUtils ftp = new FtpUtils(Host, User, Passwd, Port);
            string folder = IMAGE_ID + "_j3/PackingFile";
            ftp.MakeDir(IMAGE_ID + "_j3");
            ftp.MakeDir(folder);
            string localFile = Path.Combine(Path.GetTempPath(), "S" + DateTime.Now.ToString("HHmmssfff") + "_Recording 1.mp4");
            File.WriteAllText(localFile, "video");
            string remoteFile = folder + "/" + Path.GetFileName(localFile);
            try
            {
                Assert.True(ftp.Upload(folder, localFile));
                Assert.True(ftp.IsFTPFileExsit(remoteFile));
            }
            finally
            {
                File.Delete(localFile);
                ftp.DeleteFTP(remoteFile);
            }
        }

        /// <summary>
        /// Rule of FtpHelperAsync.UploadFileAsync (no caller in the program): the file lands, under its own
        /// name, in the licence's PackingFile folder where ModVideoFtp looks for videos; a missing local file
        /// throws to the caller.
        /// </summary>
        [Fact]
        public void UploadFileAsync_puts_the_file_in_the_licence_PackingFile_folder()
        {
            SaveFtpOptionsAsPrefPanel();
            FtpUtils ftp = new FtpUtils(Host, User, Passwd, Port);
            ftp.MakeDir(IMAGE_ID + "_j3");
            ftp.MakeDir(IMAGE_ID + "_j3/PackingFile");

            string dir = Path.Combine(Path.GetTempPath(), "tpack-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string fileName = "A" + DateTime.Now.ToString("HHmmssfff") + "_Recording_1.mp4";
            File.WriteAllText(Path.Combine(dir, fileName), "async video");
            try
            {
                FtpHelperAsync.UploadFileAsync(fileName, "ftp://" + Host, User, Passwd, Port, "", dir).GetAwaiter().GetResult();
                Assert.True(ftp.CheckFtpDir(IMAGE_ID + "_j3/PackingFile", fileName));

                Assert.ThrowsAny<IOException>(() => FtpHelperAsync.UploadFileAsync("none.mp4", "ftp://" + Host, User, Passwd, Port, "", dir).GetAwaiter().GetResult());
            }
            finally
            {
                Directory.Delete(dir, true);
                ftp.DeleteFTP(IMAGE_ID + "_j3/PackingFile/" + fileName);
            }
        }
    }
}
