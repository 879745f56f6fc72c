/*
 * Preference panel for FTP connection settings (address, ID, password, remote path, port and
 * passive mode) plus two radio choices, all kept in Options. LoadSettings fills the controls and
 * copies each text value and the passive flag into the control's Tag as a baseline. IsChanged and
 * Save compare against those baselines, but compare the two radio pairs with the stored values
 * read again. Save writes only keys whose value differs; the password is encrypted on save and
 * decrypted on load. IsValid runs a connection test only for the radioButton2 choice, and
 * SetVideoFormSub enables the FTP controls to match the radio choice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MjLib;
using MjWpfForms;
using Garbenix.BaseClasses;
using Garbenix.DbObject;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_03_DB.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PrefPanel_03_DB : UserControl, IPreferences
    {
        /// <summary>
        /// Store read by LoadSettings and IsChanged and written by Save. It is supplied by the
        /// constructor's caller.
        /// </summary>
        private Options m_configDB;

        // Constructor
        public PrefPanel_03_DB(Options _configDB)
        {
            InitializeComponent();

            m_configDB = _configDB;
        }
        
        // Implementation methods for IPreferences
        // - Validation check
        public bool IsValid()
        {
            // Only the radioButton2 choice needs a working connection; with radioButton1 selected
            // the panel is valid without a test.
            if (radioButton2.IsChecked == true)
            {
                this.Cursor = Cursors.Wait;
                // The wait dialog and wait cursor cover the blocking connection test. Both exits
                // below close the dialog and restore the cursor.
                WaitDialog dlg = new WaitDialog(Application.Current.MainWindow, Properties.Resources.Str06330);
                
                bool bMjFtpYn = radioButton1.IsChecked.Value;
                string sVideoFtpJuso = txtJuso.Text.ToString();
                string sVideoFtpId = txtId.Text.ToString();
                string sVideoFtpPasswd = txtPassword.Password.ToString();
                string sVideoFtpPort = txtPort.Text.ToString();
                string sVideoFtpRemote = txtRemote.Text.ToString();
                bool bVideoFtpPassMode = chkPassive.IsChecked.Value;

                // The final argument is false here, while btnVideoFtpConnect_Click passes true for
                // the same test.
                if (ModVideoFtp.IsVideoFtpConnect(bMjFtpYn, sVideoFtpJuso, sVideoFtpId, sVideoFtpPasswd, sVideoFtpPort, sVideoFtpRemote, bVideoFtpPassMode, false) == false)
                {
                    // On a failed test the message is shown first, then false is returned after
                    // cleanup.
                    MessageBox.Show(Properties.Resources.Str06376, Properties.Resources.Str01055);
                    this.Cursor = Cursors.Arrow;
                    dlg.Close();
                    dlg = null;
                    return false;
                }

                this.Cursor = Cursors.Arrow;
                dlg.Close();
                dlg = null;
            }

            return true;
        }
        // - Modified check
        public bool IsChanged()
        {
            bool bOldValue;
            // A stored 0 corresponds to radioButton1. int.Parse throws if the stored text is not a
            // number. For example, a stored "2" loads as radioButton1 but gives bOldValue false
            // here, so the panel reports a change.
            if (int.Parse(m_configDB.GetValue("Pack_Ftp서버사용", "0")) == 0)
                bOldValue = true;
            else
                bOldValue = false;

            if (radioButton1.IsChecked.Value != bOldValue) return true;
            // Any non-zero stored value counts as radioButton_FTP1 here, while LoadSettings
            // selects it only for exactly 1.
            if (radioButton_FTP1.IsChecked.Value != (int.Parse(m_configDB.GetValue("패킹사용자FTP_인코딩", "1")) != 0)) return true;

            // The text fields are compared with the Tag baselines set in LoadSettings, so
            // LoadSettings must run first.
            if (txtJuso.Tag.ToString() != txtJuso.Text.ToString()) return true;
            if (txtId.Tag.ToString() != txtId.Text.ToString()) return true;
            // Both sides are plaintext, because the Tag holds the decrypted password.
            if (txtPassword.Tag.ToString() != txtPassword.Password.ToString()) return true;
            if (txtRemote.Tag.ToString() != txtRemote.Text.ToString()) return true;
            if (txtPort.Tag.ToString() != txtPort.Text.ToString()) return true;
            if ((bool)chkPassive.Tag != chkPassive.IsChecked.GetValueOrDefault()) return true;
            
            return false;
        }
        // - Save
        public void Save()
        {
            bool bNewValue, bOldValue;

            bNewValue = radioButton2.IsChecked.Value;
            // Here the new value is radioButton2, and any non-zero stored value means true. This
            // mirrors the check in IsChanged.
            if (int.Parse(m_configDB.GetValue("Pack_Ftp서버사용", "0")) == 0)
                bOldValue = false;
            else
                bOldValue = true;
            if (bNewValue != bOldValue)
            {
                // Writes "1" or "0". For example, with a stored "2" and radioButton1 chosen, this
                // rewrites the key to "0".
                m_configDB.SetValue("Pack_Ftp서버사용", (bNewValue ? "1" : "0"));
            }

            bNewValue = radioButton_FTP1.IsChecked.Value;
            if (int.Parse(m_configDB.GetValue("패킹사용자FTP_인코딩", "1")) == 0)
                bOldValue = false;
            else
                bOldValue = true;
            if (bNewValue != bOldValue)
            {
                m_configDB.SetValue("패킹사용자FTP_인코딩", (bNewValue ? "1" : "0"));
            }

            if (txtJuso.Tag.ToString() != txtJuso.Text.ToString())
            {
                m_configDB.SetValue("패킹사용자FTP_주소", txtJuso.Text);
            }

            if (txtId.Tag.ToString() != txtId.Text.ToString())
            {
                m_configDB.SetValue("패킹사용자FTP_ID", txtId.Text);
            }

            if (txtPassword.Tag.ToString() != txtPassword.Password.ToString())
            {
                // Only the encrypted form is stored. LoadSettings decrypts it with GVar.CRYPT_KEY,
                // so both calls must use that same key.
                m_configDB.SetValue("패킹사용자FTP_PWD", Crypto.EncryptAES128(txtPassword.Password.ToString(), GVar.CRYPT_KEY));
            }

            if (txtRemote.Tag.ToString() != txtRemote.Text.ToString())
            {
                m_configDB.SetValue("패킹사용자FTP_Remote", txtRemote.Text);
            }

            if (txtPort.Tag.ToString() != txtPort.Text.ToString())
            {
                m_configDB.SetValue("패킹사용자FTP_포트", txtPort.Text);
            }

            if ((bool)chkPassive.Tag != chkPassive.IsChecked.GetValueOrDefault())
            {
                // bool?.ToString gives "True" or "False", the form LoadSettings tests for. Save
                // leaves the Tags unchanged, so IsChanged keeps comparing with the loaded values
                // until LoadSettings runs again.
                m_configDB.SetValue("패킹사용자FTP_PassMode", chkPassive.IsChecked.ToString());
            }
        }
        // - Load
        public void LoadSettings()
        {
            // Only a stored 1 selects radioButton2; 0, other numbers and a missing key select
            // radioButton1.
            if (int.Parse(m_configDB.GetValue("Pack_Ftp서버사용", "0")) == 1)
                radioButton2.IsChecked = true;
            else
                radioButton1.IsChecked = true;

            if (int.Parse(m_configDB.GetValue("패킹사용자FTP_인코딩", "1")) == 1)
                radioButton_FTP1.IsChecked = true;
            else
                radioButton_FTP2.IsChecked = true;

            txtJuso.Text = m_configDB.GetValue("패킹사용자FTP_주소", "");
            txtJuso.Tag = txtJuso.Text;
            txtId.Text = m_configDB.GetValue("패킹사용자FTP_ID", "");
            txtId.Tag = txtId.Text;
            txtPassword.Password = Crypto.DecryptAES128(m_configDB.GetValue("패킹사용자FTP_PWD", ""), GVar.CRYPT_KEY);
            // The Tag holds the decrypted text, so IsChanged and Save compare plaintext with
            // plaintext.
            txtPassword.Tag = txtPassword.Password;
            txtRemote.Text = m_configDB.GetValue("패킹사용자FTP_Remote", "");
            txtRemote.Tag = txtRemote.Text;
            txtPort.Text = m_configDB.GetValue("패킹사용자FTP_포트", "");
            txtPort.Tag = txtPort.Text;
            // Only the exact text "True" checks the box, which matches what Save writes.
            chkPassive.IsChecked = m_configDB.GetValue("패킹사용자FTP_PassMode", "False") == "True";
            chkPassive.Tag = chkPassive.IsChecked;
            
            // Runs last so the enabled state follows the radio choice just loaded. Clicks on
            // either radio button call it again.
            SetVideoFormSub();
        }

        private void radioButton1_Click(object sender, RoutedEventArgs e)
        {
            SetVideoFormSub();
        }

        private void radioButton2_Click(object sender, RoutedEventArgs e)
        {
            SetVideoFormSub();
        }

        private void SetVideoFormSub()
        {
            // With radioButton1 checked, both the FTP settings group and the download button are
            // disabled. In any other state, including radioButton1 unchecked, both are enabled.
            if (radioButton1.IsChecked == true)
            {
                btnVideoFtp.IsEnabled = false;
                grp_FtpSet.IsEnabled = false;
            }
            else
            {
                btnVideoFtp.IsEnabled = true;
                grp_FtpSet.IsEnabled = true;
            }
        }

        private void btnVideoFtp_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation first; a No answer returns before the wait cursor is set.
            if(MsgBox.ShowYesNo("사용자 FTP 서버에 있는 영상을 다운로드 하시겠습니까?\n\n" + Properties.Resources.Str06333, "패킹영상 다운로드", false) == MessageBoxResult.No) return;
            int iAddedCount = 0;
            this.Cursor = Cursors.Wait;
            // Uses the values currently on screen, not the saved ones, so unsaved edits take
            // effect here.
            iAddedCount = ModVideoFtp.VideoSync(txtJuso.Text.ToString(), txtId.Text.ToString(), txtPassword.Password.ToString(), txtPort.Text.ToString(), txtRemote.Text.ToString(), chkPassive.IsChecked.Value);
            // Nothing is reported when the count is zero or negative.
            if (iAddedCount > 0)
                MsgBox.ShowInformation($"{iAddedCount}건의 패킹영상을 다운로드 하였습니다.", GMod.GetApplicationProductName());
            this.Cursor = Cursors.Arrow;
        }

        private void btnVideoFtpConnect_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            WaitDialog dlg = new WaitDialog(Application.Current.MainWindow, Properties.Resources.Str06330);
            // Only success is reported; a failed test shows no message from this handler.
            if (ModVideoFtp.IsVideoFtpConnect(radioButton1.IsChecked.Value, txtJuso.Text.ToString(), txtId.Text.ToString(), txtPassword.Password.ToString(), txtPort.Text.ToString(), txtRemote.Text.ToString(), chkPassive.IsChecked.Value, true))
                System.Windows.MessageBox.Show(Properties.Resources.Str06331, Properties.Resources.Str01055);

            dlg.Close();
            dlg = null;
            this.Cursor = Cursors.Arrow;
        }

        private void btnJuso_Click(object sender, RoutedEventArgs e)
        {
            MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06327 + "\n\n" + Garbenix.Properties.Resources.Str06328, Garbenix.Properties.Resources.Str01055);
        }

        private void btnRemote_Click(object sender, RoutedEventArgs e)
        {
            MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06332 + "\n\n" + Garbenix.Properties.Resources.Str06334, Garbenix.Properties.Resources.Str01055);
        }
    }
}
