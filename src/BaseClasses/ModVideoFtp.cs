/*
 * Keeps packing videos in step between a local folder and an FTP server through one static
 * FtpUtils client and static connection fields. IsVideoFtpConnect, VideoSync or isFtpConnection
 * builds the client and probes the remote root; isFtpConnection loads its settings from the config
 * DB through FtpInitialize. VideoSync and isFtpConnection also create the <id>_j3 and PackingFile
 * folders and set m_sFtpPath. Download_Det and Upload rely on that stored client and path, so one
 * of those two must run first, unless Download_Det is asked to connect by itself.
 */
using MjLib;
using System;
using System.Data;
using System.IO;
using Garbenix.BaseClasses;
using System.Windows;

namespace Garbenix.BaseClasses
{
	public static class ModVideoFtp
	{
		private static FtpUtils m_UtilFtp;
		private static string m_sFtpServerIP = string.Empty;
		private static string m_sFtpUserID = string.Empty;
		private static string m_sFtpPassword = string.Empty;
		private static string m_sFtpPort = string.Empty;
		private static string m_sFtpRemot = string.Empty;
		/// <summary>
		/// As a static initializer this reads GVar.License.RegisterID_Image once, when the class is
		/// first used, so a later change to that ID is not picked up.
		/// </summary>
		private static string m_sFtpHead = GVar.License.RegisterID_Image + "_j3";
		private static string m_sFtpPath = string.Empty;
		private static string m_sFtpPath_Head = string.Empty;
		private static bool m_bConnection = false;
		private static string m_sFtpRootPath = "PackingFile";
		/// <summary>
		/// Local folder that Download_Det writes into and Upload reads from.
		/// </summary>
		private static string m_sLocalFilePath = System.AppDomain.CurrentDomain.BaseDirectory + @"\패킹영상";		

		/// <summary>
		/// FTP에 연결 성공여부를 반환합니다.
		/// _bMjFtpYn : 자사 FTP 여부 (자사 FTP는 true, 고객사 서버는 false)
		/// _bPassive : 연결방식(수동 true - 기존 방식, 능동 false - 윈도우 같은 구버전 FTP 서버에서 필요) 
		/// </summary>
		public static bool IsVideoFtpConnect(bool _bMjFtpYn, string _sJuso = "", string _sId = "", string _sPwd = "", string _sPort = "", string _sRemote = "", bool _bPassive = true, bool _bMessageYn = true)
		{
			string sMsg = string.Empty;

			m_sFtpServerIP = _sJuso;
			m_sFtpUserID = _sId;
			m_sFtpPassword = _sPwd;
			m_sFtpPort = _sPort;

			// A non-empty remote gets a trailing "/" so it can prefix folder names directly; an
			// empty remote stays empty, so paths start at the FTP root.
			if (_sRemote != "")
			{
				m_sFtpRemot = _sRemote + "/";
			}
			else
			{
				m_sFtpRemot = "";
			}

            // Each call replaces the shared client, so later Download_Det and Upload calls use
            // these settings.
            m_UtilFtp = new FtpUtils(m_sFtpServerIP, m_sFtpUserID, m_sFtpPassword, m_sFtpPort, _bPassive);

            m_bConnection = m_UtilFtp.GetRequest_NoService(m_sFtpRemot, ref sMsg);

            if (m_bConnection == false)
			{
				// With _bMessageYn false, a failure is reported only through the return value.
				if(_bMessageYn) MessageBox.Show(sMsg, Garbenix.Properties.Resources.Str01055);
			}

			return m_bConnection;
		}

        /// <summary>
        /// FTP의 파일을 로컬 경로로 내려받아 동일화
        /// </summary>
        public static int VideoSync(string _sJuso = "", string _sId = "", string _sPwd = "", string _sPort = "", string _sRemote = "", bool _bPassive = true)
        {
            string sSQL = string.Empty;
            string sMsg = string.Empty;
            string sInvoicePath = string.Empty;
            int iCnt = 0;
            DataTable dtDetail = null;

            sSQL = "SELECT a.invc_no, a.filename";
            sSQL += " FROM sale_packing_file AS a";
            sSQL += " ORDER BY a.data_created ASC";
            dtDetail = GVar.Db.GetDataTable(sSQL, true, false);

            // A failed query returns 0, and an empty table also returns 0 without connecting.
            if (dtDetail == null)
                return iCnt;

            if (dtDetail.Rows.Count > 0)
            {
				m_sFtpServerIP = _sJuso;
				m_sFtpUserID = _sId;
				m_sFtpPassword = _sPwd;
				m_sFtpPort = _sPort;

				if (_sRemote != "")
				{
					m_sFtpRemot = _sRemote + "/";
				}
				else
				{
					m_sFtpRemot = "";
				}

				m_UtilFtp = new FtpUtils(m_sFtpServerIP, m_sFtpUserID, m_sFtpPassword, m_sFtpPort, _bPassive);

                m_bConnection = m_UtilFtp.GetRequest_NoService(m_sFtpRemot, ref sMsg);
                if (m_bConnection == false)
                {
                    MessageBox.Show(sMsg, Garbenix.Properties.Resources.Str01055);
                    return iCnt;
                }

                // The remote root plus the ID folder, e.g. remote "r/" gives r/<id>_j3; it is
                // created when CheckFtpDir does not find it.
                m_sFtpPath_Head = m_sFtpRemot + m_sFtpHead;

                if (m_UtilFtp.CheckFtpDir(m_sFtpRemot, m_sFtpHead) == false)
                {
                    m_UtilFtp.MakeDir(m_sFtpPath_Head);
                }

                var loadingDlg = new MjWpfForms.ProgressDialog();
                loadingDlg.Show(Application.Current.MainWindow, Garbenix.Properties.Resources.Str03721, dtDetail.Rows.Count);
              
                for (var row = 0; row < dtDetail.Rows.Count; row++)
                {
                    DataRow nRow = dtDetail.Rows[row];

                    // m_sFtpPath is set and checked on every row; Download_Det reads it, so it
                    // must be set before the first download.
                    m_sFtpPath = m_sFtpRemot + m_sFtpHead + "/" + m_sFtpRootPath;

                    if (m_UtilFtp.CheckFtpDir(m_sFtpPath_Head, m_sFtpHead + "/" + m_sFtpRootPath) == false)
                    {
                        m_UtilFtp.MakeDir(m_sFtpPath);
                    }

                    if (nRow["filename"].ToString() != "")
                    {
                        // Only rows with a non-empty filename whose remote file exists add to the
                        // returned count, while the progress dialog advances for every row.
                        if (Download_Det(nRow["filename"].ToString()))
                            iCnt++;
                    }

                    loadingDlg.Increase();
                }

                loadingDlg.Close();
            }

            return iCnt;
        }

