/*
 * Runs application startup and the lifecycle of the main database connection. Startup shows a
 * splash screen, repairs or upgrades user settings, enforces single-instance use through a named
 * mutex, and loads server addresses. It then asks a web API whether the running version is
 * flagged, and on success installs a first-chance exception logger and opens the login window.
 * AppInit opens the MySQL connection through OpenMainDb, which registers the connection, starts
 * pings and runs AppInitDb for logging, options, block checks and schema patches in that order.
 * OnExit and ReOpenMainDb both go through AppDbClose to unregister and close the shared GVar.Db.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Windows;
using System.Globalization;
using System.Windows.Automation.Provider;
using Garbenix.Modules;
using System.Threading;
using MjLib.DB;
using MjWpfControls;
using DevExpress.Xpf.Core;
using System.Reflection;
using System.Security.Policy;

namespace Garbenix
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Kept in fields so the named mutexes stay owned by this process for its whole lifetime;
        /// _mtx enforces the single-instance rule and _mtx2 the per-database rule.
        /// </summary>
        private Mutex _mtx;
        private Mutex _mtx2;
        /// <summary>
        /// Per-thread reentry flag for the first-chance logger: an exception thrown while writing
        /// the log raises FirstChanceException again on the same thread, and the flag makes that
        /// nested call return at once instead of recursing.
        /// </summary>
        [ThreadStatic]
        private static bool _inFirstChanceLog;

        /// <summary>
        /// Returns false when startup must stop; in each such case the process has already been
        /// shut down or killed.
        /// </summary>
        private bool Application_Startup_Common(object sender, StartupEventArgs e)
        {
            bool upgradeRequiredValue = true;
            string inputFileString;

            // Reading a setting loads the user config file; a damaged file throws here, and the
            // handler deletes the file named in the inner exception so the next launch rebuilds
            // it, then kills the process.
            try {
                upgradeRequiredValue = Garbenix.Properties.Settings.Default.UpgradeRequired;
            } catch (System.Configuration.ConfigurationErrorsException ex) {
                inputFileString = ((System.Configuration.ConfigurationErrorsException)ex.InnerException).Filename;
                System.IO.File.Delete(inputFileString);
                //Error : Setting 파일이 손상되어 설정된 Setting 파일을 사용할 수 없습니다. \n\n잠시 후 프로그램이 종료되며, Setting 파일을 다시 생성됩니다.
                MjLib.MsgBox.ShowError(Garbenix.Properties.Resources.Str06403);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                return false;
            }
            try {
                // When the flag is set, Upgrade copies values saved by an earlier version, and the
                // flag is cleared and saved so the copy happens once.
                if (upgradeRequiredValue) {
                    Garbenix.Properties.Settings.Default.Upgrade();
                    Garbenix.Properties.Settings.Default.UpgradeRequired = false;
                    Garbenix.Properties.Settings.Default.Save();
                }
            } catch (Exception x) {
                GMod.ExceptionCommon(x);
            }

            bool isAllowMultipleInstances = false;
            isAllowMultipleInstances = Garbenix.Properties.Settings.Default.IsAllowMultipleInstances;

            // Multiple Instances
            if (!isAllowMultipleInstances) {
                // The name combines the assembly name and AppKinds.CS, so a second process of the
                // same app finds the mutex already created and shuts down.
                string mtxName = System.Windows.Application.Current.GetType().Assembly.GetName().Name + AppKinds.CS.ToString() + "_MutaxCheck";
                bool isCreateNew = true;
                _mtx = new Mutex(true, mtxName, out isCreateNew);
                if (!isCreateNew) {
                    //Information : dPOP은(는) 실행할 수 없는 상태입니다.
                    MjLib.MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06692, GMod.GetApplicationProductName());
                    Shutdown();
                    return false;
                }
            }

            // Server settings are refreshed and loaded here, ahead of the version check below that
            // calls the web API.
            ServerAddressUtil.UpdateSettingFile("");
            GVar.ServerData = ServerAddressUtil.LoadServerData();
            GVar.UpdateServerURL();

            // 최초기동 체크 (버전변경시 php에서 작업을 새로)
            GVar.IsFirstRunThisApp = (Garbenix.Properties.Settings.Default.LastRunDate == new DateTime(2014, 2, 6));

            // 기본문화권 셋팅
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name != "ko-KR") {
                Garbenix.Properties.Resources.Culture = new CultureInfo("ko-KR");
            }

            // BUG 버전 체크
            if (BugVerCheck()) {
                //Error : 현재 버전에 문제가 있습니다.
                //결과물이 잘못 계산될 수 있습니다. \n
                //로딩되는 프로그램 버전: 

                //확인 : 최신버전으로 설치 하시겠습니까?
                if (MjLib.MsgBox.ShowYesNo(Garbenix.Properties.Resources.Str06400 + " " + GVar.AppVer.ToString() + "\n\n"
                    + Garbenix.Properties.Resources.Str06396 + "\n"
                    + Garbenix.Properties.Resources.Str06402, Garbenix.Properties.Resources.Str06399) == MessageBoxResult.Yes) {
                    // Yes opens the update window; with either answer the flagged version shuts
                    // down and startup reports failure.
                    AppUpdate update = new AppUpdate();
                    update.ShowUpdateWindow(null, false);
                }
                Shutdown();
                return false;
            } else {
                //예기치 못한 오류처리 핸들러
                AppDomain.CurrentDomain.FirstChanceException += (source, args) =>
                {
                    if (_inFirstChanceLog)
                        return;
                    _inFirstChanceLog = true;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    // Each entry records the time to the millisecond, the thread id, the exception
                    // type and message, and a call stack.
                    sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    sb.AppendFormat("Thread ID: {0}\n", Thread.CurrentThread.ManagedThreadId.ToString());
                    sb.AppendLine(args.Exception.GetType().FullName);
                    sb.AppendLine(args.Exception.Message);

                    //스택정보
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                    // The stack is taken inside the handler, which runs at the throw point, so it
                    // includes the frames that threw.
                    sb.AppendLine(st.ToString());
                    sb.AppendLine();

                    //파일 저장
                    string sFilePath = AppDomain.CurrentDomain.BaseDirectory + @"UnHandledException";
                    // Entries from the same thread within the same second are appended to one file
                    // named from the time and the thread id.
                    string sFileName = sFilePath + @"\" + DateTime.Now.ToString("yyyyMMdd_HHmmss(")
                        + Thread.CurrentThread.ManagedThreadId.ToString()
                        + @")_logFile.txt";
                    try {
                        if (!System.IO.Directory.Exists(sFilePath))
                            System.IO.Directory.CreateDirectory(sFilePath);
                        // Write failures are swallowed so logging cannot throw out of the handler,
                        // and the finally block always clears the reentry flag.
                        System.IO.File.AppendAllText(sFileName, sb.ToString());
                    } catch (Exception) {
                    } finally {
                        _inFirstChanceLog = false;
                    }
                };
            }


            return true;
        }

        /// <summary>
        /// Applies only when multiple instances are allowed, and then limits each database to one
        /// instance by adding _dbID to the mutex name. For example, with _dbID "A", a second
        /// instance opening A is told so and shut down, while one opening "B" proceeds.
        /// </summary>
        public bool CheckMultipleInstances2(string _dbID)
        {

            // With multiple instances disallowed, the startup mutex already allows just one
            // process, so there is nothing to check.
            if (!Garbenix.Properties.Settings.Default.IsAllowMultipleInstances) {
                return true;
            }

            // Multiple Instances
            string mtxName = Application.Current.GetType().Assembly.GetName().Name
                + AppKinds.CS.ToString() + "_MutaxCheck_" + _dbID;
            bool isCreateNew = true;

            _mtx2 = new Mutex(true, mtxName, out isCreateNew);
            if (!isCreateNew) {
                //Information : dPOP은(는) 실행할 수 없는 상태입니다.
                MjLib.MsgBox.ShowInformation("(" + _dbID + ") " + Garbenix.Properties.Resources.Str06692, GMod.GetApplicationProductName());
                Shutdown();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The startup splash screen is closed here if it is still active, then the logout is
        /// recorded before the database connection is closed.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            if (DXSplashScreen.IsActive) DXSplashScreen.Close();

            GMod.WriteUserLog("로그아웃");

            AppDbClose();
        }

        /// <summary>
        /// 기존 DB 연결 종료
        /// </summary>
        public void AppDbClose()
        {
            // Does nothing until OpenMainDb has created a connection.
            if (GVar.Db == null)
                return;

            // The connection's registration is removed while the connection is still open, since
            // its ID is read from GVar.Db before CloseDB.
            if (GVar.Db.IsOpenedDB) {
                GVar.ConnectMng.DeleteConnectionList(GVar.Db.GetConnectionID());
            }

            GVar.Db.CloseDB(true);
            DeadConnetionManager.RemoveConnectionInfo();
        }


        /// <summary>
        /// 프로그램 초기화
        /// </summary>
        public bool AppInit(string _dbIP, string _dbName, string _dbUserID, bool _isReadOnly = false)
        {
            MjLib.FileDir.CreateDirectoryIfNotExist(AppDomain.CurrentDomain.BaseDirectory + "DBS");

            // 당월 최초 접속 체크
            if ((Garbenix.Properties.Settings.Default.LastRunDate.Year != DateTime.Today.Year
                || Garbenix.Properties.Settings.Default.LastRunDate.Month != DateTime.Today.Month)
                && _dbUserID != @"vendor") {
                // Runs on the first start in a new calendar month, except for the vendor user: the
                // date is saved first, then the helper executable is launched with the app code if
                // it exists.
                Garbenix.Properties.Settings.Default.LastRunDate = DateTime.Today;
                Garbenix.Properties.Settings.Default.Save();
                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"AppAssistNet.exe"))
                    System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"AppAssistNet.exe", @"/exec;p=" + GVar.APP_CODE.ToString());
            }

            // DB연결
            if (OpenMainDb(_dbIP, _dbName, _dbUserID+"_vid", _isReadOnly) == false)
                return false;

            // MjWpfControl Localizer
            if (Garbenix.Properties.Settings.Default.Language == "ko-KR") {
                // The Korean DevExpress localizers are installed after the database opens, and
                // only when the Language setting is ko-KR.
                DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>.Active = new CustomDXGridLocalizer();
                DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Docking.Base.DockingStringId>.Active = new CustomDockingLocalizer();
                DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Printing.PrintingStringId>.Active = new CustomPrintingLocalizer();
            }

            return true;
        }

        /// <summary>
        /// 프로그램 기본 DB연결
        /// </summary>
        public bool OpenMainDb(string _dbIP, string _dbName, string _dbUserID, bool _isReadOnly)
        {
            // Each call replaces GVar.Db with a new connection object, so the previous one is
            // closed first, as ReOpenMainDb does through AppDbClose.
            GVar.Db = new DbMySQL();

            // An empty stored password falls back to a built-in encrypted value; either value is
            // decrypted with GVar.CRYPT_KEY before use.
            string dbpw = Garbenix.Properties.Settings.Default.DB_PASSWD;
            if (dbpw == string.Empty)
                dbpw = "ENCRYPTED_DB_PASSWORD_PLACEHOLDER";
            dbpw = MjLib.Crypto.DecryptAES128(dbpw, GVar.CRYPT_KEY);

            // The connection string suffix enables user variables, UTF-8 and an unlimited command
            // timeout (0).
            if (GVar.Db.OpenDB(_dbIP, _dbName, _dbUserID, dbpw, ";allow user variables=true;CharSet=utf8;default command timeout=0;") == false)
                return false;

            ((DbMySQL)GVar.Db).ExcludeRalnetiaIP = GVar.MJ_CONNECT_EXCLUDE; //연결 카운트 제외 대상 설정

            // The connection is registered with the connection manager and saved through
            // DeadConnetionManager only after it has opened; AppDbClose undoes both.
            GVar.ConnectMng = new ConnectManager(GVar.License, GVar.Db, GVar.MJ_CONNECT_EXCLUDE);
            GVar.ConnectMng.InsertConnectionList();

            DeadConnetionManager.SaveConnectionInfo();

            // Starts periodic pings of the connection with intervals of 3 and 30 minutes.
            GVar.Db.StartAutoDbPing(TimeSpan.FromMinutes(3), TimeSpan.FromMinutes(30));

            if (AppInitDb() == false)
                return false;

            return true;
        }

       
        /// <summary>
        /// DB연결 재시도(연결 실패시 retry)
        /// </summary>
        public bool ReOpenMainDb(string _dbIP, string _dbName, string _dbUserID, bool _isReadOnly)
        {
            // An empty host reuses the current connection's host, which must be read before
            // AppDbClose closes it.
            if (_dbIP == string.Empty)
                _dbIP = GVar.Db.DbHost;

            AppDbClose();
            return OpenMainDb(_dbIP, _dbName, _dbUserID, _isReadOnly);
        }

        private bool AppInitDb()
        {
            // 로그 디버깅용
            MjLib.DB.SqlLogWriteType logWriteType = MjLib.DB.SqlLogWriteType.File;
            // The options row LogWriteType, read as an integer, overrides the default File mode;
            // the 3-minute and delete settings apply either way.
            int fileHangingMinutes = 3;
            bool deletePastContents = true;

            string logWriteTypeSQL = "SELECT optvalue FROM options WHERE optname = 'LogWriteType'";
            string sLogWriteType = GVar.Db.ExecuteScalar(logWriteTypeSQL);

            if (sLogWriteType != string.Empty) {
                MjLib.DB.SqlLogWriteType dbLogWriteType = (MjLib.DB.SqlLogWriteType)GMod.ConvertToInt(sLogWriteType);

                GVar.Db.InitLogWriter(dbLogWriteType, fileHangingMinutes, deletePastContents);
            } else {
                GVar.Db.InitLogWriter(logWriteType, fileHangingMinutes, deletePastContents);
            }
            GVar.ConfigDB = new DbObject.Options(GVar.Db);
            // The checks run in a fixed order and stop at the first failure: options must load
            // before AppBlockYn reads them, and a blocked system gets no schema patches.
            if (GVar.ConfigDB.LoadAllOptions() == false)
                return false;

            if (AppBlockYn())
                return false;

            AppDbPatch upd = new AppDbPatch();
            if (upd.CheckDBpatch(GVar.Db) == false)
                return false;
            AuthorityPatch authUpd = new AuthorityPatch(GVar.Db);
            if (authUpd.CheckPatch() == false)
                return false;
            BankAccountLinkPatch bankUpd = new BankAccountLinkPatch(GVar.Db);
            if (bankUpd.CheckPatch() == false)
                return false;

            return true;
        }

        /// <summary>
        /// Change Resource File - 복수 언어
        /// </summary>
        /// <param name="cultureName"></param>
        public void ChangeResourceCulture(string cultureName)
        {
            CultureInfo newCulture = CultureInfo.GetCultureInfo(cultureName);
            Garbenix.Properties.Resources.Culture = newCulture;
            MjLib.Properties.Resources.Culture = newCulture;
            MjLib.DB.Properties.Resources.Culture = newCulture;
            MjLib.Email.Properties.Resources.Culture = newCulture;
            MjWpfControls.Properties.Resources.Culture = newCulture;
            MjWpfForms.Properties.Resources.Culture = newCulture;

            GVar.LoadBizModeTitle();
        }

        /// <summary>
        /// DB 옵션에 설정된 시스템 차단 여부를 검사
        /// </summary>
        private bool AppBlockYn()
        {
            // Returns true only for computers other than the blocking one; the blocking computer
            // gets the reason message and GMod.SystemLock(0), but the method still returns false.
            bool bCloseApp = false;
            string sBlockReason = string.Empty;
            string sBlockMessage = string.Empty;
            string sBlockingComputerName = string.Empty;
            string sBlockingTime = string.Empty;

            // The reason defaults to "0" when the option is missing, so an absent option causes no
            // block.
            sBlockReason = GVar.ConfigDB.GetValue("시스템차단사유", "0");
            if (int.Parse(sBlockReason) != 0) {                     // 사유가 없으면 차단 없음.
                sBlockingComputerName = GVar.ConfigDB.GetValue("시스템차단자리", "");

                if (MjLib.MyPC.GetMyComputerName().ToString().ToLower() == sBlockingComputerName.ToLower()) {          // 최고 관리자 권한(설정 및 DB에 등록된) 컴퓨터명
                    switch (int.Parse(sBlockReason)) {
                        case 1:
                            //사유 : 여러컴퓨터에서 무단 사용 감지.
                            MessageBox.Show(Garbenix.Properties.Resources.Str06413, GMod.GetApplicationProductName());
                            GMod.SystemLock(0);
                            break;
                        case 2:
                            //사유 : 라이센스와 다른 방식으로 무단 사용 감지.
                            MessageBox.Show(Garbenix.Properties.Resources.Str06414, GMod.GetApplicationProductName());
                            GMod.SystemLock(0);
                            break;
                        case 3:
                            //사유 : 사용료(유지보수비 등) 미납으로 인한 서비스 중단.
                            MessageBox.Show(Garbenix.Properties.Resources.Str06412, GMod.GetApplicationProductName());
                            GMod.SystemLock(0);
                            break;
                    }
                } else {     
                    sBlockingTime = GVar.ConfigDB.GetValue("시스템차단시간", "");

                    // A reason outside 1 to 3 still blocks this computer, with the reason line of
                    // the message left empty. For example, reason 3 shows Str06407, then the
                    // blocking computer, the blocking time and the release notice.
                    switch (int.Parse(sBlockReason)) {
                        case 1:
                            //사유 : 여러컴퓨터에서 무단 사용 감지.
                            sBlockMessage = Garbenix.Properties.Resources.Str06405;
                            break;
                        case 2:
                            //사유 : 라이센스와 다른 방식으로 무단 사용 감지.
                            sBlockMessage = Garbenix.Properties.Resources.Str06406;
                            break;
                        case 3:
                            //사유 : 사용료(유지보수비 등) 미납으로 인한 서비스 중단.
                            sBlockMessage = Garbenix.Properties.Resources.Str06407;
                            break;
                    }

                    //에러 메세지 | 에러상세 | 사유 :
                    //차단자리 :
                    //차단시간 :
                    //관리자의 해제가 필요합니다.
                    sBlockMessage = sBlockMessage + "\n" + Garbenix.Properties.Resources.Str06408 + "\n\n"
                        + Garbenix.Properties.Resources.Str06410 + " " + sBlockingComputerName + "\n"
                        + Garbenix.Properties.Resources.Str06411 + " " + sBlockingTime + "\n\n"
                        + Garbenix.Properties.Resources.Str06416;

                    MessageBox.Show(sBlockMessage, GMod.GetApplicationProductName());
                    bCloseApp = true;
                }
            }

            return bCloseApp;
        }

        /// <summary>
        /// BUG버전 실행 체크
        /// </summary>
        private bool BugVerCheck()
        {
            // Asks the web API whether this app code and version are flagged; only a response of
            // exactly "1" counts, and any exception counts as not flagged, so an unreachable
            // server does not stop startup.
            string Url = @"http://" + GVar.WAS_RALNETIA_URL + @"/api/get_bug_ver_check.php";
            string response = string.Empty;
            string appCode;
            string appVer;
            string param;

            bool bugVerCheck = false;

            try {
                appCode = GVar.APP_CODE.ToString();
                // The app code is sent zero-padded to three digits, so 7 becomes "007"; longer
                // codes are sent unchanged.
                appCode = appCode.PadLeft(3, '0');
                appVer = GVar.AppVer.ToString();

                param = string.Format("&appcode={0}&appver={1}", appCode, appVer);

                response = NetUtil.GetWebPostResult(Url, param, Encoding.UTF8, Encoding.UTF8);
                if (response.ToString() == "1") {
                    bugVerCheck = true;
                }
            } catch (Exception) {
            }

            return bugVerCheck;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The splash is shown before the startup checks, and OnExit closes it if it is still
            // active; the login window opens only when every check passed.
            DXSplashScreen.Show<SplashScreenView1>(WindowStartupLocation.CenterScreen);
            if (!Application_Startup_Common(sender, e))
                return;

            LoginFirstWindow wnd = new LoginFirstWindow();
            wnd.Show();
        }
    }
}
