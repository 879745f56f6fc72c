/*
 * Logs in as a different employee using an ID and a password. The editable combo box lists visible
 * non-blank login IDs and starts with the current user's ID. btnLogin_Click checks the input, then
 * calls IsLoginOk, which matches the ID and the SHA-256 hash of the password against a visible
 * employee, writes a user log entry and calls GMod.LoadLoginoffice. Next it runs a security check
 * on the now-current user and reloads the previous user's code if that check fails. Only after
 * both checks pass does it update the login info and close with DialogResult true.
 */
using MjLib;
using MjWpfForms;
using Garbenix.Modules;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Garbenix
{
    public partial class LoginOtherIdWindow : Window
    {
        //---------------------------------------------------------------------
        public LoginOtherIdWindow()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When the shared load routine returns false, the window closes before any query runs.
            if (!GMod.WindowLoadedCommon(this, null))
            {
                Close();
                return;
            }
            
            FillUserIds();

            // Because the box starts with the current ID, pressing login without editing it hits
            // the same-user check in btnLogin_Click.
            cmbUserID.Text = GVar.LoginUser.UserID;

            // PART_EditableTextBox is the template part of an editable WPF ComboBox; it can only
            // be found once the template is applied, and setting Upper there converts typed
            // letters to capitals.
            TextBox editTf = cmbUserID.Template.FindName("PART_EditableTextBox", cmbUserID) as TextBox;
            if (editTf != null)
                editTf.CharacterCasing = CharacterCasing.Upper;

            cmbUserID.Focus();
        }

        //---------------------------------------------------------------------
        private void FillUserIds()
        {
            string sql = "SELECT login_id FROM employees WHERE hidden = 0 AND login_id<>'' ORDER BY login_id";

            DataTable dt = GVar.Db.GetDataTable(sql);

            cmbUserID.ItemsSource = dt.DefaultView;
            cmbUserID.DisplayMemberPath = "login_id";
        }

        //---------------------------------------------------------------------
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        //---------------------------------------------------------------------
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Only a fully empty text is refused here; whitespace goes on to the database lookup.
            if ( cmbUserID.Text == string.Empty)
            {
                MessageBox.Show(Properties.Resources.Str04113);
                cmbUserID.Focus();
                return;
            }

            // The comparison ignores case, so a differently cased form of the current ID is
            // refused too.
            if (string.Compare(cmbUserID.Text, GVar.LoginUser.UserID, true) == 0) 
            {
                MessageBox.Show(Properties.Resources.Str04112);
                cmbUserID.Focus();
                return ;
            }

            // Captured before IsLoginOk, because that call ends in LoadLoginoffice and
            // CheckSecurityAll below reads GVar.LoginUser afterwards.
            int prevUserCode = GVar.LoginUser.UserCode;
            // This path covers an unknown ID, a wrong password, a failed query or a false from
            // LoadLoginoffice, so focus goes back to the password box.
            if (!IsLoginOk())
            {
                MessageBox.Show(Properties.Resources.Str04131, Properties.Resources.Str04115);
                txtPassword.Focus();
                return;
            }

            // IsLoginOk already loaded the new user: a refused login goes back to the user who was working.
            if (!GMod.CheckSecurityAll(GVar.LoginUser.UserCode))
            {
                GMod.LoadLoginoffice(prevUserCode);
                return;
            }

            // Reached only when the credentials matched, the new user loaded and the security
            // check passed.
            GVar.ConnectMng.UpdateLoginInfo();

            FloatMsg.Show(Properties.Resources.Str04111, false, 1000);
            DialogResult = true;

            return;
        }

        //---------------------------------------------------------------------
        private bool IsLoginOk()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT e.code FROM employees e");
            sb.Append(" WHERE e.hidden=0");
            sb.AppendFormat(" AND e.login_id = '{0}'", GVar.Db.AddSlashes(cmbUserID.Text));
            // The stored login_passwd is compared with the hash of the typed password, so the
            // plain text never becomes part of the SQL.
            sb.AppendFormat(" AND e.login_passwd = '{0}'", Crypto.GetSHA256Hash(txtPassword.Password));

            string sql = sb.ToString();
            DbDataReader mr ;

            if (!GVar.Db.ExecuteReader(sql, out mr))
                return false;

            if (!mr.Read())
            {
                mr.Close();
                return false;
            }

            int loginUserCode = (int)mr["code"];
            mr.Close();

            // Written only after a matching row was found and before LoadLoginoffice runs, so it
            // is logged even when that call then returns false.
            GMod.WriteUserLog("◈로그아웃");

            return GMod.LoadLoginoffice(loginUserCode);
        }

        //---------------------------------------------------------------------
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter clicks the login button and is marked handled so it goes no further; any other
            // key runs the Caps Lock check on the password box.
            if (e.Key == Key.Return)
            {
                ControlsUtil.PerformClick(btnLogin);
                e.Handled = true;
            }
            else
                GMod.CheckCapsLock(txtPassword);
        }

        //---------------------------------------------------------------------
        private void txtPassword_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Selecting everything on focus lets a retyped password replace the old one after a
            // failed attempt.
            txtPassword.SelectAll();
        }

        //---------------------------------------------------------------------
        private void txtPassword_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ControlsUtil.PreviewMouseLeftButtonDownCommon(sender, e);
        }

        //---------------------------------------------------------------------
        private void txtPassword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ControlsUtil.MyMoveFocus(sender, e, false);
        }
        //---------------------------------------------------------------------
    }
}
