/*
 * Runs the sign-in window. On load it fills the id, saved password and language controls from user
 * settings and shows the version and license term. On first render it loads two notice pages,
 * warns about database size and can trigger automatic login. A login click checks the id and
 * hashed password against the employees table, records the connection, checks the license user
 * count and login security, then opens MainWindow; the back button instead closes the database and
 * returns to LoginFirstWindow. Closing writes the id list, password and auto-login choices back to
 * settings, and the flags m_isLoginSucc and m_isMoveBack must be set before Close so the splash
 * screen is closed only when the user leaves without moving on to another window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;
using Garbenix.DbObject;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;
using MjWpfForms;
using Microsoft.Win32;
using MjWpfControls;
using System.Printing;
using System.IO.Ports;

namespace Garbenix
{
    /// <summary>
    /// LoginWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LoginWindow : Window
    {
        #region Member Variable Lists
        /// <summary>
        /// Set only after every login check passes and just before Close, so Window_Closing knows
        /// another window follows and must not close the splash screen.
        /// </summary>
        private bool m_isLoginSucc = false;
        private bool m_isMoveBack = false;		// 로긴창이 back버튼을 통해 닫히는 조건인지(로긴창이 마지막 창)

        /// <summary>
        /// Folder of the culture image last applied; ChangeCultureImage compares against it to skip
        /// rebuilding the background when the culture maps to the same folder.
        /// </summary>
        private String m_imageRoot = String.Empty;
        #endregion

        /// <summary>
        /// When true, IsLoginOk matches on the id alone, and the saved password is neither loaded
        /// in Window_Loaded nor written in Window_Closing.
        /// </summary>
        private bool m_RegLoginYn;      // 사용자 등록 로그인 여부
        /// <summary>
        /// Days left on the license, computed once in Window_Loaded and reused by
        /// ChangeCultureReLoad when it rewrites the expiry text in a new language.
        /// </summary>
        private TimeSpan m_tsExpire;

        /* Constructor */
        public LoginWindow(bool _bRegLoginYn = false)
        {
            InitializeComponent();

            // Must be stored before the window loads, because Window_Loaded already reads it to
            // decide whether the saved password is restored.
            m_RegLoginYn = _bRegLoginYn;
        }

        #region Events
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so Window_Closing leaves the splash screen open for
            // LoginFirstWindow.
            m_isMoveBack = true;

            (Application.Current as App).AppDbClose();
            // The license object is replaced with a fresh one because the previous database was
            // just closed and the first window will select a source again.
            GVar.License = new LicenseInfo();

            LoginFirstWindow loginFirstWindow = new LoginFirstWindow(true);
            loginFirstWindow.Show(); Close();
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed id is written back to the combo box, so the same value is used by
            // IsLoginOk, stored in the recent list and saved on close.
            cmbUserID.Text = cmbUserID.Text.Trim();

            if (cmbUserID.Text == string.Empty)
            {
                MessageBox.Show(Properties.Resources.Str04113);
                cmbUserID.Focus();
            }
            else if (!this.IsLoginOk())
            {
                // The window stays open after a failed check, so the user can retry without
                // reloading anything.
                MessageBox.Show(Properties.Resources.Str06499 + "\n\n" + Properties.Resources.Str06502,
                    Properties.Resources.Str04115 /*"로그인"*/);
                txtPassword.Focus();	// 비밀번호를 다시 입력하도록 한다.
            }
            else
            {
                // ConnectInfo 테이블에 사용자 정보 입력(마지막 장송 시간 = 로긴시간)
                GVar.ConnectMng.UpdateLoginInfo();

                // The connection info is written before this check, so it is recorded even when
                // the user limit or the security check below rejects the login and the handler
                // returns with the window still open.
                if (!GVar.ConnectMng.CheckLicenseUserCount(this))		// [ 클라이언트 최대 접속 수 확인 ]
                {
                    return;
                }
                if (!GMod.CheckSecurityAll(GVar.LoginUser.UserCode))		// 로그인 보안 처리
                {
                    return;
                }
                // Must be set before Close below, because Close runs Window_Closing, which
                // otherwise closes the splash screen.
                m_isLoginSucc = true;

                // 읽어온 목록을 저장한다.
                RecentListUtil.Insert(cmbUserID.ItemsSource as List<string>, cmbUserID.Text);

                // The id was just inserted into the combo box's own list, which Window_Closing
                // serializes into settings when Close runs here.
                MainWindow wndMain = new MainWindow();
                wndMain.Show(); Close();
            }
        }

        /// <summary>아이디/비밀번호 확인</summary>
        private bool IsLoginOk()
        {
            // Builds a query for a visible employee whose login id matches; the id passes through
            // AddSlashes before it is placed inside the quotes.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT e.code FROM employees e");	// 사원
            sb.Append(" WHERE e.hidden=0");										// 사용 중인 일반 사원
            sb.AppendFormat(" AND e.login_id = '{0}'", GVar.Db.AddSlashes(cmbUserID.Text)); 	// 아이디
            // In registration login mode no password condition is added, so any visible employee
            // with the id passes this check.
            if (!m_RegLoginYn)
            {
                // Only the SHA-256 hash of the typed password is compared, so the column is
                // expected to hold hashes, not plain text.
                sb.AppendFormat(" AND e.login_passwd = '{0}'", Crypto.GetSHA256Hash(txtPassword.Password));		// 암호
            }
            string strQuery = sb.ToString();
            DbDataReader dr;
            // A failed query is treated the same as a wrong id or password.
            if (!GVar.Db.ExecuteReader(strQuery, out dr, true)) return false;				// (성공)ADO.NET용 READER를 생성

            // Only the first matching row is used; the reader is closed on both paths before
            // returning.
            if (!dr.Read())											// 읽을 자료가 없으면 실패
            {
                dr.Close();
                return false;
            }
            // The code column is cast directly to int, so it must come back as a 32-bit integer
            // value.
            int code = (int)dr["code"];								// 사원코드 확보
            dr.Close();

            // The login succeeds only if the employee's office data also loads; its result is the
            // result of the whole check.
            return GMod.LoadLoginoffice(code);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
			// [ 윈도우 제목 표시정보 ]
            Title = String.Format("{0} {1}", GMod.GetApplicationProductName(), Title);

            // The window is centred before images and texts are applied, using the primary screen
            // rather than the owner.
            ControlsUtil.CenterWindowOnPrimaryScreen(this);
            // 로딩 화면 이미지 설정
            SetTotalImage();

            // 언어별 이미지 설정(login창은 로딩 전에 미리 로드 후 사용)
            ChangeCultureImage(Settings.Default.Language);

            // 언어 목록: 처음 선택은 RemovedItems가 비어 있어 cmbLanguage_SelectionChanged가 언어를 다시 적용하지 않음
            cmbLanguage.ItemsSource = GMod.GetLanguageItems();
            // Setting the selected value here raises SelectionChanged with no removed items, which
            // the handler ignores.
            cmbLanguage.SelectedValue = Settings.Default.Language;

            
            lblVer.Content = "Ver." + GVar.AppVer;
            lblCompInfo.Content = String.Format(Properties.Resources.Str06504, // 사용 등록정보 : {0} ({1})
                GVar.License.RegisterName, GVar.License.RegisterID);

            // 사용기간 처리
            m_tsExpire = GVar.License.ExpirationDate - DateTime.Today;
            txtExpDate.Text = String.Format(Properties.Resources.Str06505, // 사용자등록기간 : {0} ( {1}일 남음 )
                                                GVar.License.ExpirationDate,
                                                m_tsExpire.Days);
            // Any count below 10, including negative ones for an expired license, turns the text
            // red; for example 9 days left is red and 10 is not.
            if (m_tsExpire.Days < 10)
                txtExpDate.Foreground = Brushes.Red;

            btnDown.Visibility = Visibility.Hidden;

            // 아이디
            (cmbUserID.Template.FindName("PART_EditableTextBox", cmbUserID) as TextBox).CharacterCasing = CharacterCasing.Upper;
            cmbUserID.Text = Settings.Default.Login2ID;
            if (!m_RegLoginYn)
            {
                // 비밀번호
                txtPassword.Password = Crypto.DecryptAES128(Settings.Default.Login2Passwd, GVar.CRYPT_KEY);
                chkSavePwd.IsChecked = Settings.Default.Login2PasswdSaved;
            }
            // 자동 로그인 체크박스
            chkAutoLogin.IsChecked = Settings.Default.Login2Auto;

            // 아이디 리스트 읽어오기
            cmbUserID.ItemsSource = RecentListUtil.LoadList(Settings.Default.Login2IdRecent);
        }

        #region SetTotalImage
        void SetTotalImage()
        {
        }
        #endregion

        private void ChangeCultureImage(string cultureName)
        {
            // The path resolved for the culture is used as a resource folder inside the
            // application's pack URI.
            string imageRoot = GMod.GetCultureImagePath(cultureName);
            // Skips rebuilding the background when the culture resolves to the folder already
            // applied.
            if (m_imageRoot == imageRoot)
                return;

            // 변경
            m_imageRoot = imageRoot;

            // 로그인창 배경
            Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,," + imageRoot + "로그인창배경.png")));            
        }

        /// <summary>윈도우를 재사용하기 위해 텍스트 재설정</summary>
        private void ChangeCultureReLoad(string cultureName)
        {
            // The language is saved first so the next start opens in the chosen culture even if
            // the steps below fail.
            Settings.Default.Language = cultureName;                    // 멀티언어 passing
            Settings.Default.Save();

            (Application.Current as App).ChangeResourceCulture(cultureName);           // 변경
            ChangeCultureImage(cultureName);

            // Texts already shown do not follow the resource change, so each localized string on
            // the window is reassigned here.
            Title = Properties.Resources.Str03511; //"로그인";

            lblCompInfo.Content = String.Format(Properties.Resources.Str06504, //"사용 등록정보 : {0} ({1})",
                GVar.License.RegisterName, GVar.License.RegisterID);
            txtPassword.Uid = Properties.Resources.Str06769;
            chkSavePwd.Content = Properties.Resources.Str01859; //"암호 저장";
            btnUpdate.Content = Properties.Resources.Str03507; // "업데이트";
            btnClearIds.Content = Properties.Resources.Str03509; // "목록삭제";
            btnDown.Content = Properties.Resources.Str03514;// "다운로드";
            // Uses the day count stored at load rather than recomputing it.
            txtExpDate.Text = String.Format(Properties.Resources.Str06505, // 사용자등록기간 : {0} ( {1}일 남음 )
                                                GVar.License.ExpirationDate,
                                                m_tsExpire.Days);
            // 변경
            TranslationPatch tp = new TranslationPatch(GVar.Db, cultureName, this);
            // Looks for a translation patch for the new culture against the open database.
            tp.CheckPatch();
        }
        #endregion

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // notice area
            web1.Navigate(new Uri("https://www.vendor.example/html/cs3_login_update2.php"));
            web2.Navigate(new Uri("https://www.vendor.example/html/cs3_login_notice2.php"));

            // A positive MaxDbSize means a capped database; the warning shows when less than 10 *
            // 1024 units remain, for example a cap of 307200 with 300000 used leaves 7200, which
            // is below 10240.
            if (GVar.License.MaxDbSize > 0 && GVar.License.MaxDbSize - GVar.License.CurDbSize < 10 * 1024) // < 10M
            {
                MsgBox.ShowInformation(Properties.Resources.Str06508 + "\n" +
                                       Properties.Resources.Str06506 + "\n\n" + //"브론즈 버전에서 최대 등록 DB 용량은 300MB이며 현재 사용되고 있는 DB파일의 용량은 {0}입니다.",
                                       Properties.Resources.Str06511 + "\n" + //"지금 업그레이드를 하지 않으실 경우 프로그램사용이 불가능합니다.",
                                       Properties.Resources.Str06510 + "\n\n" +
                                       Properties.Resources.Str06509 + "\n" + //"SQL Server버전만 용량의 제한이 없으므로 개발자에게 SQL Server버전을 요청 후 DB연결을 요청하시기 바랍니다.",
                                       Properties.Resources.Str06479,
                                       Properties.Resources.Str06512);
            }

            // XP는 discard.
            if (GVar.MyPC.OS < OS.Vista)
            {
                // Shown on every render on systems older than Vista, but login continues
                // afterwards.
                MsgBox.ShowInformation("※천년경영3 윈도우XP 업데이트 지원 중단 안내.\n\n천년경영3에 사용 중인 MicroSoft용 모듈에서 더 이상 윈도우XP를 지원하지 않아, 2020년 4월 1일 이후로 배포되는 버전은 윈도우XP에 설치가 불가능합니다.\n\n계속적인 천년경영3 업데이트를 위해 윈도우7이상(윈도우10 권장)으로 업그레이드하셔야 합니다.", "윈도우XP 지원 중단 안내");
            }

            // 아이디가 없으면 아이디, 있으면 비밀번호로 이동
            if (cmbUserID.Text == string.Empty)
                cmbUserID.Focus();
            else
                txtPassword.Focus();

            // 자동 로그인
            if (chkAutoLogin.IsChecked == true)
                btnLogin.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A blank id does not overwrite the last saved id.
            if(cmbUserID.Text.Trim() != string.Empty)
            {
                Settings.Default.Login2ID = cmbUserID.Text;             // 아이디 저장
            }
            Settings.Default.Login2IdRecent = RecentListUtil.GetString(cmbUserID.ItemsSource as List<string>);    // 아이디 리스트 저장
            if (!m_RegLoginYn)
            {
                // The password is saved encrypted only while the save option is checked; otherwise
                // an empty string replaces any earlier saved value.
                Settings.Default.Login2Passwd = chkSavePwd.IsChecked == true ? Crypto.EncryptAES128(txtPassword.Password, GVar.CRYPT_KEY) : string.Empty;	// 비밀번호
                Settings.Default.Login2PasswdSaved = (chkSavePwd.IsChecked == true);
            }
            Settings.Default.Login2Auto = (chkAutoLogin.IsChecked == true);		// 자동 로그인

            // All settings are saved on every close, including cancel, escape and back.
            Settings.Default.Save();

            // 로긴에 성공하지 않을 경우 Splash 종료
            if (!m_isLoginSucc && !m_isMoveBack)
                DXSplashScreen.Close();

            // Resets the input method to native conversion mode when the window closes.
            InputMethod.Current.ImeConversionMode = ImeConversionModeValues.Native;
        }
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter logs in and is marked handled so it does not also move focus.
            if(e.Key == Key.Return)
            {
                btnLogin.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                e.Handled = true;
            }
            else
                GMod.CheckCapsLock(txtPassword);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // 프로그램 종료
            if(e.Key == Key.Escape)
            {
                // Closing this way runs Window_Closing with neither flag set, so the splash screen
                // is closed too.
                this.Close();
            }
        }
        private void txtPassword_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
			// 기존값 전체 설정되도록 선택(Replace)
			txtPassword.SelectAll();
        }
        private void txtPassword_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
			// 마우스로 클릭시 이동치 못하도록
			ControlsUtil.PreviewMouseLeftButtonDownCommon(sender, e);
        }
        /// <summary>
        /// 탭 키 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
			// Tab, Enter 전방향
			ControlsUtil.MyMoveFocus(sender, e, false);
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            AppUpdate upd = new Modules.AppUpdate();
            // When the update window reports true the login window closes; otherwise it stays
            // open.
            if (upd.ShowUpdateWindow(this, true)) // 매뉴얼 프레임웍은 별도 화면, 로그인 화면은 이력 보여줌.
            {
                Close();
            }
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
        }


        private void GetRegistrationInfo()
        {
            // A failed check closes the window, but the license options are still set up on the
            // following line.
            if (!PrevCheck())
            {
                Close();
            }
            GVar.License.SetLicenseOptions_MDB();                        // 사용 가능한 옵션 정리
        }

        /// <summary>사용자 등록 및 유효성을 확인</summary>
        private bool PrevCheck()
        {
            String strSerialNum = "";				//Key 생성값
            String strCompSerialNum = "";
            String strFChkDemo = "";

            strSerialNum = Settings.Default.Serialnum;
            // With no stored serial number the user is on the trial path and ChkDemoEnd decides.
            if (strSerialNum == "")
            {
                return ChkDemoEnd(); // 처음한번만 실행되며 그 다음부터는 최초 사용일 자데이터가 없어 true
            }
            else
            {
                strFChkDemo = Settings.Default.BRegistration;
                // The stored serial must equal a value derived from the fixed key and the
                // application version by GetSerialNumber.
                strCompSerialNum = GetSerialNumber(6786700);

                if (strSerialNum != strCompSerialNum)
                {
                    // On a mismatch the user may continue, but a demo user is still refused.
                    if (MsgBox.ShowYesNo(Properties.Resources.Str06519 + "\n\n" + Properties.Resources.Str06527, //"정식으로 제품을 구매하지 않으신 경우 법적 제재를 받을 수 있습니다.\n\n정식으로 구매를 원하시는 경우 개발자에게 내선번호 101번 전화를 주시기 바랍니다.\n\n계속하시겠습니까?",
                                              Properties.Resources.Str06522, false) == MessageBoxResult.No)
                    {
                        return false;
                    }
                    if (GVar.License.IsDemoUser)
                    {
                        return false;
                    }
                }
                else
                {
                    // A matching serial marks the license as no longer demo.
                    GVar.License.IsDemoUser = false;

                }
                return true;
            }
        }
        private bool ChkDemoEnd()
        {
            string _realUseDay = string.Empty;
            string _otherPcUseDay = string.Empty;
            string _configUseDay = string.Empty;

            string _query = string.Empty;
            double _dCnts = 0;

            DateTime _dtFirstUse;
            DateTime _now = DateTime.Today;

            // The loop only repeats when the check dialog returns 2, which rereads both stored
            // first-use days.
            while (true)
            {
                _realUseDay = GVar.ConfigDB.GetValue("UseDay", "");     // configDB에 최초 사용일 데이터
                _otherPcUseDay = Settings.Default.UseDay;               // Setting에 최초 사용일 데이터

                // The first-use day is kept in both the config database and the user settings, and
                // they are made equal here.
                if (_realUseDay != _otherPcUseDay)    // 환경설정이 다르면
                {
                    DateTime _realDateTime, _otherPcDateTime;

                    // An empty or unparsable config value is overwritten with the settings value.
                    if (_realUseDay == string.Empty || !DateTime.TryParse(_realUseDay, out _realDateTime))  // configDB 가 비어있다면?
                    {
                        _configUseDay = _otherPcUseDay;
                        GVar.ConfigDB.SetValue("UseDay", _configUseDay);    // Setting에서 configDB로 사용일 복사
                    }
                    else   // configDB 가 기록되어있다면
                    {
                        if (_otherPcUseDay == string.Empty || !DateTime.TryParse(_otherPcUseDay, out _otherPcDateTime))     // Setting 이 비어있다면?
                        {
                            _configUseDay = _realUseDay;
                            Settings.Default.UseDay = _configUseDay;
                            Settings.Default.Save();   // configDB에서 Setting으로 사용일 복사
                        }
                        else   // Setting에도 시간이 등록 되어있고, configDB에도 시간이 등록되어있다면, 시간이 더 과거인것을 가져옴
                        {
                            // When both parse, the earlier day wins and is copied to the other
                            // store, so the trial period cannot be restarted by resetting only one
                            // of them.
                            if(_realDateTime.CompareTo(_otherPcDateTime) < 0)
                            {
                                _configUseDay = _realUseDay;
                                Settings.Default.UseDay = _configUseDay;
                                Settings.Default.Save();   // configDB에서 Setting으로 사용일 복사
                            }
                            else
                            {
                                _configUseDay = _otherPcUseDay;
                                GVar.ConfigDB.SetValue("UseDay", _configUseDay);    // Setting에서 configDB로 사용일 복사
                            }
                        }
                    }
                }
                else
                {
                    _configUseDay = _realUseDay;
                }

                // An empty value here means both stores were empty, so today is written to both as
                // the first-use day.
                if(_configUseDay == "")
                {
                    _configUseDay = DateTime.Today.ToString("yyyy-MM-dd");
                    GVar.ConfigDB.SetValue("UseDay", _configUseDay);
                    Settings.Default.UseDay = _configUseDay;
                    Settings.Default.Save();
                }

                _dtFirstUse = Convert.ToDateTime(_configUseDay);

                TimeSpan _ts = _now - _dtFirstUse;
                double _ddif = _ts.TotalDays;

                // The absolute value makes a first-use day more than 30 days away in either
                // direction trigger the check; 31 days ago gives 31, which triggers it, and 30
                // does not.
                if (Math.Abs(_ddif) > 30)  // 30일 제한
                {
                    // Defaults to 1, so closing the dialog without confirming is treated as a
                    // refusal.
                    int Result = 1;

                    CheckDemoWindow Check = new CheckDemoWindow(0);
                    Check.Owner = this.Owner;

                    if (Check.ShowDialog() == true)
                    {
                        Result = Check.m_iCheckType;
                    }

                    // Result 0 lets a non-demo license continue; 1 refuses; 2 repeats the date
                    // check; any other value falls through to break.
                    if (Result == 0)
                    {
                        if (GVar.License.IsDemoUser)
                        {
                            return false;
                        }
                    }
                    else if (Result == 1)
                    {
                        return false;
                    }
                    else if (Result == 2)
                    {
                        continue;
                    }
                }
                break;
            }

            // Sale and purchase detail row counts are added together, for example 1500 sales and
            // 800 purchases give 2300.
            _query = "select count(*) as cnt from sale_d"; // 판매건수
            _dCnts = double.Parse(GVar.Db.ExecuteScalar(_query, false));

            _query = "select count(*) as cnt from buy_d";  // 구매건수
            _dCnts += double.Parse(GVar.Db.ExecuteScalar(_query, false));

            // At 3000 or more the user must confirm, and a demo user is refused even after
            // confirming.
            if (_dCnts >= 3000)
            {
                if (MsgBox.ShowYesNo(Properties.Resources.Str06523 + "\n\n" +  //"무료사용자로 판매/구매건수가 3,000건이 넘는 경우 시스템 정상적인 사용이 불가능합니다.\n\n" +
                                               Properties.Resources.Str06520,   //"정식으로 구매를 원하시는 경우 개발자에게 내선번호 101번 전화를 주시기 바랍니다.\n\n" +
                                               
                                               Properties.Resources.Str06522, 
                                               false) == MessageBoxResult.No)
                {
                    return false;
                }
                else
                {
                    if (GVar.License.IsDemoUser)
                    {
                        return false;
                    }
                }
            }
            else if (_dCnts > 2000)
            {
                // Between 2001 and 2999 rows the user only sees a notice with the current count
                // and login continues.
                MessageBox.Show(String.Format(Properties.Resources.Str06524, _dCnts.ToString()) + "\n\n" + //"무료사용자로 판매/구매건수가 3,000건이 넘는 경우 시스템 정상적인 사용이 불가능합니다.\n\n
                                               Properties.Resources.Str06526,    //정식으로 구매를 원하시는 경우 개발자에게 내선번호 101번 전화를 주시기 바랍니다.\n    
                                               Properties.Resources.Str01055);
            }
            return true;
        }
        private string GetSerialNumber(object _fKey)
        {
            String		strResult				 = "";
            object		ObjfUseVersion, ObjfGetVersion, ObjProductVersion;
            string[]    strArryVersion;
            string      sUseVersion, sGetVersion;

            try
            {
                // The first version part is the major number and the second is padded to two
                // digits as a fraction; for version 3.5 with key K the result is round(K * 0.05 +
                // K * 3), so K = 1000 gives 3050.
                strArryVersion  = GVar.AppVer.Split('.');
                sUseVersion     = strArryVersion[0];
                sGetVersion     = strArryVersion[1].PadLeft(2, '0');

                ObjfUseVersion      = sUseVersion;
                ObjfGetVersion      = double.Parse("0." + sGetVersion);
                ObjProductVersion   = double.Parse(_fKey.ToString()) * double.Parse(ObjfGetVersion.ToString());
                ObjProductVersion   = double.Parse(ObjProductVersion.ToString()) + double.Parse(_fKey.ToString()) * double.Parse(ObjfUseVersion.ToString());

                strResult           = Math.Round(double.Parse(ObjProductVersion.ToString())).ToString();
            }
            catch (Exception ex)
            {
                // On any failure, such as a version without a second part, an error is shown and
                // an empty string is returned, which does not equal a stored serial.
                System.Windows.MessageBox.Show(ex.Message, "Reg Receive Error!");
                return strResult;
            }
            return strResult;
        }

        private bool IsInternetAvailable()
        {
            try
            {
#pragma warning disable 0168
                IPHostEntry _IPHostEntry = Dns.GetHostEntry("www.google.com");
#pragma warning restore 0168
                return true;
            }
            catch(SocketException)
            {
                return false;
            }
        }

        private void cmbUserID_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the id box moves to the password field instead of logging in.
            if(e.Key== Key.Return)
            {
                txtPassword.Focus();
                e.Handled = true;
            }
        }

        private void btnClearIds_Click(object sender, RoutedEventArgs e)
        {
            // 컨트롤에 항목이 없거나 하나가 비어있는 항목(관리자)인 경우
            if(cmbUserID.Items.Count == 0 || cmbUserID.Items[0].ToString() == string.Empty)
            {
                MsgBox.ShowInformation(Properties.Resources.Str06494,  // "관리자를 제외한 목록이 없습니다.",
                                        Properties.Resources.Str03509);    // 목록 삭제
                return;
            }

            // 사용자 확인
            if (MsgBox.ShowYesNo(Properties.Resources.Str06495,    // "정말로 삭제하시겠습니까?\n\n삭제한 후 참조하는 곳에서 모두 삭제되며, 이 작업은 되돌릴 수 없습니다.",
                                    Properties.Resources.Str03509, // 목록 삭제
                                    false) == MessageBoxResult.No)
                return;

            List<string> lstIDs = cmbUserID.ItemsSource as List<string>;
            if(lstIDs == null)
            {
                MsgBox.ShowInformation(Properties.Resources.Str06485,      // "아이디 목록을 찾을 수 없습니다.",
                                        Properties.Resources.Str03509);    // 목록 삭제
                return;
            }
            lstIDs.Clear();
            // After clearing, the list keeps only the ADMIN entry.
            lstIDs.Add("ADMIN");            // 관리자는 남겨두고 목록 초기화

            // 소스
            cmbUserID.ItemsSource = null;
            cmbUserID.ItemsSource = lstIDs;
            FloatMsg.Show(Properties.Resources.Str06500, // "아이디 목록을 삭제했습니다.",
                            this, false, 1000);

            // The button stays disabled for the rest of this window's life since the list now only
            // holds ADMIN.
            btnClearIds.IsEnabled = false;
        }

        private void cmbLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            // Ignores the initial selection made in Window_Loaded, which has no removed item, and
            // any clearing of the selection.
            if (e.RemovedItems.Count == 0 || e.AddedItems.Count == 0)
                return;

			ChangeCultureReLoad(cb.SelectedValue.ToString());
        }

        #region OfflineMode

        private void visibleSetOfOfflineMode()
        {
            btnDown.Visibility = Visibility.Collapsed;          // 다운로드
            btnUpdate.Visibility = Visibility.Collapsed;        // 업데이트
            btnClearIds.Visibility = Visibility.Collapsed;      // 목록삭제

            txtExpDate.Visibility = Visibility.Collapsed;       // 사용자 등록기간
        }
        #endregion

        private void btnResearch_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the system's default handler open the address.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://www.vendor.example/html/customer_satisfaction.php") { UseShellExecute = true });
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Goes through Window_Closing like any other close, so settings are saved and the
            // splash screen is closed.
            Close();
        }
    }
}
