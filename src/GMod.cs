/*
 * Shared static helpers used by the application's windows, all working through global state on
 * GVar (Db, LoginUser, Auth, ConfigDB and the config objects). LoadLoginoffice reads the employee
 * and office row, fills GVar.LoginUser and GVar.Auth, and so must run before helpers that read
 * GVar.LoginUser directly, such as GetUserGridConfig and StartOffLineSync. Windows call
 * WindowLoadedCommon on load and WindowClosingCommon on close; these persist and restore size and
 * position through an IConfigManager. The rest covers lenient number and date conversion,
 * box/bowl/piece quantity arithmetic, code dictionary tables cached in MemoryCache per language,
 * login checks by IP, MAC and time window, Excel export gating, launching helper processes,
 * fixed-byte-width Korean padding and a customer point balance calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

using System.Data;

using System.Runtime.Caching;
using System.Drawing.Printing;
using System.Printing;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.IO;
using System.Reflection;

using System.Diagnostics;
using System.Configuration;

using System.Xml.Serialization;


using MjWpfControls;
using MjLib;

using Garbenix.Modules;
using Garbenix.DbObject;

namespace Garbenix
{
    /// <summary>
    /// Holds no fields of its own; every piece of state it reads or writes lives on GVar or in
    /// MemoryCache.Default. Being static is also what lets IsModal be declared as an extension
    /// method on Window.
    /// </summary>
    internal static class GMod
    {
        /// <summary>
        /// Load a login data
        /// </summary>
        /// <param name="_userCode"></param>
        /// <returns></returns>
        public static bool LoadLoginoffice(int _userCode)
        {
            // Both config objects are replaced before the employee query runs, so they are
            // switched to the new user code even when the method later returns false.
            GVar.ConfigPC = new Modules.UserConfig(GVar.Db, _userCode, "AppConfig");
            GVar.ConfigEmail = new Modules.UserConfig(GVar.Db, _userCode, "EmailOptionWindow");

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(@"SELECT e.name, e.login_id, e.ocode, e.auth_group_code");
            sbSql.Append(", u.comp_name");
            sbSql.Append(" FROM employees AS e");
            // The INNER JOIN means an employee whose ocode has no matching office yields no row,
            // and the login load fails.
            sbSql.Append(" INNER JOIN offices AS u ON e.ocode = u.code");
            sbSql.AppendFormat(" WHERE e.code = {0}", _userCode);
            string strSql = sbSql.ToString();

            DataTable dt = GVar.Db.GetDataTable(strSql, true);
            // On a null or empty result the method returns before touching GVar.LoginUser or
            // GVar.Auth, so any earlier login object stays in place.
            if (dt == null || dt.Rows.Count == 0)
                return false;

            // The new LoginOffice is built only once a row exists, then filled field by field from
            // the first row.
            GVar.LoginUser = new DbObject.LoginOffice();

            GVar.LoginUser.UserCode = _userCode;
            GVar.LoginUser.UserName = dt.Rows[0]["name"].ToString();
            GVar.LoginUser.UserID = dt.Rows[0]["login_id"].ToString();
            // The direct (int) cast needs the column to hold a boxed Int32; another numeric type
            // or DBNull throws InvalidCastException.
            GVar.LoginUser.OfficeCode = (int)dt.Rows[0]["ocode"];
            GVar.LoginUser.OfficeName = dt.Rows[0]["comp_name"].ToString();

            // The three admin flags are copied from the Authority object, so code reading
            // LoginUser sees them without going back to GVar.Auth.
            GVar.Auth = new Authority(GVar.Db, (int)dt.Rows[0]["auth_group_code"]);

            GVar.LoginUser.IsAdmin = GVar.Auth.IsAdmin;
            GVar.LoginUser.IsOfficeAdmin = GVar.Auth.IsOfficeAdmin;
            GVar.LoginUser.IsAdminOrOfficeAdmin = GVar.Auth.IsAdminOrOfficeAdmin;

            dt.Dispose();

            // The full authority list is loaded last, after the DataTable has been released and
            // the user object is complete.
            GVar.Auth.LoadAllAuthority();
            return true;
        }

        /// <summary>
        /// Get a user config.
        /// </summary>
        /// <param name="_formName"></param>
        /// <param name="_configType"></param>
        /// <returns></returns>
        public static IConfigManager GetUserConfig(string _formName, int _configType = 1)
        {
            // Type 0 gives a per-form XML file on the local disk; type 1, the default, gives a
            // database-backed config keyed by user code and form name. Any other value returns
            // null, so callers passing a custom type must check the result.
            switch (_configType)
            {
                case 0:
                    // The FormIni folder under the application directory is created first so
                    // XmlConfig always has an existing folder to write its .dat file into.
                    string cfgDir = AppDomain.CurrentDomain.BaseDirectory + "DBS\\FormIni";
                    FileDir.CreateDirectoryIfNotExist(cfgDir);

                    return new XmlConfig(cfgDir + @"\" + _formName + ".dat");

                case 1:
                    // Before login, for example on the login window itself, user code 0 is used,
                    // so such settings are shared by every machine user of that database.
                    int nUserCode = (GVar.LoginUser == null) ? 0 : GVar.LoginUser.UserCode;
                    return new UserConfig(GVar.Db, nUserCode, _formName);
            }

            return null;
        }
        /// <summary>
        /// Unlike GetUserConfig, this reads GVar.LoginUser.UserCode with no null check, so it may
        /// only be called after a successful login.
        /// </summary>
        public static IConfigManager GetUserGridConfig(string _formName)
        {
            return new UserGridConfig(GVar.Db, GVar.LoginUser.UserCode, _formName);
        }

        /// <summary>
        /// Determine objects is modal
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        public static bool IsModal(this Window window)
        {
            // Reads the non-public WPF field named _showingAsDialog by reflection. If the field
            // cannot be found the method returns false rather than throwing.
            FieldInfo fi = typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi != null && (bool)fi.GetValue(window);
        }
        /// <summary>
        /// A common form's loaded event 
        /// </summary>
        /// <param name="_wnd"></param>
        /// <returns></returns>
        public static bool WindowLoadedCommon(Window _wnd, IConfigManager _cfgFile = null)
        {
            // Every window load writes a line of the form "#[LOAD] TypeName(Title)" to the
            // database message log, matched by "#[CLOSE]" in WindowClosingCommon.
            GVar.Db.MsgLogWrite(string.Format("#[LOAD] {0}({1})", _wnd.GetType().Name, _wnd.Title));
            // Windows whose type name contains "FindWindow" are left out of the user log.
            if (!_wnd.GetType().Name.Contains("FindWindow"))
            {
                WriteUserLog(_wnd.Title);
            }
            // A minimum size is set only for resizable windows that have no MinHeight of their own
            // and start larger than 800 by 300. For example a 1024 by 600 window gets MinWidth 800
            // and MinHeight 300, while a 700-wide window gets none.
            if ((_wnd.ResizeMode == ResizeMode.CanResize || _wnd.ResizeMode == ResizeMode.CanResizeWithGrip) && _wnd.MinHeight == 0 && _wnd.Width > 800 && _wnd.Height > 300)
            {
                _wnd.MinWidth = 800;
                _wnd.MinHeight = 300;
            }
            // Size is restored before location. The two loaders never move the same window:
            // LoadWindowSize repositions only windows whose startup location is not Manual, and
            // LoadWindowLocation acts only on Manual ones.
            if (_cfgFile != null)
                LoadWindowSize(_wnd, _cfgFile);
            
            if (_cfgFile != null)
                LoadWindowLocation(_wnd, _cfgFile);

            // 부가기대사용
            if (GVar.ConfigDB.AddonTalraVio)
            {
                // When the AddonTalraVio option is on, a Button named btnExcel is hidden if the
                // window has one; ExportToExcel refuses under the same option, so the button and
                // the export stay consistent.
                object obj = _wnd.FindName("btnExcel");
                if (obj != null)
                {
                    if (obj is Button)
                    {
                        Button ctl = obj as Button;
                        ctl.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // Always returns true; the bool result carries no failure case.
            return true;
        }
        private static void LoadWindowSize(Window _win, IConfigManager _config)
        {
            // Only resizable windows take a stored size, matching the guard in SaveWindowSize, so
            // fixed-size windows never read or write the size keys.
            if (_win.ResizeMode != ResizeMode.CanResizeWithGrip && _win.ResizeMode != ResizeMode.CanResize)
                return;

            double original_width = _win.Width;
            double original_height = _win.Height;
            double new_width = Convert.ToDouble(_config.GetValue("WindowWidth", original_width.ToString()));
            double new_height = Convert.ToDouble(_config.GetValue("WindowHeight", original_height.ToString()));

            /*
             소프박스와 함께 사용하는 프로그램에서 창을 두개를 쓰는 경우
             주모니터 위치에서 처음 열지 않고 부모 창이 있는 위치에서 처음 열리게 하기 위함
             */
            double pRight = SystemParameters.PrimaryScreenWidth;
            double pBottom = SystemParameters.PrimaryScreenHeight;

            // When the stored size equals the design size nothing is moved, so the window keeps
            // its normal startup placement.
            if (original_width == new_width && original_height == new_height)
                return;

            _win.Width = new_width;
            _win.Height = new_height;

            // Windows with a Manual startup location keep their position here; their stored
            // coordinates are applied by LoadWindowLocation.
            if (_win.WindowStartupLocation != WindowStartupLocation.Manual)
            {
                // A modal window is shifted by half the size change to keep its centre. For
                // example growing from 800 to 1000 wide moves Left 100 to the left.
                if (_win.IsModal())
                {
                    _win.Left -= (new_width - original_width) / 2;
                    _win.Top -= (new_height - original_height) / 2;
                }
                else
                {
                    // A modeless window is recentred on the primary screen. If its owner, or the
                    // main window when it has no owner, has Left beyond the primary screen width,
                    // it is treated as sitting on a monitor to the right.
                    Window ownerWindow = _win.Owner != null ? _win.Owner : Application.Current.MainWindow;

                    // Example with a 1920 by 1080 primary screen and a new size of 1000 by 600: an
                    // owner at Left 2000 gives Left 1920 + 460 = 2380 and Top 240; otherwise Left
                    // is 460 and Top 240.
                    if (ownerWindow != null && ownerWindow.Left > pRight)
                    {
                        _win.Left = pRight + ((pRight - new_width) / 2);
                        _win.Top = (pBottom - new_height) / 2;
                    }
                    else
                    {
                        _win.Left = (pRight - new_width) / 2;
                        _win.Top = (pBottom - new_height) / 2;
                    }
                }
            }
        }
        private static void LoadWindowLocation(Window _win, IConfigManager _config)
        {
            // Only Manual-start windows restore a stored position, matching SaveWindowLocation.
            if (_win.WindowStartupLocation != WindowStartupLocation.Manual)
                return;

            double original_left = _win.Left;
            double original_top = _win.Top;
            // Stored coordinates are applied as read, with no check against the screens currently
            // present.
            double new_left = Convert.ToDouble(_config.GetValue("WindowLeft", original_left.ToString()));
            double new_top = Convert.ToDouble(_config.GetValue("WindowTop", original_top.ToString()));

            // Equal values mean nothing to change, so the window keeps the coordinates it was
            // designed with.
            if (original_left == new_left && original_top == new_top)
                return;
            // TAG: 우선값만 적용하기로 한다.
            _win.Left = new_left;
            _win.Top = new_top;
        }

        public static void WindowClosingCommon(Window _wnd, IConfigManager _cfgFile = null)
        {
            GVar.Db.MsgLogWrite(string.Format("#[CLOSE] {0}({1})", _wnd.GetType().Name, _wnd.Title));
            // Without a config object the close is only logged; nothing is saved.
            if (_cfgFile != null)
            {
                SaveWindowSize(_wnd, _cfgFile);
                SaveWindowLocation(_wnd, _cfgFile);
            }
        }
        private static void SaveWindowSize(Window _win, IConfigManager _config)
        {
            // Same resize-mode guard as LoadWindowSize, so each window saves exactly the keys it
            // reads back.
            if (_win.ResizeMode != ResizeMode.CanResizeWithGrip && _win.ResizeMode != ResizeMode.CanResize)
                return;
            _config.SetValue("WindowWidth", _win.Width.ToString());
            _config.SetValue("WindowHeight", _win.Height.ToString());
        }
        private static void SaveWindowLocation(Window _win, IConfigManager _config)
        {
            // Same Manual-start guard as LoadWindowLocation.
            if (_win.WindowStartupLocation != WindowStartupLocation.Manual)
                return;
            _config.SetValue("WindowLeft", _win.Left.ToString());
            _config.SetValue("WindowTop", _win.Top.ToString());
        }

        public static bool IsValidateUniq(string _title, string _table, string _fieldName, string _fieldValue, string _sqlWhere, bool _isShowYesNoMsg)
        {
            // Returns true as soon as GVar.Db.IsUniq reports the value as unique; the message
            // boxes below are shown only for a duplicate.
            if (GVar.Db.IsUniq(_table, _fieldName, _fieldValue, _sqlWhere))
            {
                return true;
            }
            else
            {
                // In Yes/No mode the duplicate is reported with No as the default button, and
                // answering Yes lets the caller continue as if the value were unique.
                if (_isShowYesNoMsg)
                {
                    if (MessageBox.Show(string.Format(Properties.Resources.Str03913, _fieldValue, _title),
                            string.Format(Properties.Resources.Str03914, _title), MessageBoxButton.YesNo
                            , MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                }
                else
                {
                    // In plain mode the duplicate is only reported, and the method falls through
                    // to return false.
                    MessageBox.Show(string.Format(Properties.Resources.Str03962, _fieldValue, _title)
                            , string.Format(Properties.Resources.Str03914, _title));
                }
                return false;
            }
        }

        public static bool IsValidateUniq(string _title, string _table, string _fieldName,  Control _ctlFieldValue, string _sqlWhere, bool _isShowYesNoMsg)
        {

            return false;
        }

        /// <summary>
        /// Common exception process
        /// </summary>
        /// <param name="_ex"></param>
        /// <param name="_isShowMessageBox"></param>
        /// <param name="_messageBoxCaption"></param>
        public static void ExceptionCommon(Exception _ex, bool _isShowMessageBox = true, string _messageBoxCaption = "")
        {
            // With the flag off the method does nothing at all; it neither logs nor rethrows.
            if (_isShowMessageBox)
            {
                // The text is the exception message followed by the declaring type and member of
                // TargetSite and then the Source, shown with an error icon.
                MessageBox.Show(_ex.Message + string.Format("\n\nTargetSite: {0}.{1}", _ex.TargetSite.DeclaringType, _ex.TargetSite)
                        + string.Format("\nSource: {0}", _ex.Source)
                        , _messageBoxCaption
                        , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Shorthand that always shows the message box with the given caption.
        /// </summary>
        public static void ExceptionCommon(Exception _ex, string _messageBoxCaption)
        {
            ExceptionCommon(_ex, true, _messageBoxCaption);
        }

        public static void ComboHideDataInit(ComboBox _cmb, int _defaultSelectedIndex = 1)
        {
            // The three items give index 0 for including hidden records, 1 for excluding them and
            // 2 for hidden records only; callers read SelectedIndex with that meaning.
            _cmb.Items.Clear();
            _cmb.Items.Add("숨김 자료 포함");
            _cmb.Items.Add("숨김 자료 제외");
            _cmb.Items.Add("숨김 자료만");

            // The default index 1 starts the combo on the exclusion choice.
            _cmb.SelectedIndex = _defaultSelectedIndex;
        }

        public static DateTime? ConvertToDateTime(object _value)
        {
            // Both DBNull.Value and null map to null, so a nullable database column can be read
            // directly.
            if (_value == DBNull.Value || _value == null)
            {
                return null;
            }
            else
            {
                // A hard cast, so any non-DateTime value such as a date string throws
                // InvalidCastException.
                return (DateTime)_value;
            }

        }

        public static double ConvertToDouble(string _value)
        {
            // Null, empty or unparsable text all give 0. Parsing uses the current culture with
            // thousands separators allowed, so "1,234.5" under en-US gives 1234.5.
            double result = 0;

            if (_value == null || _value == string.Empty)
            {
                result = 0;
            }
            else
            {
                if (double.TryParse(_value, out result))
                {

                }
                else
                    result = 0;
            }
            return result;
        }

        public static double ConvertToDouble(object _value)
        {
            double result = 0;

            // Going through ToString makes DBNull.Value count as empty and give 0; a boxed bool
            // gives "True" or "False", which do not parse as a double and also give 0.
            if (_value == null || _value.ToString() == string.Empty)
            {
                result = 0;
            }
            else
            {
                if (double.TryParse(_value.ToString(), out result))
                {
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Convert DB object to Double type number. If DB object is null then return 0.
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public static double ConvertDbToDouble(object _value)
        {
            // The cast needs the boxed value to be exactly double; a decimal or float column value
            // throws InvalidCastException, and only null or DBNull give 0.
            return _value == null || _value == DBNull.Value ? 0 : (double)_value;
        }

        public static int ConvertToInt(string _value)
        {
            int result = 0;

            if (_value == null || _value == string.Empty)
            {
                result = 0;
            }
            else
            {
                // TryParse sets result to 0 on failure, so text such as "12.5" or "3000000000",
                // which is outside the int range, returns 0. The exact strings "True" and "False"
                // give 1 and 0, matching bool.ToString.
                if (int.TryParse(_value, out result))
                {

                }
                else if (_value == "True")
                    result = 1;
                else if (_value == "False")
                    result = 0;
            }
            return result;
        }

        public static int ConvertToInt(object _value)
        {
            int result = 0;

            if (_value == null || _value.ToString() == string.Empty)
            {
                result = 0;
            }
            else
            {
                // Same rules as the string overload, read through ToString: DBNull gives 0, and a
                // boxed true becomes "True" and gives 1.
                if (int.TryParse(_value.ToString(), out result))
                {

                }
                else if (_value.ToString() == "True")
                    result = 1;
                else if (_value.ToString() == "False")
                    result = 0;
            }
            return result;
        }

        /// <summary>
        /// Same rules as ConvertToInt with the long range, so "3000000000" parses here while
        /// ConvertToInt gives 0 for it.
        /// </summary>
        public static long ConvertToLong(object _value)
        {
            long result = 0;

            if (_value == null || _value.ToString() == string.Empty)
            {
                result = 0;
            }
            else
            {
                if (long.TryParse(_value.ToString(), out result))
                {

                }
                else if (_value.ToString() == "True")
                    result = 1;
                else if (_value.ToString() == "False")
                    result = 0;
            }
            return result;
        }

        /// <summary>
        /// String form of the long conversion: null, empty or unparsable give 0, and "True" and
        /// "False" give 1 and 0.
        /// </summary>
        public static long ConvertToLong(string _value)
        {
            long result = 0;

            if (_value == null || _value.ToString() == string.Empty)
            {
                result = 0;
            }
            else
            {
                if (long.TryParse(_value.ToString(), out result))
                {

                }
                else if (_value == "True")
                    result = 1;
                else if (_value == "False")
                    result = 0;
            }
            return result;
        }

        public static string ConvertToDateTimeString(string _value)
        {
            DateTime result;
            string strResult = string.Empty;

            // Null or empty input gives an empty string rather than throwing.
            if (_value == null || _value.Length == 0)
            {
                return string.Empty;
            }
            else
            {
                // Parsing uses the current culture; text that parses is rewritten as "yyyy-MM-dd
                // HH:mm:ss", the same pattern SystemLock stores, and text that does not gives an
                // empty string.
                if (DateTime.TryParse(_value, out result))
                {
                    strResult = result.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                    strResult = string.Empty;
                return strResult;
            }
        }
        /// <summary>
        /// Same parse as above, but the caller chooses the output format.
        /// </summary>
        public static string ConvertToDateTimeString(string _value, string format)
        {
            DateTime result;
            string strResult = string.Empty;

            if (_value == null || _value.Length == 0)
            {
                return string.Empty;
            }
            else
            {
                if (DateTime.TryParse(_value, out result))
                {
                    strResult = result.ToString(format);
                }
                else
                    strResult = string.Empty;
                return strResult;
            }
        }

        public static decimal ConvertToDecimal(string _value)
        {
            decimal result;
            result = 0;

            // Null, empty and unparsable text all give 0m, using the current culture's decimal
            // rules.
            if (_value == null || _value == string.Empty)
            {
                result = 0;
            }
            else
            {
                if (decimal.TryParse(_value, out result))
                {

                }
                else
                    result = 0;
            }
            return result;
        }

        public static double DivisionOrMod(double qty, int packqty, int returnType, int bowlpackqty = 0)
        {
            // returnType 0 gives whole boxes, 1 the remainder after boxes (or the loose pieces
            // when bowls are used), 2 the bowls within that remainder, and any other value 0.
            // Example with qty 27, packqty 10, bowlpackqty 3: type 0 gives 2, type 1 gives 7
            // without bowls or 1 with bowls, type 2 gives 2.
            if (returnType == 0)
            {
                if (packqty == 0) return 0;

                double result = 0;

                try
                {
                    // Dividing a double by zero gives infinity rather than throwing, so the
                    // packqty check above, not the catch, is what keeps a zero pack size returning
                    // 0.
                    result = qty / packqty;
                    result = Math.Truncate(result);
                }
                catch
                {
                    return 0;
                }

                return result;
            }
            else if (returnType == 1)
            {
                // GVar.IsBowlUse decides whether the box remainder is reduced further by the bowl
                // size.
                if (!GVar.IsBowlUse)
                {
                    if (packqty == 0) return 0;

                    double result = 0;

                    try
                    {
                        result = qty % packqty;
                        result = Math.Truncate(result);
                    }
                    catch
                    {
                        return 0;
                    }

                    return result;
                }
                else
                {
                    double result = 0;

                    try
                    {
                        // With both sizes set the remainder is taken twice, first by box then by
                        // bowl, giving the loose pieces: 27 % 10 = 7, 7 % 3 = 1.
                        if (packqty != 0 && bowlpackqty != 0)
                        {
                            result = qty % packqty;
                            result = result % bowlpackqty;
                        }
                        else
                        {
                            // When only one size is set, the remainder is taken by that size
                            // alone; with both zero the result stays 0. Both lines cannot apply
                            // together because that case is handled above.
                            if (packqty != 0) result = qty % packqty;
                            if (bowlpackqty != 0) result = qty % bowlpackqty;
                        }

                        result = Math.Truncate(result);
                    }
                    catch
                    {
                        return 0;
                    }

                    return result;
                }
            }
            else if (returnType == 2)
            {
                // A zero bowl size gives 0 bowls whatever the quantity.
                if (bowlpackqty == 0) return 0;

                double result = 0;

                try
                {
                    if (packqty == 0)
                    {
                        result = qty / bowlpackqty;
                    }
                    else
                    {
                        // % and / share precedence and group left to right, so this is (qty %
                        // packqty) / bowlpackqty, the bowls inside the box remainder.
                        result = qty % packqty / bowlpackqty;
                    }

                    result = Math.Truncate(result);
                }
                catch
                {
                    return 0;
                }

                return result;
            }
            else return 0;
        }

        public static string NumberFormat(double _val, int _decimalPlaces, bool _isFixedPoint = false, bool _isHideZero = false)
        {
            string format = string.Empty;

            // "#,###" prints nothing for zero, so with hiding on a value of 0 becomes an empty
            // string, while "#,##0" prints "0".
            if (_isHideZero) format = "#,###";
            else format = "#,##0";

            // Fixed point pads the decimals with zeros and otherwise drops trailing zeros: 1234.5
            // with 2 places gives "1,234.50" or "1,234.5". Separators follow the current culture.
            if (_decimalPlaces > 0)
            {
                if (_isFixedPoint) format += "." + new string('0', _decimalPlaces);
                else format += "." + new string('#', _decimalPlaces);
            }

            return _val.ToString(format);
        }

        /// <summary>
        /// Export data grid to excel and confition exist messagebox or not.
        /// </summary>
        /// <param name="_dataGrid"></param>
        /// <param name="_isAllowSubTotalColor"></param>
        /// <param name="_isAllowPrinting"></param>
        /// <param name="_isAllowMarge"></param>
        /// <param name="_isShowBandsHeader"></param>
        /// <param name="_isOpenExcel"></param>
        /// <param name="_isSkipMsgBox"></param>
        /// <returns></returns>
        public static bool ExportToExcel(MjDataGrid _dataGrid, bool _isAllowPrinting = false, string _sFormName = "", bool _isAllowSubTotalColor = false, bool _bMargeMustYn = false, bool _isShowBandsHeader = false, bool _isOpenExcel = true, bool _isSkipMsgBox = false)
        {
            bool bResult;

            // Three outcomes: the AddonTalraVio option returns false with no message, missing
            // "(GV)ExcelExp" permission shows a notice and returns false, and otherwise the grid's
            // own export result is returned.
            if (GVar.ConfigDB.AddonTalraVio)
            {
                bResult = false;
            }
            else if (!GVar.Auth.GetValue("(GV)ExcelExp", AuthorityType.VIEW_OR_USE))
            {
                // The permission is tested with AuthorityType.VIEW_OR_USE, so either view or use
                // rights allow the export.
                MsgBox.ShowInformation(Properties.Resources.Str06422);
                bResult = false;
            }
            else
            {
                bool isXls;
                string sFormName = string.Empty;
                string fileName;

                try
                {
                    // If the form name property is empty string the find the parent form's title property. 
                    if (_sFormName == "")
                    {
                        // With no explicit name the title comes from the nearest MdiChildCommon
                        // ancestor of the grid, else from its window unless that window is the
                        // MainWindow.
                        MdiChildCommon parent = ControlsUtil.FindVisualParent<MdiChildCommon>(_dataGrid);
                        if (parent != null)
                        {
                            sFormName = parent.Title;
                        }
                        else
                        {
                            Window w = Window.GetWindow(_dataGrid);
                            if (w != null && w.GetType() != typeof(MainWindow))
                            {
                                sFormName = w.Title;
                            }
                        }
                    }
                    else
                    {
                        sFormName = _sFormName;
                    }

                    if (sFormName != string.Empty)
                        sFormName = Path.GetInvalidFileNameChars().Aggregate(sFormName, (current, c) => current.Replace(c.ToString(), string.Empty)).Replace(" ", "");
                }
                catch { /* Do not thing. */ }

                // The file name is "Exp" followed by a two-digit-year timestamp to the second,
                // with "(FormName)" appended when a name was found.
                fileName = "Exp" + DateTime.Now.ToString("yyMMdd_HHmmss");

                // 파일명 + 화면명 으로 엑셀파일명 자동 변경하는 부분
                if (sFormName != string.Empty)
                {
                    fileName += string.Format("({0})", sFormName);
                }

                // The chosen name is also kept on GVar.ExcelFileName for code that runs after the
                // export.
                GVar.ExcelFileName = fileName;

                // 엑셀 확장자 설정이 Excel 97-2003 (.xls)인지 확인
                if (Properties.Settings.Default.ExcelExtension == 0)
                    isXls = true;
                else
                    isXls = false;

                // 엑셀 이미지 여부설정값이 true 인지 아닌지 확인 
                if (Properties.Settings.Default.ExcelImg)
                {
                    var fileDir = AppDomain.CurrentDomain.BaseDirectory + "\\이미지파일";
                    bool autoDown = bool.Parse(GVar.ConfigDB.GetValue("상품이미지웹공유", false.ToString()));
                    string sql = string.Empty;

                    // When image export is enabled, every product with a non-empty pic1 is read,
                    // ordered by code, and handed to the grid export as an extra table of product
                    // code to image path.
                    sql = "SELECT a.code as pcode, a.pic1 as imgpath ";
                    sql += " FROM product_m as a ";
                    sql += " WHERE a.pic1 <> '' ";
                    sql += " ORDER BY a.code";

                    DataTable dt = GVar.Db.GetDataTable(sql);

                    // The grid export receives the .xls choice taken from the ExcelExtension
                    // setting, where 0 selects the Excel 97-2003 format.
                    bResult = _dataGrid.ExportToExcel(_isSkipMsgBox, _isOpenExcel, isXls, fileName, _isAllowPrinting, _isAllowSubTotalColor, _bMargeMustYn, _isShowBandsHeader, dt);
                }
                else
                    bResult = _dataGrid.ExportToExcel(_isSkipMsgBox, _isOpenExcel, isXls, fileName, _isAllowPrinting, _isAllowSubTotalColor, _bMargeMustYn, _isShowBandsHeader);
            }

            return bResult;
        }

        public static string GetExcelConnectString(string _path)
        {
            // Substring needs a path of at least four characters, otherwise it throws
            // ArgumentOutOfRangeException.
            string extension = _path.Substring(_path.Length - 4, 4);

            // The connection string always names the ACE OLEDB 12.0 provider with Excel 12.0
            // properties and embeds the path as given.
            return string.Format("Provider=Microsoft.ACE.OLEDB.12.0; Extended Properties = Excel 12.0;Data Source = {0};", _path);
        }

        public static DataTable GetCodeDictionary(int _categoryCode)
        {
            // Cached in two layers: the whole dictionary per language under "GMod.CodeDict.{lang}"
            // for 60 minutes, and each filtered category under "GMod.CodeDict.{cat}.{lang}" with
            // no expiration set. Callers share the cached DataTable instance, so changing it
            // changes what later callers get.
            string key = string.Format("GMod.CodeDict.{0}.{1}", _categoryCode, Properties.Settings.Default.Language);
            ObjectCache memoryCache = MemoryCache.Default;

            DataTable resultTable = memoryCache[key] as DataTable;

            if (resultTable == null)
            {
                string backupTableKey = string.Format("GMod.CodeDict.{0}", Properties.Settings.Default.Language);
                DataTable backupTable = memoryCache[backupTableKey] as DataTable;

                // The full table is read only when it is not cached, so many categories cost one
                // query per language per hour.
                if (backupTable == null)
                {
                    string sql = "SELECT cate_code, code, name FROM " + GetTransTable("code_dictionary");

                    // Korean reads the base table with all its rows; any other language reads the
                    // _translation table filtered by lang_code.
                    if (Properties.Settings.Default.Language != "ko-KR") // original : ko-KR, translate : en-US
                    {
                        sql += string.Format(" WHERE lang_code = '{0}'", Properties.Settings.Default.Language);
                    }

                    sql += " ORDER BY cate_code, code";

                    backupTable = GVar.Db.GetDataTable(sql);

                    CacheItemPolicy policy = new CacheItemPolicy();
                    policy.AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(60);

                    memoryCache.Add(backupTableKey, backupTable, policy);
                }

                // The row filter is "cate_code = N" sorted by code, and ToTable keeps only the
                // code and name columns with duplicates allowed.
                string foundString = string.Format("cate_code = {0}", _categoryCode);

                DataView dv = new DataView(backupTable, foundString, "code", DataViewRowState.CurrentRows);
                resultTable = dv.ToTable(false, "code", "name");

                CacheItemPolicy policy2 = new CacheItemPolicy();
                // MemoryCache.Add leaves an existing entry alone and returns false, so if another
                // caller cached the key first, this call still returns its own table.
                memoryCache.Add(key, resultTable, policy2);
            }

            return resultTable;
        }

        public static DataTable GetCodeDictionaryBizMode(int _categoryCode, BizMode _bizMode)
        {
            // The key includes the business mode, so each category, mode and language combination
            // is cached separately and never expires by time.
            string key = string.Format("GMod.CodeDict.{0}.{1}.{2}", _categoryCode, _bizMode, Properties.Settings.Default.Language);
            ObjectCache memoryCache = MemoryCache.Default;

            DataTable resultTable = memoryCache[key] as DataTable;

            if (resultTable == null)
            {
                // Queried directly rather than from the shared full table; the MySQL IF replaces
                // the name of code 0 with the title for the business mode, looked up in
                // GVar.BizModeTitle by the enum's integer value.
                string sql = string.Format("SELECT code, if(code = 0, '{0}', name) AS name FROM {1} WHERE cate_code = {2}", GVar.BizModeTitle[(int)_bizMode]
                                        , GetTransTable("code_dictionary"), _categoryCode);
                // An empty alias makes GetTransWhr add an unqualified lang_code condition for
                // non-Korean languages, placed after the WHERE already in the query.
                sql += GetTransWhr(string.Empty);

                sql += " ORDER BY code";

                resultTable = GVar.Db.GetDataTable(sql);

                CacheItemPolicy policy = new CacheItemPolicy();

                // Cached with a default policy, which sets no expiration.
                memoryCache.Add(key, resultTable, policy);
            }

            return resultTable;
        }

        public static DataTable GetCodeDictionaryAcntInputType()
        {
            // Cached under its own key per language, separate from the category 7 table it is
            // built from.
            string key = string.Format("GMod.CodeDictAcnt7.{0}", Properties.Settings.Default.Language);
            ObjectCache memoryCache = MemoryCache.Default;

            DataTable resultTable = memoryCache[key] as DataTable;

            if (resultTable == null)
            {
                // Built from category 7 of GetCodeDictionary; Clone copies only the schema, so the
                // shared cached table is not changed.
                DataTable backupTable = GetCodeDictionary(7);
                resultTable = backupTable.Clone();

                // The first row is a whole-list entry with code -1 and a resource string as its
                // name.
                AddNewRowWhole(resultTable, -1, Properties.Resources.Str06308);

                foreach (DataRow each in backupTable.Rows)
                {
                    // Convert.ToSByte throws OverflowException for a code outside -128 to 127, so
                    // category 7 codes must stay in that range.
                    sbyte code = Convert.ToSByte(each["code"]);

                    // Only codes 1, 30, 40, 51 through 59 and 80 are copied; ImportRow keeps each
                    // row's values in dictionary order.
                    if (code == 1
                        || code == 30
                        || code == 40
                        || (code >= 51 && code <= 59)
                        || code == 80)
                    {
                        resultTable.ImportRow(each);
                    }
                }

                CacheItemPolicy policy = new CacheItemPolicy();
                memoryCache.Add(key, resultTable, policy);
            }

            return resultTable;
        }

        private static void AddNewRowWhole(DataTable _table, sbyte _code, string _name)
        {
            // The table must have code and name columns; the sbyte code is stored through the
            // column's own type.
            DataRow newRow = _table.NewRow();

            newRow["code"] = _code;
            newRow["name"] = _name;

            _table.Rows.Add(newRow);
        }

        /// <summary>
        /// Determine debit or credit type by account book type.
        /// </summary>
        /// <param name="_acntBookType"></param>
        /// <returns></returns>
        public static AccountDrCrType GetAcntDrCr(AccountBookType _acntBookType)
        {
            // Deposit slips, credit entries and credit closings are credit; every other value,
            // including any added later, is debit.
            switch (_acntBookType)
            {
                case AccountBookType.DepositSlip:
                case AccountBookType.Credit:
                case AccountBookType.CloseCr:
                    return AccountDrCrType.Credit;
                default:    // None, Debit, CloseDr, PaymentVoucher
                    return AccountDrCrType.Debit;
            }
        }

        public static bool IsAcntTransferSlip(AccountBookType _acntBookType)
        {
            // Only payment vouchers and deposit slips count as non-transfer slips; every other
            // value is a transfer slip.
            switch (_acntBookType)
            {
                case AccountBookType.PaymentVoucher:
                case AccountBookType.DepositSlip:
                    return false;

                default:    // None, Debit, Credit, CloseDr, CloseCr
                    return true;
            }
        }

        /// <summary>
        /// Recalculate box quantity and piece quantity from quantity
        /// </summary>
        /// <param name="_table"></param>
        /// <param name="_rowHandle"></param>
        /// <param name="_boxFieldName"></param>
        /// <param name="_pieceFieldName"></param>
        /// <param name="_qtyFieldName"></param>
        public static void ReCalculateBoxQty(DataTable _table, int _rowHandle, string _boxFieldName = "box_qty"
            , string _pieceFieldName = "piece_qty", string _qtyFieldName = "qty")
        {
            // A null table or negative row handle returns silently; a handle at or past Rows.Count
            // throws when the row is read below.
            if (!(_table != null && _table.Rows.Count >= 0) || _rowHandle < 0)
                return;

            // The box and piece fields are left untouched unless box units are enabled.
            if (!GVar.IsBoxUse)
                return;

            DataRow row = _table.Rows[_rowHandle];

            // Values are parsed from their strings in the current culture, so DBNull, which gives
            // an empty string, throws FormatException.
            double packQty = double.Parse(row["packqty"].ToString());
            double qty = double.Parse(row[_qtyFieldName].ToString());

            // Zero quantity clears both fields; a pack size below 1 puts everything in pieces; a
            // pack size of 1 puts everything in boxes.
            if (qty == 0)
            {
                _table.Rows[_rowHandle][_boxFieldName] = 0;
                _table.Rows[_rowHandle][_pieceFieldName] = 0;
            }
            else if (packQty < 1)
            {
                _table.Rows[_rowHandle][_boxFieldName] = 0;
                _table.Rows[_rowHandle][_pieceFieldName] = qty;
            }
            else if (packQty == 1)
            {
                _table.Rows[_rowHandle][_boxFieldName] = qty;
                _table.Rows[_rowHandle][_pieceFieldName] = 0;
            }
            else // box qty > 1
            {
                // Otherwise boxes are the truncated quotient and pieces the remainder: qty 30 with
                // pack 12 gives 2 boxes and 6 pieces. The remainder keeps the sign of qty, so -30
                // gives -2 and -6.
                _table.Rows[_rowHandle][_boxFieldName] = (int)(qty / packQty);
                _table.Rows[_rowHandle][_pieceFieldName] = (qty % packQty);
            }
        }

        /// <summary>
        /// Calculate a box quantity from a actual quantity
        /// </summary>
        /// <param name="_totQty"></param>
        /// <param name="_packQty"></param>
        /// <param name="_boxQty"></param>
        /// <param name="_pieceQty"></param>
        public static void CalculateQtyToBox(double _totQty, int _packQty, out double _boxQty, out double _pieceQty)
        {
            // A zero pack size puts the whole truncated total in pieces.
            if (_packQty == 0)
            {
                _boxQty = 0;
                _pieceQty = Math.Truncate(_totQty);
            }
            else
            {
                long remQty;

                // Both values are cast to long first, so fractions are dropped: 25.7 with pack 12
                // gives 2 boxes and 1 piece.
                _boxQty = Math.DivRem((long)_totQty, (long)_packQty, out remQty);
                _pieceQty = remQty;
            }
        }
        /// <summary>
        /// Boxes are taken first, bowls from the box remainder, pieces last. Example: total 27, box
        /// 10, bowl 3 gives 2 boxes, 2 bowls and 1 piece.
        /// </summary>
        public static void CalculateQtyToBox(double _totQty, int _boxPackQty, int _bowlPackQty, out double _boxQty, out double _bowlQty, out double _pieceQty)
        {
            if (_boxPackQty == 0)
            {
                _boxQty = 0;

                if (_bowlPackQty == 0)
                {
                    _bowlQty = 0;
                    _pieceQty = Math.Truncate(_totQty);
                }
                else
                {
                    long remTotQty;
                    _bowlQty = Math.DivRem((long)_totQty, (long)_bowlPackQty, out remTotQty);
                    _pieceQty = remTotQty;
                }
            }
            else
            {
                long remTotQty;

                // With a box size, the total is split into boxes before any bowls, so bowls never
                // hold more than one box's worth.
                _boxQty = Math.DivRem((long)_totQty, (long)_boxPackQty, out remTotQty);

                if (_bowlPackQty == 0)
                {
                    _bowlQty = 0;
                    _pieceQty = remTotQty;
                }
                else
                {
                    long remBoxQty;
                    // Bowls come from the box remainder, not from the total, so 27 with sizes 10
                    // and 3 gives 7 split into 2 bowls and 1 piece.
                    _bowlQty = Math.DivRem(remTotQty, (long)_bowlPackQty, out remBoxQty);
                    _pieceQty = remBoxQty;
                }
            }
        }

        /// <summary>
        /// Calculate a actual quantity from box quantity
        /// </summary>
        /// <param name="_packQty"></param>
        /// <param name="_boxQty"></param>
        /// <param name="_pieceQty"></param>
        /// <param name="_totQty"></param>
        public static void CalculateBoxToQty(int _packQty, double _boxQty, double _pieceQty, out double _totQty)
        {
            // Inverse of CalculateQtyToBox: 2 boxes of 12 plus 6 pieces gives 30.
            _totQty = (_boxQty * _packQty) + _pieceQty;
        }
        public static void CalculateBoxToQty(int _boxPackQty, int _bowlPackQty, double _boxQty, double _bowlQty, double _pieceQty, out double _totQty)
        {
            // Inverse of the three-level split: 2 × 10 + 2 × 3 + 1 gives back 27.
            _totQty = (_boxQty * _boxPackQty) + (_bowlQty * _bowlPackQty) + _pieceQty;
        }
        
        /// <summary>
        /// Release or lock the system.
        /// </summary>
        /// <param name="iLockType"></param>
        /// <returns></returns>
        public static bool SystemLock(int iLockType)
        {
            bool bResult = false;

            // Lock type 0 releases the lock by writing "0" as the reason only; the stored PC name
            // and time from the last lock stay as they were.
            if (iLockType == 0)
            {
                GVar.ConfigDB.SetValue("시스템차단사유", "0");
            }
            else
            {
                // Any nonzero type is stored as the reason, together with this computer's name and
                // the local time in "yyyy-MM-dd HH:mm:ss" format.
                GVar.ConfigDB.SetValue("시스템차단사유", iLockType.ToString());

                GVar.ConfigDB.SetValue("시스템차단자리", MyPC.GetMyComputerName());

                GVar.ConfigDB.SetValue("시스템차단시간", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            // Always returns true once the values are written; there is no failure result.
            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Change sale type to sale types category
        /// </summary>
        /// <param name="_saleType">sale_type</param>
        /// <returns>Sale types category</returns>
        public static SaleTypesCategory GetSaleTypesCategory(SaleType _saleType)
        {
            switch (_saleType)
            {
                case SaleType.SaleOfMoney:
                case SaleType.SaleOfCredit:
                    return SaleTypesCategory.NormalCategory;

                case SaleType.ReturnOfMoney:
                case SaleType.ReturnOfCredit:
                    return SaleTypesCategory.ReturnCategory;

                case SaleType.FreeOfMoney:
                case SaleType.FreeOfCredit:
                case SaleType.FreeOther:
                    return SaleTypesCategory.FreeCategory;

                // Any sale type not listed, including values added later, is counted as normal.
                default:
                    return SaleTypesCategory.NormalCategory;
            }
        }

        public static bool IsValidateNumber(string _sText)
        {
            bool bResult;

            double val;
            // NumberStyles.Any with the invariant culture accepts signs on either side, thousands
            // separators, currency symbols, parentheses and exponents.
            bResult = double.TryParse(_sText, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out val);
            if (bResult)
            {
                // INFO: 윈도우7에서 2015-05를 -2015-05로 인식해버림(대쉬가 다른 코드값) 그래서 2차 체크해본다.
                string sRe = _sText;
                // The parsed number's own text is removed from the input; if only "+" remains, as
                // for "+5" or "5+", the input is rejected. "-5" leaves nothing behind and is
                // accepted.
                sRe = sRe.Replace(val.ToString(), "");
                if (sRe == "+")
                    bResult = false;
            }

            return bResult;
        }

        public static bool CheckSecurityIP()
        {
            string _sIP = string.Empty;

            _sIP = MyPC.GetExternalIPAddress();

            // Any active security_ip row with this external address makes the method return false;
            // with none it returns true. The address is escaped with AddSlashes before it is
            // placed in the SQL.
            if (GVar.Db.GetRowCount("security_ip", "ipv4 = '" + GVar.Db.AddSlashes(_sIP) + "' AND isuse = 1") > 0)
            {
                return false;
            }

            return true;
        }

        public static bool CheckSecurityMAC(int _usercode, ref string _sLocalMac)
        {
            bool bResult = false;
            bool bInsert = false;
            bool bUpdate = false;
            string sMac = string.Empty;
            string sPCName = string.Empty;
            string sql = string.Empty;

            // The MAC address and computer name of this machine are the keys for both security
            // tables.
            sMac = MyPC.GetMacAddress();
            sPCName = MyPC.GetMyComputerName();

            // MAC 자료 확인
            sql = "SELECT s.isapproval FROM security_mac AS s WHERE s.mac = '" + GVar.Db.AddSlashes(sMac) + "'";
            // The first lookup asks only whether the MAC itself is known and approved, independent
            // of the user.
            DataTable dtMac = GVar.Db.GetDataTable(sql);
            // An unknown MAC is recorded as unapproved, a user link is added below, and the result
            // stays false, so a first login from a new machine is refused.
            if (dtMac.Rows.Count == 0)
            {
                // MAC 자료 생성
                sql = " INSERT INTO security_mac (mac, pcname,  isapproval, data_created, data_creator) VALUES (";
                sql = sql + " '" + GVar.Db.AddSlashes(sMac) + "',";
                sql = sql + " '" + GVar.Db.AddSlashes(sPCName) + "',";
                sql += " 0, ";
                sql += " NOW(), ";
                sql = sql + _usercode.ToString() + " )";

                GVar.Db.ExecuteNonQuery(sql);

                bInsert = true;
            }
            else
            {
                // MAC + 아이디 자료 확인
                sql = " SELECT isapproval, user_code FROM securitymac_x_employees WHERE mac =  '" + GVar.Db.AddSlashes(sMac) + "'";
                DataTable dtMacUsrCode = GVar.Db.GetDataTable(sql);

                // Approval is read through ConvertToInt, so a stored 1 or "True" both count as
                // approved.
                int iMacIsapproval = GMod.ConvertToInt(dtMac.Rows[0]["isapproval"].ToString());

                // An approved MAC admits every user: the result is true, and the user link is
                // added when missing or otherwise its last-use time is refreshed.
                if (iMacIsapproval == 1)
                {
                    bResult = true;
                    if (dtMacUsrCode.Rows.Count == 0)
                    {
                        bInsert = true;
                    }
                    else
                    {
                        DataRow[] foundRows = dtMacUsrCode.Select("user_code = " + _usercode.ToString());

                        if (foundRows.Length == 0)
                            bInsert = true;
                        else
                            bUpdate = true;
                    }
                }
                else
                {
                    // For an unapproved MAC, only the per-user link can grant access, and a newly
                    // added link starts unapproved.
                    if (dtMacUsrCode.Rows.Count == 0)
                    {
                        bInsert = true;
                    }
                    else
                    {
                        DataRow[] foundRows = dtMacUsrCode.Select("user_code = " + _usercode.ToString());

                        if (foundRows.Length == 0)
                        {
                            // 데이터를 인서트 한다.
                            bInsert = true;
                        }
                        else
                        {
                            bUpdate = true;

                            // An existing link admits this user only when its own approval is 1;
                            // the last-use time is refreshed either way.
                            int iIsapproval = GMod.ConvertToInt(foundRows[0]["isapproval"].ToString());
                            if (iIsapproval == 1)
                            {
                                bResult = true;
                            }
                            else
                            {
                                bResult = false;
                            }
                        }
                    }
                }
            }

            if (bInsert)
            {
                // New links always start with approval 0, so access for a new user on an
                // unapproved machine must be granted afterwards in the table.
                sql = " INSERT INTO securitymac_x_employees ( mac, user_code, isapproval, lastdate, data_created, data_creator ) ";
                sql += " VALUES (";
                sql = sql + " '" + GVar.Db.AddSlashes(sMac) + "', ";
                sql = sql + _usercode.ToString() + ",";
                sql += " 0, ";
                sql += " NOW(), ";
                sql += " NOW(), ";
                sql = sql + _usercode.ToString() + " ) ";
                GVar.Db.ExecuteNonQuery(sql);
            }

            if (bUpdate)
            {
                // The update only refreshes lastdate for this MAC and user pair; mac is set to the
                // value it already has.
                sql = " UPDATE securitymac_x_employees SET";
                sql = sql + " mac = '" + GVar.Db.AddSlashes(sMac) + "', ";
                sql += " lastdate = NOW()";
                sql = sql + " WHERE mac = '" + GVar.Db.AddSlashes(sMac) + "'";
                sql = sql + "AND user_code = " + _usercode.ToString();

                GVar.Db.ExecuteNonQuery(sql);
            }

            // The MAC is handed back only on refusal, for the message shown by CheckSecurityAll.
            if (!bResult)
            {
                _sLocalMac = sMac;
            }

            return bResult;
        }
        public static bool CheckSecurityTIME(int _usercode)
        {

            bool bResult = false;
            string _sql = string.Empty;

            string _sTime = string.Empty;
            string _sStime1 = string.Empty;
            string _sEtime1 = string.Empty;
            string _sStime2 = string.Empty;
            string _sEtime2 = string.Empty;

            bool _bRes1 = false;
            bool _bRes2 = false;

            // Server time is cut to minutes as "HH:MM:00". Because t.isuse = 1 is in the WHERE
            // clause, a user with no active security_time row gets no row at all.
            _sql = "SELECT CONCAT(LEFT(CURTIME(), 6), '00') AS CURTIME, stime1, etime1, stime2, etime2 FROM employees AS u LEFT JOIN security_time AS t ON (t.user_code = u.code)";
            _sql = _sql + " WHERE u.code = " + _usercode.ToString();
            _sql += " AND t.isuse = 1";

            DataTable dtTime = GVar.Db.GetDataTable(_sql);

            // No active restriction means the user is allowed at any time.
            if (dtTime.Rows.Count == 0)
            {
                bResult = true;
            }
            else
            {
                // The alias is CURTIME but the lookup uses "curtime"; DataTable column names match
                // without regard to case. Only the first row is used.
                _sTime = dtTime.Rows[0]["curtime"].ToString();

                _sStime1 = dtTime.Rows[0]["stime1"].ToString();
                _sEtime1 = dtTime.Rows[0]["etime1"].ToString();
                _sStime2 = dtTime.Rows[0]["stime2"].ToString();
                _sEtime2 = dtTime.Rows[0]["etime2"].ToString();

                // Times are compared as strings, so they must share the "HH:MM:SS" form with
                // two-digit hours. A start later than its end wraps past midnight: 22:00:00 to
                // 06:00:00 blocks 23:30 and allows 12:00.
                if (_sStime1.CompareTo(_sEtime1) > 0)
                {
                    if (_sTime.CompareTo(_sStime1) >= 0 || _sTime.CompareTo(_sEtime1) <= 0)
                    {
                        _bRes1 = false;
                    }
                    else
                    {
                        _bRes1 = true;
                    }
                }
                else if (_sStime1.CompareTo(_sEtime1) < 0)
                {
                    if (_sTime.CompareTo(_sStime1) >= 0 && _sTime.CompareTo(_sEtime1) <= 0)
                    {
                        _bRes1 = false;
                    }
                    else
                    {
                        _bRes1 = true;
                    }
                }
                else
                {
                    _bRes1 = true;
                }

                // The second window uses the same rules; an equal start and end, including two
                // empty values, leaves it unused.
                if (_sStime2.CompareTo(_sEtime2) > 0)
                {
                    if (_sTime.CompareTo(_sStime2) >= 0 || _sTime.CompareTo(_sEtime2) <= 0)
                    {
                        _bRes2 = false;
                    }
                    else
                    {
                        _bRes2 = true;
                    }
                }
                else if (_sStime2.CompareTo(_sEtime2) < 0)
                {
                    if (_sTime.CompareTo(_sStime2) >= 0 && _sTime.CompareTo(_sEtime2) <= 0)
                    {
                        _bRes2 = false;
                    }
                    else
                    {
                        _bRes2 = true;
                    }
                }
                else
                {
                    _bRes2 = true;
                }

                // Access is granted only when the current time falls outside both blocked windows.
                if (_bRes1 && _bRes2)
                {
                    bResult = true;
                    return bResult;
                }
            }

            return bResult;
        }
        public static bool CheckSecurityAll(int usercode)
        {
            // User code 1 skips every check.
            if (usercode == 1)
                return true;

            // IP 체크
            bool bCheckIP;
            // Each check is switched on by a ConfigDB flag read with bool.Parse and a default of
            // False; a stored value other than True or False, in any case, throws FormatException.
            bCheckIP = bool.Parse(GVar.ConfigDB.GetValue("IP접속제한사용", false.ToString()));
            if (bCheckIP)
            {
                // The check returns true when the external IP is NOT listed as active in security_ip
                // (an allow-list), so true here means the address is blocked.
                if (CheckSecurityIP())
                {
                    MessageBox.Show(Properties.Resources.Str06423 + "\n" + Properties.Resources.Str06424, Properties.Resources.Str04115);
                    return false;
                }
            }

            // MAC 체크
            bool bCheckMAC;
            // The MAC check runs only after the IP check passes; because it writes rows, a login
            // refused by IP leaves no MAC records.
            bCheckMAC = bool.Parse(GVar.ConfigDB.GetValue("MAC접속제한사용", false.ToString()));
            if (bCheckMAC)
            {
                string _smac = string.Empty;
                // The MAC returned on refusal is shown in the message so the machine can be
                // approved.
                if (!CheckSecurityMAC(usercode, ref _smac))
                {
                    MessageBox.Show(Properties.Resources.Str06425 + "\n" + string.Format(Properties.Resources.Str06430, _smac),
                        Properties.Resources.Str04115);
                    return false;
                }
            }

            // 시간 체크
            bool bCheckTime;
            // The time check runs last, and the first failing check stops the rest.
            bCheckTime = bool.Parse(GVar.ConfigDB.GetValue("접속제한시간사용", false.ToString()));
            if (bCheckTime)
            {
                if (!CheckSecurityTIME(usercode))
                {
                    MessageBox.Show(Properties.Resources.Str06426 + "\n" + Properties.Resources.Str06427, Properties.Resources.Str04115);
                    return false;
                }
            }

            return true;
        }

        public static long GetFileSize(string _sFilePath)
        {
            // FileInfo.Length throws FileNotFoundException for a path that does not exist.
            FileInfo fileInfo = new FileInfo(_sFilePath);
            return fileInfo.Length;
        }

        public static double GetFileSizeTrans(double _dByte, int _iType = 0)
        {
            double dRes = 0;

            // Zero bytes returns 0 without formatting.
            if (_dByte == 0)
                return dRes;

            // Type 1 gives megabytes and type 2 gigabytes; any other type gives 0. The value is
            // formatted and parsed in the same current culture, so it round-trips: 5242880 bytes
            // with type 1 gives 5.
            switch (_iType)
            {
                case 0:
                    // "0.##" rounds to two decimals and keeps the leading zero, so values below
                    // 0.005 give 0. Example: 1536 bytes with type 0 gives 1.5 KB.
                    dRes = Double.Parse(string.Format("{0:0.##}", _dByte / 1024));
                    break;
                case 1:
                    dRes = Double.Parse(string.Format("{0:0.##}", _dByte / 1048576));
                    break;
                case 2:
                    dRes = Double.Parse(string.Format("{0:0.##}", _dByte / 1073741824));
                    break;
            }

            return dRes;
        }

        public static void StartOffLineMode(string _sDbUser)
        {
            // The helper executable must sit in the application directory; when it is missing
            // nothing is started and nothing is reported.
            string offlineExe = AppDomain.CurrentDomain.BaseDirectory + "OffLineJego3CS.exe";
            // The argument string is a fixed prefix followed by the database user name passed in.
            if (File.Exists(offlineExe))
                Process.Start(offlineExe, "/AUKEY54;" + _sDbUser);
        }

        public static void StartOffLineSync(bool bMsg = false)
        {
            // Without a POS license the notice is shown whether or not bMsg is set.
            if (!GVar.License.IsPosLicensed)
            {
                MsgBox.ShowInformation("POS 사용자만 오프라인 동기화 가능합니다.");
                return ;
            }

            try
            {
                // At most one sync process is started: if any process named OffLineSync is
                // running, the method returns and, with bMsg, says so.
                Process[] processes = Process.GetProcessesByName("OffLineSync");
                if (processes.Length > 0)
                {
                    if (bMsg)
                    {
                        MsgBox.ShowInformation(Properties.Resources.Str06429);
                    }
                    return ;
                }

                // With bMsg the user must confirm before the sync starts; without it the sync
                // starts silently.
                if (bMsg)
                {
                    if (MsgBox.ShowYesNo(Properties.Resources.Str06432, Properties.Resources.Str06431) == MessageBoxResult.No)
                    {
                        return ;
                    }
                }

                string offlineExe = AppDomain.CurrentDomain.BaseDirectory + "OffLineSync.exe";
                if (File.Exists(offlineExe))
                {
                    // The argument is a fixed prefix and then semicolon-terminated fields:
                    // database user, login ID, database host, two options from the
                    // OffLineSyncWindow user config, and the per-user config file path.
                    string param = "/AUKEY54;";
                    param += string.Format("{0};", GVar.Db.DbUser);
                    param += string.Format("{0};", GVar.LoginUser.UserID);
                    param += string.Format("{0};", GVar.Db.DbHost);
                    // The two options default to False for all data and True for excluding current
                    // stock when the user has never saved them.
                    param += string.Format("{0};", GetUserConfig("OffLineSyncWindow").GetValue("전체자료", false.ToString()));
                    param += string.Format("{0};", GetUserConfig("OffLineSyncWindow").GetValue("현재고제외", true.ToString()));
                    // The per-user roaming and local config path is passed so the sync process can
                    // read the same user settings file.
                    param += string.Format("{0};", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
                    Process.Start(offlineExe, param);
                }
            }
            catch { /* Nothing to do */ }
        }

        /// <summary>
        /// Determine use the print driver
        /// </summary>
        /// <returns></returns>
        public static bool DrivePrintYn()
        {
            bool bResult = true;

            // No installed printers means no print driver is available.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                bResult = false;
            }
            else
            {
                try
                {
                    // Asking for the default print queue is the second test; any exception, for
                    // example when no default printer is set, gives false.
                    PrintQueue defaultPrintQueue = new LocalPrintServer().DefaultPrintQueue;
                }
                catch
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        public static string CnvSQLData(string _sData)
        {
            string sConvStr;
            sConvStr = _sData;

            // Text is cut at the first NUL character found after the first position.
            if (sConvStr.IndexOf('\0') > 0)
            {
                sConvStr = sConvStr.Substring(0, sConvStr.IndexOf('\0'));
            }

            // Single quotes are doubled and backslashes doubled, so O'Neil\x becomes O''Neil\\x.
            // Neither replacement adds the other's character, so their order does not matter.
            sConvStr = sConvStr.Replace("'", "''");
            sConvStr = sConvStr.Replace(@"\", @"\\");

            return sConvStr;
        }

        /// <summary>
        /// 파일/폴더 명에 허용되지 않는 특수문자 변환
        /// </summary>
        /// <param name="_value">입력</param>
        /// <param name="cha">변경할 문자</param>
        /// <returns></returns>
        public static string SpecialCharChange(string _value, string cha = "")
        {
            // Nine characters not allowed in file names are replaced by cha, which removes them by
            // default: "a/b:c" with "_" gives "a_b_c". An empty string is returned as it is; a
            // null value throws at the first Replace.
            if (_value != "")
            {
                _value = _value.Replace(@"\", cha);
                _value = _value.Replace(@"/", cha);
                _value = _value.Replace(@":", cha);
                _value = _value.Replace(@"?", cha);
                _value = _value.Replace(@"<", cha);
                _value = _value.Replace(@">", cha);
                _value = _value.Replace(@"|", cha);
                _value = _value.Replace(@"""", cha);
                _value = _value.Replace(@"*", cha);

            }

            return _value;
        }

        /// <summary>
        /// MjDateTerm 콘트롤의 DateRange 설정을 적용 한다.
        /// </summary>
        /// <param name="_val"></param>
        /// <param name="_term"></param>
        public static void ApplyTermSetting(TermSettingType _val, MjDateTerm _term)
        {
            // Unknown values fall back to today, like TODAY.
            switch (_val)
            {
                case TermSettingType.TODAY:
                    _term.ToDay();
                    break;

                // The range ends at the current moment and starts the same time of day one day
                // earlier.
                case TermSettingType.FROM_YESTERDAY:
                    _term.SelectedDate1 = System.DateTime.Now.AddDays(-1);
                    _term.SelectedDate2 = System.DateTime.Now;
                    break;

                // One month here means 30 days back from now, not a calendar month.
                case TermSettingType.ONE_MONTH:
                    _term.SelectedDate1 = System.DateTime.Now.AddDays(-30);
                    _term.SelectedDate2 = System.DateTime.Now;
                    break;

                case TermSettingType.THIS_MONTH:
                    _term.ThisMonth();
                    break;

                // Both ends are taken from the previous month, so the range covers that whole
                // calendar month.
                case TermSettingType.LAST_MONTH:
                    _term.SelectedDate1 = System.DateTime.Now.AddMonths(-1).FirstDayOfMonth();
                    _term.SelectedDate2 = System.DateTime.Now.AddMonths(-1).LastDayOfMonth();
                    break;

                default:
                    _term.ToDay();
                    break;
            }

        }



        /// <summary>
        /// 서버시간 기준 입력일자가 과거인지 비교
        /// </summary>
        /// <param name="_dt"></param>
        /// <returns></returns>
        public static bool GetPastDayYN(DateTime _dt)
        {

            DateTime dtToday = System.DateTime.Now;
            TimeSpan dtTerm;

            string _sql = string.Empty;
            DataTable dt = null;

            // The server's date is used when the query returns a table, otherwise the local date.
            _sql = "SELECT CURDATE() as today";
            dt = GVar.Db.GetDataTable(_sql);
            if (dt != null)
            {
                dtToday = (DateTime)dt.Rows[0]["today"];
            }

            // Only calendar dates are compared: a date one day before the server date gives Days
            // -1 and true, and the same day gives false.
            dtTerm = _dt.Date - dtToday.Date;

            if (dtTerm.Days < 0)
            {
                return true;
            }

            return false;
        }

        public static string GetApplicationProductName()
        {
            // A fixed product name, independent of the language setting.
            return "천년 물류영상 기록";
        }

        public static string GetCultureImagePath(string cultureName)
        {
            // Returns the same path for every culture name.
            return "/Images/";
        }

        public static string GetTransTable(string _originTableName)
        {
            // Korean uses the base table; every other language uses the table with the
            // _translation suffix, which GetTransWhr then filters by lang_code.
            if (Properties.Settings.Default.Language == "ko-KR") // original : ko-KR, translate : en-US
            {
                return _originTableName;
            }
            else
            {
                return _originTableName + "_translation";
            }
        }

        /// <summary>
        /// 지정한 테이블의 번역 데이블 잠조 시 추가되는 Where절 문자열
        /// </summary>
        /// <param name="_tableAlias">테이블 별칭</param>
        /// <returns></returns>
        public static string GetTransWhr(string _tableAlias)
        {
            // The condition starts with " AND", so the caller's SQL must already contain a WHERE.
            // With alias "c" under en-US it gives " AND c.lang_code = 'en-US'".
            if (Properties.Settings.Default.Language == "ko-KR") // original : ko-KR, translate : en-US
            {
                return string.Empty;
            }
            else
            {
                if (_tableAlias == string.Empty)
                {
                    return string.Format(" AND lang_code = '{0}'", Properties.Settings.Default.Language);
                }
                else
                {
                    return string.Format(" AND {0}.lang_code = '{1}'", _tableAlias, Properties.Settings.Default.Language);
                }
            }
        }

        public static List<KeyValuePair<string, string>> GetLanguageItems()
        {
            // A new list on each call; the keys are the culture names that GetTransTable and
            // GetTransWhr compare against the Language setting.
            List<KeyValuePair<string, string>> langItems = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("ko-KR", "한국어"),
                new KeyValuePair<string, string>("en-US", "English (US)"),
            };

            return langItems;
        }

        /// <summary>
        /// 36진수 형태의 코드 생성
        /// </summary>
        /// <param name="value">일련번호</param>
        /// <returns>36진수</returns>
        public static string ToBase36(int value)
        {
            // Repeatedly divides by 36 and inserts each remainder's digit at the front: 36 gives
            // "10" and 1295 gives "ZZ". The do-while makes 0 give "0".
            const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder builder = new StringBuilder(13);

            do
            {
                // For a negative value the remainder is negative and wraps when cast to byte, so
                // the index is out of range and negative inputs throw.
                builder.Insert(0, digits[(byte)(value % 36)]);
                value = value / 36;
            }
            while (value != 0);

            return builder.ToString();
        }

        /// <summary>
        /// 해당 객체가 날짜인지 검사
        /// </summary>
        /// <param name="obj">날짜 검사 할 object 객체</param>
        /// <param name="datevalue">검사 결과 날짜</param>
        /// <returns>검사 결과</returns>
        public static bool IsDate(object obj, ref DateTime datevalue)
        {
            DateTime dt;
            // The object is read through ToString and parsed in the current culture; a null object
            // throws, and on failure datevalue is left unchanged.
            if (DateTime.TryParse(obj.ToString(), out dt))
            {
                datevalue = dt;
                return true;
            }

            return false;
        }


        /// <summary>
        /// 서버시간 조회
        /// </summary>
        public static DateTime GetSeverTime()
        {
            // Despite the name, the result is the server's date at midnight, not a time of day.
            DateTime dtToday = System.DateTime.Today;

            string _sql = string.Empty;
            DataTable dt = null;

            try
            {
                // Unlike GetPastDayYN, any exception here is caught and the local date is returned
                // instead.
                _sql = "SELECT CURDATE() as today";
                dt = GVar.Db.GetDataTable(_sql);
                if (dt != null)
                {
                    dtToday = (DateTime)dt.Rows[0]["today"];
                }
            }
            catch
            {
                dtToday = System.DateTime.Today;
            }

            return dtToday;
        }

        /// <summary>
        /// 코드사전 테이블 호출
        /// </summary>
        /// <param name="_categoryCode"></param>
        /// <returns></returns>
        public static FillComboBoxUtil.FillComboBoxData GetCodeDictionary_Dt(int _categoryCode)
        {
            // Nothing is queried here; the returned descriptor carries the SQL and field names for
            // FillComboBoxUtil to run.
            var l = new FillComboBoxUtil.FillComboBoxData();
            l.ValueField = "code";
            l.DisplayField = "name";

            string _sSqlCommand;
            // Always reads the base code_dictionary with no translation table and no caching,
            // unlike GetCodeDictionary.
            _sSqlCommand = "SELECT s.code, s.name FROM code_dictionary s";
            _sSqlCommand = _sSqlCommand + " WHERE s.cate_code = " + _categoryCode.ToString();
            _sSqlCommand += " ORDER BY s.code";

            l.FullSql = _sSqlCommand;

            return l;
        }

        /// <summary>
        /// Add day from a date
        /// </summary>
        /// <param name="date"></param>
        /// <param name="dayIndex"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string AddDay(DateTime date, int dayIndex, string format)
        {
            string addDateTime = "";
            try
            {
                // If the shifted date falls outside the DateTime range, AddDays throws and the
                // unshifted date is returned in the same format.
                addDateTime = date.AddDays(dayIndex).ToString(format);
            }
            catch (Exception)
            {
                addDateTime = date.ToString(format);
            }

            return addDateTime;
        }

        /// <summary>
        /// 로그인 화면 캡스락 키 확인
        /// </summary>
        /// <param name="txtPassword"></param>
        public static void CheckCapsLock(PasswordBox txtPassword)
        {
            // Checks the toggle state rather than whether the key is held, so it must be called
            // again, for example on each key press, to keep the tooltip in step.
            if ((Keyboard.GetKeyStates(Key.CapsLock) & KeyStates.Toggled) == KeyStates.Toggled)
            {
                // A new tooltip is created only when the box has none, so repeated calls while
                // Caps Lock stays on do not stack tooltips.
                if (txtPassword.ToolTip == null)
                {
                    System.Windows.Controls.ToolTip newTooltip = new System.Windows.Controls.ToolTip()
                    {
                        Content = "<Caps Lock>이 켜져 있습니다.",
                        PlacementTarget = txtPassword,
                        Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom
                    };

                    txtPassword.ToolTip = newTooltip;
                    newTooltip.IsOpen = true;
                }
            }
            else
            {
                // When Caps Lock is off, any ToolTip object on the box is closed and removed, not
                // only one created here.
                System.Windows.Controls.ToolTip existTooltip = txtPassword.ToolTip as System.Windows.Controls.ToolTip;
                if (existTooltip != null)
                {
                    existTooltip.IsOpen = false;
                    txtPassword.ToolTip = null;
                }
            }
        }

        public static void WriteUserLog(string remarks)
        {
            // Before login, or before ConfigDB is loaded, nothing is written.
            if (GVar.ConfigDB == null || GVar.LoginUser == null)
                return;

            // Logging is off unless the AddonUserLog option is set.
            if (!GVar.ConfigDB.AddonUserLog || GVar.LoginUser.IsAdmin) // 관리자는 사용자 로그 기록 않함
                return;

            string localIp = MyPC.GetExternalIPAddress();

            // Nothing is logged when IsRalnetiaOffice matches this machine's external address.
            if (IsRalnetiaOffice())
                return;

            string sql = string.Empty;
            int ecode = GVar.LoginUser.UserCode;

            // The row stores the user code, the server's NOW() and the remarks escaped with
            // AddSlashes.
            sql = "INSERT INTO userlog (ecode, logdate, remarks) VALUES";
            sql += " (";
            sql = sql + " '" + ecode.ToString() + "'";
            sql += ", NOW()";
            sql = sql + ", '" + GVar.Db.AddSlashes(remarks) + "'";
            sql += " )";

            GVar.Db.ExecuteNonQuery(sql);
        }

        public static bool IsRalnetiaOffice()
        {
            // Compares this machine's external address with the two office address values held on
            // GVar.
            string externalIp = MyPC.GetExternalIPAddress();
            return externalIp == GVar.DAEGU_OFFICE || externalIp == GVar.SEOUL_OFFICE;
        }

        public static string KorPad(string text, int length, bool isLeftPad)
        {
            // The result is a string whose code page 949 encoding is exactly length bytes; zero
            // gives an empty string, and a negative length throws when the byte array is created.
            if (length == 0)
                return "";

            // Length is in bytes of the Korean ANSI code page (949), not characters: a Korean
            // character takes two bytes there. (.NET's Encoding.Default is UTF-8, three bytes.)
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Encoding ansi = Encoding.GetEncoding(949);
            // The destination starts filled with space bytes, so any part not covered by the text
            // stays blank.
            byte[] dest = new byte[length];

            // 공백으로 채운다.
            for (int i = 0; i < dest.Length; i++)
                dest[i] = ansi.GetBytes(" ")[0];

            // Null text gives a string of length spaces.
            if (text == null)
                return ansi.GetString(dest, 0, dest.Length);

            byte[] textBytes;

            // 입력한 Text에 대한 테스트
            try
            {
                textBytes = ansi.GetBytes(text);
            }
            catch (Exception)
            {
                return "";
            }

            // Text that fits is copied to the end when isLeftPad is true and to the start
            // otherwise: "ab" with length 5 gives "   ab" or "ab   ".
            int byteLength = textBytes.Length;

            // 글자 수가 초과할 경우
            if (byteLength > length)
            {
                // Counts consecutive bytes with the high bit set, walking back from the cut point;
                // an odd count means the last kept byte starts a two-byte character and is
                // replaced by a space. "가나" is 4 bytes: length 3 gives "가 ", and length 2 gives
                // "가".
                bool checkHangul = false;
                for (int i = length - 1; i >= 0; i--)
                {
                    // 두번째 바이트가 7F보다 큰지 검사
                    if ((textBytes[i] & 0x80) != 0)
                        checkHangul = !checkHangul;
                    else
                        break;
                }

                // 다음 문자열이 올바르지 않을 경우 마지막 공백2로 변경
                if (checkHangul)
                    textBytes[length - 1] = ansi.GetBytes(" ")[0];

                // Only the first length bytes are kept; the rest of the text is dropped.
                Array.Copy(textBytes, 0, dest, 0, length);
            }
            else
            {
                // 우측 정렬
                if (isLeftPad)
                    Array.Copy(textBytes, 0, dest, length - textBytes.Length, textBytes.Length);
                else
                    Array.Copy(textBytes, 0, dest, 0, textBytes.Length);
            }

            try
            {
                // Decoding the padded bytes can give fewer characters than length, since each
                // Korean character takes two of the bytes.
                return ansi.GetString(dest, 0, dest.Length);
            }
            catch (Exception)
            {
                return "";
            }
        } // end KorPad


        /// <summary>
        /// 입력한 고객에대한 사용 또는 적립가능한 포인트 또는 매출금 반환
        /// </summary>
        /// <param name="_rowv">ccode recvdate usedate</param>
        /// <param name="_type">포인트는 0 매출금은 1</param>
        /// <returns>포인트 청산가능 금액</returns>
        public static double CheckPoint(DataRowView _rowv, int _type)
        {
            // Returns the balance still usable for the customer row, or -1 when the customer has
            // no earlier settled saving record.
            string sql = string.Empty;
            string _recvdate = string.Empty;
            string _savestr = string.Empty;
            string _usestr = string.Empty;
            double usedPoint;
            double dStandingPoint = 0.0;
            usedPoint = 0;

            // Type 0 works on the point columns and type 1 on the sales amount columns; the same
            // save and use column pair is used in every query below.
            if (_type == 0)
            {
                _savestr = "savepoint";
                _usestr = "usepoint";
            }
            else if (_type == 1)
            {
                _savestr = "savenum";
                _usestr = "usenum";
            }

            // The row view must supply ccode, usedate and recvdate.
            long ccode = ConvertToLong(_rowv["ccode"]);
            string usedate = GVar.Db.AddSlashes(_rowv["usedate"].ToString());

            // Settled savings are type 3 records whose usedate is set, not the '1900-01-01'
            // placeholder, and earlier than this row's usedate.
            sql = "SELECT recvdate, usedate, " + _savestr;
            sql += " FROM receive WHERE";
            sql += $" ccode = {ccode} AND usedate != '1900-01-01' AND type = 3 AND usedate < '{usedate}'";

            DataTable DTBSAVEPOINT = GVar.Db.GetDataTable(sql);
            _recvdate = _rowv["recvdate"].ToString();
            if (DTBSAVEPOINT.Rows.Count == 0)
            {
                // -1 is kept apart from a real balance of 0 so callers can tell that nothing was
                // settled before.
                return -1;
            }
            else
            {
                // Each settled saving is matched against the use recorded from the previous
                // boundary, starting at the row's recvdate, up to that saving's usedate; the
                // boundary then moves to that usedate.
                foreach (DataRow row in DTBSAVEPOINT.Rows)
                {
                    // The span's value is the saving plus any carried deficit minus the use in the
                    // span. Example: saving 100 with 130 used gives -30.
                    sql = $"SELECT ({row[_savestr]} + {usedPoint} - IFNULL(SUM({_usestr}), 0)) AS value FROM receive WHERE recvdate BETWEEN '{GVar.Db.AddSlashes(_recvdate)}' AND '{GVar.Db.AddSlashes(row["usedate"].ToString())}' AND ccode = {ccode}";
                    DataRow usedata = GVar.Db.GetDataRow(sql);
                    // Only a negative value is carried into the next span; a surplus is dropped.
                    // Continuing the example, a next saving of 50 with 10 used gives 50 - 30 - 10
                    // = 10, and the carry resets to 0.
                    if (double.Parse(usedata["value"].ToString()) < 0)
                    {
                        usedPoint = double.Parse(usedata["value"].ToString());
                    }
                    else
                    {
                        usedPoint = 0;
                    }
                    _recvdate = row["usedate"].ToString();
                }

                // Then every positive saving still open, with usedate on or after the row's
                // usedate or still the placeholder, is summed and the remaining deficit is added.
                sql = $"SELECT IFNULL(SUM({_savestr}), 0) AS val FROM receive WHERE ccode = {ccode} AND type = 3 AND {_savestr} > 0 AND (usedate >= '{usedate}' OR usedate = '1900-01-01')";
                DataRow rowSSaving = GVar.Db.GetDataRow(sql);
                dStandingPoint = double.Parse(rowSSaving["val"].ToString()) + usedPoint;

                // Finally all use recorded strictly after the last boundary is subtracted.
                // Example: open savings 200, deficit -30 and later use 40 give 130.
                sql = $"SELECT IFNULL(SUM({_usestr}), 0) AS val FROM receive WHERE recvdate > '{GVar.Db.AddSlashes(_recvdate)}' AND ccode = {ccode}";
                DataRow rowSReceive = GVar.Db.GetDataRow(sql);
                dStandingPoint -= double.Parse(rowSReceive["val"].ToString());
                return dStandingPoint;
            }
        }
    } // class
} // namespace
