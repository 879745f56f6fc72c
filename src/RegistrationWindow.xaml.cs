/*
 * Shows a program registration web page inside Web1. On load it appends the app version to the
 * title, runs the shared window-load routine, and closes if that routine fails. Otherwise it posts
 * a form-encoded string to the registration page. The string carries the MAC address joined with
 * the drive serial, a three-digit app code, the PC name, the OS name, and zero screen sizes.
 * Closing passes the same config object to the shared closing routine.
 */
using MjLib;
using System;
using System.Text;
using System.Windows;

namespace Garbenix
{
    public partial class RegistrationWindow : Window
    {
        public int m_iAppid;

        private IConfigManager m_cfgForm ;

        public RegistrationWindow()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(GetType().Name, 1);
            // PadLeft(3, '0') later turns 53 into "053" for parm_app_code.
            m_iAppid = 53;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string strParm = string.Empty ;
            string url = string.Empty ;
            string strMacDriveSn = string.Empty;

            Title += " [Ver." + GVar.AppVer + "]";
            Encoding utf8 = Encoding.UTF8 ;

            if (!GMod.WindowLoadedCommon(this, m_cfgForm))
            {
                Close();
                return;
            }

            // The MAC address and the drive serial number are joined with no separator into one
            // parameter value.
            strMacDriveSn = GVar.MyPC.MacAddress + MyPC.GetDriveSerialNumber("");
            strParm = string.Format("parm_user_mac={0}&parm_app_code={1}&parm_pc_name={2}&parm_os_type={3}&parm_screen_w={4}&parm_screen_h={5}",
                strMacDriveSn, m_iAppid.ToString().PadLeft(3, '0'), GVar.MyPC.MyComputerName, MyPC.GetOSName(GVar.MyPC.OS), "0", "0");

            url = "https://registration.example/html/ProgramRegist/jasan_rgst.php";

            byte[] postBytes = utf8.GetBytes(strParm);

            // The parameters are sent as a UTF-8 body, and the Content-Type header makes the
            // server read them as a URL-encoded form post.
            Web1.Navigate(new Uri(url), string.Empty, postBytes, "Content-Type: application/x-www-form-urlencoded");
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this, m_cfgForm);
        }
    }
}
