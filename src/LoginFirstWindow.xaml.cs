/*
 * Authenticates a company account against the web login endpoint and prepares the second login
 * step. On load the window restores the saved ID, the decrypted password and the auto-login flag.
 * After the first render it focuses a field and, unless it was opened through back, clicks Login
 * by itself. The login handler posts the credentials, fills GVar.License from the key=value reply,
 * locks the company ID against duplicate runs, clears dead connections, opens the database and
 * then hands over to LoginWindow. Closing the window writes the ID, password and auto-login
 * choices back to user settings.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;

namespace Garbenix
{
    /// <summary>
    /// LoginFirstWindow.xaml에 대한 상호 작용 논리 (업체 인증, 1차 로그인)
    /// 응답 ";key=value;" 항목: id, name, edate, demo, usernum, sleeptime, maxdb, curdb, imgid, dbip, dbname, opt
    /// </summary>
    public partial class LoginFirstWindow : Window
    {
        private bool m_isBack;                                  // 2차 로그인창의 back버튼으로 열렸는지(자동 로그인 안 함)
        /// <summary>
        /// Static, so the value outlives this window: coming back through back with the same ID
        /// skips a second lock in the same process.
        /// </summary>
        private static string m_lockedDbID = string.Empty;      // CheckMultipleInstances2로 잠근 업체 아이디

        /* Constructor */
        public LoginFirstWindow(bool _isBack = false)
        {
            InitializeComponent();

            m_isBack = _isBack;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Splash 종료 후 입력
            if (DXSplashScreen.IsActive) DXSplashScreen.Close();

            Title = String.Format("{0} {1}", GMod.GetApplicationProductName(), Title);

            txtCompID.Text = Settings.Default.Login1ID;
            // Window_Closing stores the password AES-encrypted with this same key, and this line
            // reverses that.
            txtPassword.Password = Crypto.DecryptAES128(Settings.Default.Login1Passwd, GVar.CRYPT_KEY);
            // Whether a password was saved is not stored on its own; it is inferred from a
            // non-empty saved password.
            chkSavePwd.IsChecked = (Settings.Default.Login1Passwd != string.Empty);
            chkAutoLogin.IsChecked = Settings.Default.Login1Auto;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // 아이디가 없으면 아이디, 있으면 비밀번호로 이동
            if (txtCompID.Text == string.Empty)
                txtCompID.Focus();
            else
                txtPassword.Focus();

            // 자동 로그인 (back으로 온 경우 제외)
            if (chkAutoLogin.IsChecked == true && !m_isBack)
                btnLogin.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed ID is used for the request, the instance lock and the database name. The
            // password is sent untrimmed.
            string id = txtCompID.Text.Trim();
            if (id == string.Empty)
            {
                MessageBox.Show(Properties.Resources.Str04113);
                txtCompID.Focus();
                return;
            }

            // 정품 인증 (첫 서버가 응답하지 않으면 NetUtil이 저장된 성공 응답을 남은 횟수 안에서 쓰고, 없으면 예비 서버들에 묻는다)
            string url = "http://" + GVar.WAS_RALNETIA_URL + "/login/cs_login_v3.php";
            // Both values are URL-escaped so that '&' or '=' inside them cannot split the form
            // body. The app code is padded to three digits, so a code of 7 is sent as "007".
            string param = string.Format("&id={0}&passwd={1}&appcode={2}&appver={3}",
                Uri.EscapeDataString(id), Uri.EscapeDataString(txtPassword.Password), GVar.APP_CODE.ToString().PadLeft(3, '0'), GVar.AppVer);
            string reply = NetUtil.GetWebPostResult(url, param, Encoding.UTF8, Encoding.UTF8, true, id);
            // Any reply that does not begin with "[ok]" counts as a failure. An empty reply shows
            // a resource message, and any other reply text is shown as it is.
            if (!reply.StartsWith("[ok]"))
            {
                MessageBox.Show(reply == string.Empty ? Properties.Resources.Str06499 : reply, Properties.Resources.Str04115 /*"로그인"*/);
                txtPassword.Focus();
                return;
            }

            // 라이센스 정보
            GVar.License = new LicenseInfo();
            GVar.License.RegisterID = NetUtil.WebResultParseData(reply, "id");
            GVar.License.RegisterName = NetUtil.WebResultParseData(reply, "name");
            DateTime expDate;
            // If edate does not parse as a date, ExpirationDate keeps the value the new
            // LicenseInfo started with.
            if (DateTime.TryParse(NetUtil.WebResultParseData(reply, "edate"), out expDate))
                GVar.License.ExpirationDate = expDate;
            // Any demo value other than exactly "0" marks the account as a demo user.
            GVar.License.IsDemoUser = NetUtil.WebResultParseData(reply, "demo") != "0";
            // For numeric fields, a missing or non-numeric value leaves the LicenseInfo's current
            // value in place (see GetReplyInt).
            GVar.License.UserLicenseNum = GetReplyInt(reply, "usernum", GVar.License.UserLicenseNum);
            GVar.License.DbSleepTimeOut = GetReplyInt(reply, "sleeptime", GVar.License.DbSleepTimeOut);
            GVar.License.MaxDbSize = GetReplyInt(reply, "maxdb", GVar.License.MaxDbSize);
            GVar.License.CurDbSize = GetReplyInt(reply, "curdb", GVar.License.CurDbSize);
            GVar.License.RegisterID_Image = NetUtil.WebResultParseData(reply, "imgid");
            GVar.License.RegisterDbIp = NetUtil.WebResultParseData(reply, "dbip");
            GVar.License.RegisterDbName = NetUtil.WebResultParseData(reply, "dbname");
            GVar.License.SetLicenseOptions(NetUtil.WebResultParseData(reply, "opt"));       // 사용 가능한 옵션 정리

            App app = Application.Current as App;
            // 업체(DB)별 중복 실행 체크 (다중 실행을 허용하지 않으면 바로 통과), back으로 같은 업체에 다시 오면 이미 잠금
            if (id != m_lockedDbID)
            {
                // On failure the method returns before m_lockedDbID is set, so the next click runs
                // the check again.
                if (!app.CheckMultipleInstances2(id)) return;
                m_lockedDbID = id;
            }

            // 비정상 종료로 남은 이전 연결 정리
            DeadConnetionManager.KillDeadConnection();

            // DB 연결 (<업체 아이디>_vid)
            if (!app.AppInit(GVar.License.RegisterDbIp, GVar.License.RegisterDbName, id))
            {
                // If AppInit fails, the database is closed and this window stays open for another
                // try.
                app.AppDbClose();
                return;
            }

            LoginWindow wndLogin = new LoginWindow();
            // The next window is shown before this one closes, so a window stays open during the
            // hand-over.
            wndLogin.Show(); Close();
        }

        private static int GetReplyInt(string _reply, string _key, int _default)
        {
            int result;
            // For example, "usernum=5" gives 5, while "usernum=abc" or a missing key gives
            // _default.
            return int.TryParse(NetUtil.WebResultParseData(_reply, _key), out result) ? result : _default;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (txtCompID.Text.Trim() != string.Empty)
            {
                // A blank ID is not written, so the previously saved ID is kept.
                Settings.Default.Login1ID = txtCompID.Text.Trim();     // 아이디 저장
            }
            // An unchecked save-password box stores an empty string, which also leaves the box
            // unchecked on the next load.
            Settings.Default.Login1Passwd = chkSavePwd.IsChecked == true ? Crypto.EncryptAES128(txtPassword.Password, GVar.CRYPT_KEY) : string.Empty;	// 비밀번호
            Settings.Default.Login1Auto = (chkAutoLogin.IsChecked == true);		// 자동 로그인

            Settings.Default.Save();
        }

        private void txtCompID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter in the ID box moves to the password instead of submitting.
                txtPassword.Focus();
                e.Handled = true;
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter in the password box submits the same way a Login click does.
                btnLogin.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                e.Handled = true;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // 프로그램 종료
            if (e.Key == Key.Escape)
            {
                // Closing by Escape also goes through Window_Closing, so the settings are saved
                // here too.
                this.Close();
            }
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
