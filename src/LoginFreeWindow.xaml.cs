/*
 * Lets the logged-in user switch to another employee without a password. On load it lists the
 * login IDs of visible employees, leaving out blank IDs and the current user's. Pressing an entry
 * passes that ID to DoLogin. DoLogin rejects the current user, then asks IsLoginOk to find the
 * employee's code and hand it to GMod.LoadLoginoffice. Only when that returns true does it refresh
 * the connection's login info, show a one-second message and close with DialogResult true.
 */
using MjLib;
using MjWpfForms;
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Garbenix
{
    public partial class LoginFreeWindow : Window
    {
        public LoginFreeWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FillUserIds();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

        }

        private void FillUserIds()
        {
            // The current user's ID is run through AddSlashes before it goes inside the quoted
            // literal; the NOT IN list drops both empty IDs and the user already logged in.
            string sql = string.Format("SELECT login_id FROM employees WHERE hidden = 0 AND login_id NOT IN ('', '{0}') ORDER BY login_id",
                GVar.Db.AddSlashes(GVar.LoginUser.UserID));

            DataTable dt = GVar.Db.GetDataTable(sql);

            // Binding the DefaultView makes every list item a DataRowView, which
            // lstUserID_PreviewMouseDown needs to read login_id back.
            lstUserID.ItemsSource = dt.DefaultView;
            lstUserID.DisplayMemberPath = "login_id";
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        ///  로그인 하기.
        /// </summary>
        private void DoLogin(string _loginID)
        {
            // The third argument makes the comparison ignore case, so "abc" matches a current user
            // "ABC".
            if (string.Compare(_loginID, GVar.LoginUser.UserID, true) == 0) 
            {
                MessageBox.Show(Properties.Resources.Str04112);
                return ;
            }

            // No password is checked here: this fails only if the row lookup fails or
            // LoadLoginoffice returns false.
            if (!IsLoginOk(_loginID))
            {
                MessageBox.Show(Properties.Resources.Str04114, Properties.Resources.Str04115);
                return ;
            }

            GVar.ConnectMng.UpdateLoginInfo();

            FloatMsg.Show(Properties.Resources.Str04111, false, 1000);
            // For a window opened with ShowDialog, setting DialogResult closes it and returns true
            // to the caller.
            DialogResult = true;
        }

        /// <summary>
        ///  로그인 권한 여부 체크.
        /// </summary>
        private bool IsLoginOk(string _loginID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT e.code FROM employees e");
            sb.Append(" WHERE e.hidden=0");
            sb.AppendFormat(" AND e.login_id = '{0}'", GVar.Db.AddSlashes(_loginID));

            string sql = sb.ToString();
            DbDataReader mr ;

            // A failed query is treated the same as an ID with no visible employee row.
            if (!GVar.Db.ExecuteReader(sql, out mr))
                return false;

            if (!mr.Read())
            {
                mr.Close();
                return false;
            }

            // The code column is unboxed as an int, and the reader is closed before
            // LoadLoginoffice runs so it does not stay open during that call.
            int loginUserCode = (int)mr["code"];
            mr.Close();

            return GMod.LoadLoginoffice(loginUserCode) ;
        }

        private void lstUserID_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown fires for any button pressed anywhere in the list;
            // ContainerFromElement climbs from the pressed element to its ListBoxItem and gives
            // null for empty space, so only presses on an entry log in.
            var item = ItemsControl.ContainerFromElement(lstUserID, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (item != null)
            {
                DataRowView row = item.DataContext as DataRowView;
                if (row == null) return;

                DoLogin(row["login_id"].ToString());
            }
        }
    }
}