        public static bool Download_Det(string _data, bool _bInitCheckYn = false)
		{
			if (_bInitCheckYn)
			{
				if (isFtpConnection() == false)
					return false;
			}

			// Keeps the text after the last '/', e.g. "a/b/c.mp4" gives "c.mp4"; with no '/',
			// LastIndexOf returns -1 and the whole string is kept.
			var sFileName = _data.Substring(_data.LastIndexOf('/') + 1, (_data.Length - _data.LastIndexOf('/') - 1));
			var sFullFile = m_sLocalFilePath + "\\" + sFileName;
			// The existence check uses the '/' form of the path, while Download is given the '\'
			// form.
			var sFtpPath2 = m_sFtpPath + "\\" + sFileName;
			var sFtpPath = m_sFtpPath + "/" + sFileName;

			if (m_UtilFtp.IsFTPFileExsit(sFtpPath) == false)
				return false;

			// The result of Download is not checked, so true means the remote file was found and a
			// download was requested.
			m_UtilFtp.Download(sFullFile, sFtpPath2);

			return true;			
		}

		/// <summary>
		/// FTP 환경 설정 가져오는 경우 
		/// </summary>
		public static void FtpInitialize()
		{
			m_sFtpServerIP = GVar.ConfigDB.GetValue("패킹사용자FTP_주소", "");
			m_sFtpUserID = GVar.ConfigDB.GetValue("패킹사용자FTP_ID", "");
			// The stored password is decrypted with MjLib.Crypto.DecryptAES128 using
			// GVar.CRYPT_KEY before use.
			m_sFtpPassword = MjLib.Crypto.DecryptAES128(GVar.ConfigDB.GetValue("패킹사용자FTP_PWD", ""), GVar.CRYPT_KEY);
			m_sFtpPort = GVar.ConfigDB.GetValue("패킹사용자FTP_포트", "");
			// Unlike IsVideoFtpConnect, this appends "/" even when the remote setting is empty,
			// which leaves "/" as the root prefix.
			m_sFtpRemot = GVar.ConfigDB.GetValue("패킹사용자FTP_Remote", "") + "/";
		}


		/// <summary>
		/// FTP Connection
		/// </summary>
		public static bool isFtpConnection()
		{
			// sMsg starts as a resource message and is passed by ref, so GetRequest_NoService may
			// replace it before it is shown.
			string sMsg = Garbenix.Properties.Resources.Str03720;

			FtpInitialize();

            // No passive flag is passed here, so the FtpUtils constructor's own setting applies.
            m_UtilFtp = new FtpUtils(m_sFtpServerIP, m_sFtpUserID, m_sFtpPassword, m_sFtpPort);

            m_bConnection = m_UtilFtp.GetRequest_NoService(m_sFtpRemot, ref sMsg);
            if (m_bConnection == false)
            {
                MessageBox.Show(sMsg, "확인");
                return false;
            }

            m_sFtpPath_Head = m_sFtpRemot + m_sFtpHead;

            if (m_UtilFtp.CheckFtpDir(m_sFtpRemot, m_sFtpHead) == false)
            {
                m_UtilFtp.MakeDir(m_sFtpPath_Head);
            }

            // Sets m_sFtpPath, which Upload and Download_Det read.
            m_sFtpPath = m_sFtpRemot + m_sFtpHead + "/" + m_sFtpRootPath;

            if (m_UtilFtp.CheckFtpDir(m_sFtpPath_Head, m_sFtpHead + "/" + m_sFtpRootPath) == false)
            {
                m_UtilFtp.MakeDir(m_sFtpPath);
            }

            return true;
		}

		/// <summary>
		/// Data Upload
		/// </summary>
		public static bool Upload(DataRow _nRow)
		{
			string sMsg = string.Empty;
			string sLocFileName = _nRow["invoiceno_det_moto"].ToString();
			string sFileName = _nRow["filename"].ToString();
			string sLocFullName = m_sLocalFilePath + "\\" + sFileName;

			// The file is looked up by the filename column inside the local video folder; a
			// missing local file or a failed FtpUtils.Upload returns false.
			if (File.Exists(sLocFullName) == true)
			{
				if (m_UtilFtp.Upload(m_sFtpPath, sLocFullName, "") == false)
				{
					sMsg = "업로드 실패";
					return false;
				}
			}
			else
			{
				sMsg = "로컬에 업로드 할 파일이 없습니다.";
				return false;
			}

			return true;
		}
	}
}
