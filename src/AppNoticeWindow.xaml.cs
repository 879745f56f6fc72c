/*
 * Shows a notice message with two buttons that open information pages in the browser. For type 1
 * it also shows a text box, and the caller reads the input from ResultMsg after a true
 * DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Garbenix
{
    /// <summary>
    /// AppNoticeWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AppNoticeWindow : Window
    {
        private string m_sMainMsg;
        private string m_sReturnMsg;

        /// <summary>
        /// 입력할 타입(1:텍스트 입력창, x:마우스 이미지 선택)
        /// </summary>
        private int m_iType;

        /// <summary>
        /// Null unless the window was opened with type 1 and closed through OK.
        /// </summary>
        public string ResultMsg
        {
            get { return m_sReturnMsg; }
        }

        public AppNoticeWindow(int _iType, string _sMainMsg)
        {
            InitializeComponent();
            
            m_iType = _iType;
            m_sMainMsg = _sMainMsg;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Type 1 shows the input panel and focuses the text box; any other type hides it and
            // focuses the first view button.
            if (m_iType == 1) {
                dck2.Visibility = Visibility.Visible;
                txtReturnMsg.Focus();
            } else {
                dck2.Visibility = Visibility.Collapsed;
                btnView1.Focus();                
            }

            lab_Main.Content = m_sMainMsg;
        }

        private void btnView1_Click(object sender, RoutedEventArgs e)
        {
            // A URL opens in the default browser only through the shell (UseShellExecute, false by default on .NET).
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(@"https://vendor.example/html/millennium/cs_price_cal.php") { UseShellExecute = true });
        }

        private void btnView2_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(@"https://vendor.example/html/millennium/cs_cms_info.php") { UseShellExecute = true });
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (m_iType == 1) {
                string sTmp = string.Empty;
                sTmp = txtReturnMsg.Text;
                // Trimmed text that differs from resource Str03503 triggers a Yes/No prompt: Yes
                // clears the box and keeps the window open, and No accepts the untrimmed text as
                // typed.
                if (sTmp.Trim() != Properties.Resources.Str03503) {
                    if (MessageBox.Show(Properties.Resources.Str06418 + "\n\n"
                        + Properties.Resources.Str06417 + "\n\n"
                        + Properties.Resources.Str06419,
                        Properties.Resources.Str03503,
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                        txtReturnMsg.Text = "";
                        txtReturnMsg.Focus();
                        return;
                    }
                }
                m_sReturnMsg = sTmp;
            }

            DialogResult = true;
            Close();
        }

        private void txtReturnMsg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) {
                // Only a bare Enter confirms, through btnOk's click handler; Enter with a modifier
                // is left to the text box.
                if (e.KeyboardDevice.Modifiers == ModifierKeys.None) {
                    Modules.ControlsUtil.PerformClick(btnOk);
                    e.Handled = true;
                }
            }
        }
    }
}
