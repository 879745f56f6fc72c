using System;
using System.Windows;
using MjLib.DB;

namespace Garbenix
{
    /// <summary>
    /// 접속자 수 초과 안내 (ConnectManager.CheckLicenseUserCount).
    /// DialogResult가 true인 것은 [다시 확인]에서 접속자 수가 라이센스 수 이내로 줄었을 때뿐이며,
    /// 그 밖에는 false(프로그램 종료)이다.
    /// </summary>
    public partial class ConnectedUsersExceedDialog : Window
    {
        private int m_iConnectedCount;

        /// <param name="_connectedCount">정리 후에도 남은 현재 접속자 수</param>
        public ConnectedUsersExceedDialog(int _connectedCount)
        {
            InitializeComponent();

            m_iConnectedCount = _connectedCount;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ShowMessage();
        }

        private void ShowMessage()
        {
            txtMessage.Text = string.Format("허용된 동시 접속자 수({0}명)를 초과하였습니다.\n현재 접속자 수: {1}명\n\n"
                                            + "다른 PC의 프로그램을 종료한 뒤 [다시 확인]을 누르거나, [종료]를 누르세요.",
                                            GVar.License.UserLicenseNum, m_iConnectedCount);
        }

        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            DbMySQL db = GVar.Db as DbMySQL;
            if (db == null) return;

            m_iConnectedCount = db.GetConnectUsersCount(0, true);  // 1은 포함
            if (m_iConnectedCount <= GVar.License.UserLicenseNum)
            {
                DialogResult = true;
                return;
            }
            ShowMessage();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
